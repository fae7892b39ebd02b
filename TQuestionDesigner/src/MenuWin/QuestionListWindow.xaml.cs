/*
 * Lists an exam's true/false, single-choice and multi-choice questions in three grids and lets the
 * user add, edit, delete, clear or bulk-import them. Each add, edit or delete handler opens a
 * modal window and reloads only the affected grid when that window returns true. Import reads a
 * comma-separated file whose first row names the columns, maps those names to indexes, and hands
 * each later row to its own background thread. Each row thread waits in proportion to its row
 * number before writing, and a final thread waits past the last row's delay before reporting the
 * count and reloading all three grids.
 */
using Bll;
using Common;
using Microsoft.VisualBasic.FileIO;
using Model;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TQuestionDesigner.util;
using FieldType = Microsoft.VisualBasic.FileIO.FieldType;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// QuestionListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class QuestionListWindow : Window
    {
        /// <summary>
        /// Exam whose questions are shown; every query and every inserted question uses it.
        /// </summary>
        int examId = 0;

        QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        QuestionCheckboxBll questionCheckboxBll = new QuestionCheckboxBll();
        QuestionTfBll questionTfBll = new QuestionTfBll();

        public QuestionListWindow(int examId)
        {
            this.examId = examId;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Grids are filled before the buttons are wired, so the first view shows stored data
            // without any click.
            loadPageData();

            // 绑定事件
            this.Insert_QuestionRadio_Button.Click += Insert_QuestionRadio_Button_Click;
            this.Insert_QuestionCheckbox_Button.Click += Insert_QuestionCheckbox_Button_Click;
            this.Insert_QuestionTf_Button.Click += Insert_QuestionTf_Button_Click;

            // Whenever the window closes, ShowDialog returns true, so the caller can refresh after
            // any change made here; this requires the window to be opened with ShowDialog.
            this.Closing += this_Closed;

            this.QuestionImport_Button.Click += QuestionImport_Button_Click;
            this.templateFile.MouseLeftButtonUp += templateFile_MouseLeftButtonUp;
            this.QuestionClear_Button.Click += QuestionClear_Button_Click;
        }

        /// <summary>
        /// Opens the clear-bank dialog for this exam and, only if it returns true, reloads all
        /// three grids and reports completion in the status label.
        /// </summary>
        private void QuestionClear_Button_Click(object sender, RoutedEventArgs e)
        {
            var win = new DeleteExamQuestionWindow(this.examId);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                loadPageData();
                writing.Content = "清空题库已完成！";
            }
        }

        /// <summary>
        /// Opens the template folder under the program's base directory so the user can find an
        /// import file with the expected header row.
        /// </summary>
        private void templateFile_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var path = System.AppDomain.CurrentDomain.BaseDirectory + "Resources/question/";
            FileUtil.openFile(path);
        }

        private void this_Closed(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }

        private void loadPageData()
        {
            refreshList_QuestionTf();
            refreshList_QuestionRadio();
            refreshList_QuestionCheckbox();
        }

        #region 单选题
        /// <summary>
        /// Modal insert window for a single-choice question; its true result is the only signal
        /// that a reload is needed.
        /// </summary>
        private void Insert_QuestionRadio_Button_Click(object sender, RoutedEventArgs e)
        {
            var win = new InsertQuestionRadioWindow(this.examId);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionRadio();
            }
        }

        /// <summary>
        /// The clicked row's button carries the question id in Tag, and the edit dialog is given
        /// that id rather than the exam id.
        /// </summary>
        private void Edit_QuestionRadio_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new EditQuestionRadioWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionRadio();
            }
        }

        /// <summary>
        /// Same pattern as edit: the id comes from the button's Tag and the grid reloads only when
        /// the delete dialog returns true.
        /// </summary>
        private void Delete_QuestionRadio_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new DeleteQuestionRadioWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionRadio();
            }
        }
        #endregion

        #region 多选
        /// <summary>
        /// Insert for multi-choice questions, reloading just the multi-choice grid on success.
        /// </summary>
        private void Insert_QuestionCheckbox_Button_Click(object sender, RoutedEventArgs e)
        {
            var win = new InsertQuestionCheckboxWindow(this.examId);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionCheckbox();
            }
        }

        private void Edit_QuestionCheckbox_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new EditQuestionCheckboxWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionCheckbox();
            }
        }

        private void Delete_QuestionCheckbox_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new DeleteQuestionCheckboxWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionCheckbox();
            }
        }
        #endregion

        #region 判断题
        /// <summary>
        /// Insert for true/false questions, reloading just the true/false grid on success.
        /// </summary>
        private void Insert_QuestionTf_Button_Click(object sender, RoutedEventArgs e)
        {
            var win = new InsertQuestionTfWindow(this.examId);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionTf();
            }
        }

        private void Edit_QuestionTf_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new EditQuestionTfWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionTf();
            }
        }

        private void Delete_QuestionTf_Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button) sender;
            var id = Convert.ToInt32(btn.Tag);

            var win = new DeleteQuestionTfWindow(id);
            var isRefresh = win.ShowDialog().Value;
            if (isRefresh) {
                refreshList_QuestionTf();
            }
        }
        #endregion

        private void refreshList_QuestionRadio()
        {
            // Each refresh replaces the grid's DataContext with a fresh query by examId, so the
            // grid shows database state rather than edits kept in memory.
            this.dataGrid_QuestionRadio.DataContext = this.questionRadioBll.findByExamId(examId);
        }

        private void refreshList_QuestionCheckbox()
        {
            this.dataGrid_QuestionCheckbox.DataContext = this.questionCheckboxBll.findByExamId(examId);
        }

        private void refreshList_QuestionTf()
        {
            this.dataGrid_QuestionTf.DataContext = this.questionTfBll.findByExamId(examId);
        }

        #region 导入题目
        /// <summary>
        /// Imports questions from a CSV file chosen by the user: the first row is the header, each
        /// later row becomes a question.
        /// </summary>
        private void QuestionImport_Button_Click(object sender, RoutedEventArgs e)
        {
            var fdlg = new OpenFileDialog();
            fdlg.Filter = "题目数据|*.csv";
            fdlg.Multiselect = false;
            if (fdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                string fname = fdlg.FileName;
                if (fname != "" || fname != null) {
                    FileStream fileStream = null;
                    StreamReader streamReader = null;
                    try {
                        Encoding encoding = Encoding.ASCII;
                        fileStream = new FileStream(fname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        streamReader = new StreamReader(fileStream, encoding);

                        var rowNum = 0; // 一共多少行

                        FieldPosition fieldPosition = null;

                        // TextFieldParser splits each line on commas and handles quoted fields, so
                        // a comma inside a quoted option stays part of that cell.
                        using (TextFieldParser parser = new TextFieldParser(fname, Encoding.Default)) {
                            // Define delimiters and field types
                            // 这里和excel的单元格一样，指定两个字段的分隔符，每一行指向的一个字段值
                            parser.TextFieldType = FieldType.Delimited;
                            parser.SetDelimiters(",");
                            while (!parser.EndOfData) {
                                string[] row = parser.ReadFields(); // 表示每一行，每个单元格的数组 label1,lable2
                                // rowNum counts the header too, so the first data row has rowNum
                                // 2.
                                rowNum++;

                                // The header row is checked before any data row is queued; if a
                                // required column is missing, the method returns before any write
                                // thread or the completion thread starts.
                                if (rowNum == 1) { // 标题
                                    fieldPosition = updatePosition(row);
                                    var hasRequiredFields = check(fieldPosition);
                                    if (!hasRequiredFields) {
                                        MessageBox.Show("至少要有题目、选项A、选项B、答案，四个字段");
                                        return;
                                    }
                                } else { // 数据行
                                    // 写数据库
                                    RowData rowData = new RowData {
                                        row = row,
                                        idx = rowNum,
                                        fieldPosition = fieldPosition,
                                    };
                                    // Each data row is written on its own thread; RowData carries
                                    // the cells, the row number used for the delay and progress
                                    // label, and the shared column map.
                                    Thread rowThread = new Thread(new ParameterizedThreadStart(writeToDBThread));
                                    rowThread.Start(rowData);
                                }
                            }
                        }

                        // 表示导入成功了
                        Thread successThread = new Thread(new ParameterizedThreadStart(writeToDBSuccessThread));
                        successThread.Start(rowNum);
                    } catch (IOException ie) {
                        // IOException is caught before the general handler so that a locked or
                        // unreadable file gets its own message.
                        MessageBox.Show("文件被别的程序打开，请关闭后，重试；\r\n" + ie.Message);
                    } catch (Exception ex) {
                        MessageBox.Show("异常信息：\r\n" + ex.Message);
                    } finally {
                        //关闭此流和释放资源
                        streamReader?.Close();
                        fileStream?.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the row threads: for 11 rows (header plus 10 questions) it sleeps 200 × 12 =
        /// 2400 ms, beyond the 2200 ms delay of the last row (idx 11), then reports 11 − 1 = 10
        /// questions.
        /// </summary>
        private void writeToDBSuccessThread(object state)
        {
            var rowNum = (int) state;
            Thread.Sleep(200 * (rowNum + 1));
            // Labels and grids belong to the UI thread, so the update is queued through the
            // Dispatcher rather than done on this thread.
            Dispatcher.BeginInvoke(new Action(() => {
                writing.Content = "导入完成！共多少道题目：" + (rowNum - 1);
                loadPageData();
            }));
        }

        private void writeToDBThread(object state)
        {
            var rowData = (RowData) state;
            // Staggers the writes by row number: the first data row (idx 2) waits 400 ms, the next
            // 600 ms, so rows start writing in file order.
            Thread.Sleep(200 * rowData.idx);

            // An exception left on this raw thread would end the whole program, so it is shown instead.
            try {
                writeToDB(rowData.row, rowData.fieldPosition);
            } catch (Exception ex) {
                Dispatcher.BeginInvoke(new Action(() => MessageBox.Show("异常信息：\r\n" + ex.Message)));
                return;
            }

            // Progress label shows the row number just written, queued to the UI thread like every
            // other UI change from these threads.
            Dispatcher.BeginInvoke(new Action(() => {
                writing.Content = "正在导入题目，请勿关闭：" + rowData.idx;
            }));
        }

        /// <summary>
        /// Chooses the question type from the row. An answer longer than one character, such as
        /// "AC", makes a multi-choice question. A one-character answer with an empty or blank
        /// option C column makes a true/false question, and with a non-empty option C it makes a
        /// single-choice question.
        /// </summary>
        private void writeToDB(string[] row, FieldPosition fieldPosition)
        {
            var answer = getValue(row, fieldPosition.answer);

            var itemC = "";
            // itemC stays empty when the header has no option C column, which sends single-answer
            // rows to the true/false branch.
            if (fieldPosition.itemC >= 0) {
                itemC = getValue(row, fieldPosition.itemC);
            }

            if (answer.Length > 1) { // 多选
                var question = new QuestionCheckbox();
                question.examId = this.examId;
                question.title = getValue(row, fieldPosition.title);
                question.itemA = getValue(row, fieldPosition.itemA);
                question.itemB = getValue(row, fieldPosition.itemB);
                // Options whose column is absent come back from getValue as empty strings, so a
                // four-option file still fills itemE to itemH with "".
                question.itemC = getValue(row, fieldPosition.itemC);
                question.itemD = getValue(row, fieldPosition.itemD);
                question.itemE = getValue(row, fieldPosition.itemE);
                question.itemF = getValue(row, fieldPosition.itemF);
                question.itemG = getValue(row, fieldPosition.itemG);
                question.itemH = getValue(row, fieldPosition.itemH);

                question.answer = getValue(row, fieldPosition.answer);
                question.analysis = "正确答案：" + question.answer;

                questionCheckboxBll.insert(question);
            } else {
                if (String.IsNullOrWhiteSpace(itemC)) {
                    var question = new QuestionTf();
                    question.examId = this.examId;
                    question.title = getValue(row, fieldPosition.title);
                    question.itemA = getValue(row, fieldPosition.itemA);
                    question.itemB = getValue(row, fieldPosition.itemB);
                    question.answer = getValue(row, fieldPosition.answer);
                    question.analysis = "正确答案" + question.answer;

                    questionTfBll.insert(question);
                } else {
                    // 单选题
                    var question = new QuestionRadio();
                    question.examId = this.examId;
                    question.title = getValue(row, fieldPosition.title);
                    question.itemA = getValue(row, fieldPosition.itemA);
                    question.itemB = getValue(row, fieldPosition.itemB);
                    question.itemC = getValue(row, fieldPosition.itemC);
                    question.itemD = getValue(row, fieldPosition.itemD);
                    question.itemE = getValue(row, fieldPosition.itemE);
                    question.itemF = getValue(row, fieldPosition.itemF);
                    question.itemG = getValue(row, fieldPosition.itemG);
                    question.itemH = getValue(row, fieldPosition.itemH);

                    question.answer = getValue(row, fieldPosition.answer);
                    question.analysis = "正确答案" + question.answer;

                    questionRadioBll.insert(question);
                }
            }
        }

        /// <summary>
        /// Returns the cell at idx, or an empty string when idx is negative or past the row's end;
        /// a short row or an absent column never throws.
        /// </summary>
        private string getValue(string[] row, int idx)
        {
            var data = "";
            if (idx >= 0 && idx < row.Length) {
                data = row[idx];
            }

            return data;
        }

        /// <summary>
        /// Maps header text to column indexes by exact match, so a header with extra spaces, such
        /// as " 题目", is not recognised. Unknown headers are ignored. When a name repeats, the later
        /// column wins because its index overwrites the earlier one. Columns not found keep
        /// FieldPosition's initial values.
        /// </summary>
        public FieldPosition updatePosition(string[] row)
        {
            FieldPosition fieldPosition = new FieldPosition();
            for (var i = 0; i < row.Length; i++) {
                var cell = row[i];

                if (cell == "题目") {
                    fieldPosition.title = i;
                }
                else if (cell == "选项A") {
                    fieldPosition.itemA = i;
                }
                else if (cell == "选项B") {
                    fieldPosition.itemB = i;
                }
                else if (cell == "选项C") {
                    fieldPosition.itemC = i;
                }
                else if (cell == "选项D") {
                    fieldPosition.itemD = i;
                }
                else if (cell == "选项E") {
                    fieldPosition.itemE = i;
                }
                else if (cell == "选项F") {
                    fieldPosition.itemF = i;
                }
                else if (cell == "选项G") {
                    fieldPosition.itemG = i;
                }
                else if (cell == "选项H") {
                    fieldPosition.itemH = i;
                }
                else if (cell == "答案") {
                    fieldPosition.answer = i;
                }
            }
            return fieldPosition;
        }

        /// <summary>
        /// True only when the title, option A, option B and answer columns all have a non-negative
        /// index; options C to H are optional.
        /// </summary>
        public bool check(FieldPosition fieldPosition)
        {
            var hasRequiredFields = false;

            if (fieldPosition.title >= 0 && fieldPosition.itemA >= 0 && fieldPosition.itemB >= 0 && fieldPosition.answer >= 0) {
                // 至少要有题目、选项A、选项B、答案，四个字段
                hasRequiredFields = true;
            }

            return hasRequiredFields;
        }
        #endregion
    }
}
