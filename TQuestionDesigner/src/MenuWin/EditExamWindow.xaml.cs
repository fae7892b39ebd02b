/*
 * Edits one exam record, selected by the id given to the constructor, in a modal WPF form. The
 * window fills its controls from the stored exam, then validates the user's input and writes it
 * back through ExamBll. Each audio selector button keeps the chosen StorageFile in its Tag, or
 * null when no file is chosen. Submit reads those Tags and turns them into audio ids, so the Tags
 * are the only link between loading, the file selector windows and saving. The question counts
 * read at load time are the upper limits that Submit checks the random-selection numbers against.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// EditExamWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditExamWindow : Window
    {
        /// <summary>
        /// Business-layer helpers used for reading and saving the exam, resolving audio file
        /// records and counting each kind of question; each is created once per window.
        /// </summary>
        private readonly Bll.ExamBll examBll = new Bll.ExamBll();
        private readonly Bll.StorageFileBll storageFileBll = new Bll.StorageFileBll();
        /// <summary>
        /// Key of the exam being edited. It is set before loadPageData runs, and Submit uses it
        /// again to fetch a fresh copy of the record before it saves.
        /// </summary>
        private int id = 0;
        private readonly Bll.QuestionRadioBll questionRadioBll = new Bll.QuestionRadioBll();
        private readonly Bll.QuestionCheckboxBll questionCheckboxBll = new Bll.QuestionCheckboxBll();
        private readonly Bll.QuestionTfBll questionTfBll = new Bll.QuestionTfBll();

        /// <summary>
        /// How many single-choice, multiple-choice and true/false questions the exam held when the
        /// window opened. They are read once in loadPageData and not refreshed, so Submit checks
        /// against the counts taken at open time.
        /// </summary>
        private int totalQuestionRadioVal = 0;
        private int totalQuestionCheckboxVal = 0;
        private int totalQuestionTfVal = 0;
        /// <summary>
        /// The id must be assigned before loadPageData runs, because loadPageData fetches the exam
        /// by this.id. InitializeComponent must come before it too, so that the named controls it
        /// fills already exist.
        /// </summary>
        public EditExamWindow(int id)
        {
            this.id = id;
            InitializeComponent();
            this.loadPageData();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void loadPageData()
        {
            // Loads the exam and its question counts first, because the count labels and later
            // validation depend on them. The question counts are looked up by exam.id, the key on
            // the loaded record.
            Model.Exam exam = examBll.get(this.id);
            totalQuestionRadioVal = questionRadioBll.getCountByExamId(exam.id);
            totalQuestionCheckboxVal = questionCheckboxBll.getCountByExamId(exam.id);
            totalQuestionTfVal = questionTfBll.getCountByExamId(exam.id);

            this.scorePerQuestion.Text = exam.scorePerQuestion.ToString();
            this.secondsPerQuestion.Text = exam.secondsPerQuestion.ToString();
            // Shows the count in brackets next to each question type; for example a count of 12
            // displays as （12题）.
            this.totalQuestionRadio.Content = "（" + totalQuestionRadioVal.ToString() + "题）";
            this.totalQuestionCheckbox.Content = "（" + totalQuestionCheckboxVal.ToString() + "题）";
            this.totalQuestionTf.Content = "（" + totalQuestionTfVal.ToString() + "题）";
            this.secondsGotoNextPage.Text = exam.secondsGotoNextQuestion.ToString();

            // An audio id of 0 or less means no file is assigned, so the button shows the default
            // file name and its Tag is cleared. Otherwise the StorageFile record is fetched. Its
            // url is appended to the current project's folder path, and the default under the
            // application base directory is passed as the fallback path. If the record lookup
            // returns null, the ?. keeps the path code running, but the Tag becomes null, so
            // Submit will save 0 for this audio.
            if (exam.rightAudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.rightAudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.RightAudioNotExists);
                Open_RightAudio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_RightAudio_Selector.Tag = storageFile;
            }
            else
            {
                Open_RightAudio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.RightAudioNotExists);
                Open_RightAudio_Selector.Tag = null;
            }

            if (exam.wrongAudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.wrongAudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.WrongAudioNotExists);
                Open_WrongAudio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_WrongAudio_Selector.Tag = storageFile;
            }
            else
            {
                Open_WrongAudio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.WrongAudioNotExists);
                Open_WrongAudio_Selector.Tag = null;
            }
            // Handlers are attached here rather than in the constructor, so they exist only after
            // the controls hold loaded data. Both the selector button and the matching url label
            // react on left-button release.
            this.Open_RightAudio_Selector.PreviewMouseLeftButtonUp += Open_RightAudio_Selector_Click;
            this.rightAudioUrl.PreviewMouseLeftButtonUp += rightAudioUrl_PreviewMouseLeftButtonUp;
            this.Open_WrongAudio_Selector.PreviewMouseLeftButtonUp += Open_WrongAudio_Selector_Click;
            this.wrongAudioUrl.PreviewMouseLeftButtonUp += wrongAudioUrl_PreviewMouseLeftButtonUp;

            // 颜色
            if (string.IsNullOrWhiteSpace(exam.rightColor))
            {
                // A blank stored colour falls back to a fixed default. The Tag keeps the six hex
                // digits without the # sign, and the Background gets the parsed brush. Submit
                // saves from the Tag, not from the brush.
                this.rightColor.Tag = "2ba245";
                this.rightColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2ba245"));
            }
            else
            {
                this.rightColor.Tag = exam.rightColor;
                // A stored colour must be a hex string that ColorConverter can parse once # is put
                // in front. If it cannot be parsed, ConvertFromString throws while the window is
                // loading.
                this.rightColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + exam.rightColor));
            }
            if (string.IsNullOrWhiteSpace(exam.wrongColor))
            {
                this.wrongColor.Tag = "ff0000";
                this.wrongColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff0000"));
            }
            else
            {
                this.wrongColor.Tag = exam.wrongColor;
                this.wrongColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + exam.wrongColor));
            }
            // Both colour buttons share one handler, which works out which button to change from
            // the sender.
            this.rightColor.Click += rightColor_Click;
            this.wrongColor.Click += rightColor_Click;

            this.idx.Text = exam.idx.ToString();
            this.name.Text = exam.name;
            // Selects the answer-way combo item whose Tag equals the stored value. If no item
            // matches, nothing is selected and Submit saves 0.
            this.initCombox(exam.answerWay);
            this.randomSelectedNumberRadio.Text = exam.randomSelectedNumberRadio.ToString();
            this.randomSelectedNumberCheckbox.Text = exam.randomSelectedNumberCheckbox.ToString();
            this.randomSelectedNumberTf.Text = exam.randomSelectedNumberTf.ToString();
            // The four user audio slots follow the same pattern as the right and wrong audio
            // slots, each with its own default file name from Common.Data.Params.
            if (exam.user1AudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.user1AudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User1Audio);
                Open_User1Audio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_User1Audio_Selector.Tag = storageFile;
            }
            else
            {
                Open_User1Audio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.User1Audio);
                Open_User1Audio_Selector.Tag = null;
            }
            this.Open_User1Audio_Selector.PreviewMouseLeftButtonUp += Open_User1Audio_Selector_Click;
            this.user1AudioUrl.PreviewMouseLeftButtonUp += user1AudioUrl_PreviewMouseLeftButtonUp;

            if (exam.user2AudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.user2AudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User2Audio);
                Open_User2Audio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_User2Audio_Selector.Tag = storageFile;
            }
            else
            {
                Open_User2Audio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.User2Audio);
                Open_User2Audio_Selector.Tag = null;
            }
            this.Open_User2Audio_Selector.PreviewMouseLeftButtonUp += Open_User2Audio_Selector_Click;
            this.user2AudioUrl.PreviewMouseLeftButtonUp += user2AudioUrl_PreviewMouseLeftButtonUp;


            if (exam.user3AudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.user3AudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User3Audio);
                Open_User3Audio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_User3Audio_Selector.Tag = storageFile;
            }
            else
            {
                Open_User3Audio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.User3Audio);
                Open_User3Audio_Selector.Tag = null;
            }
            this.Open_User3Audio_Selector.PreviewMouseLeftButtonUp += Open_User3Audio_Selector_Click;
            this.user3AudioUrl.PreviewMouseLeftButtonUp += user3AudioUrl_PreviewMouseLeftButtonUp;

            if (exam.user4AudioId > 0)
            {
                // 有音频
                Model.StorageFile storageFile = storageFileBll.get(exam.user4AudioId);
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                string showUrlPath = Common.FileUtil.notExistsShowDefault(fullProjectPath + storageFile?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User4Audio);
                Open_User4Audio_Selector.Content = Common.FileUtil.getFilename(showUrlPath);
                Open_User4Audio_Selector.Tag = storageFile;
            }
            else
            {
                Open_User4Audio_Selector.Content = Common.FileUtil.getFilename(Common.Data.Params.User4Audio);
                Open_User4Audio_Selector.Tag = null;
            }
            this.Open_User4Audio_Selector.PreviewMouseLeftButtonUp += Open_User4Audio_Selector_Click;
            this.user4AudioUrl.PreviewMouseLeftButtonUp += user4AudioUrl_PreviewMouseLeftButtonUp;
        }

        /// <summary>
        /// 提交编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // 试卷名
            if (string.IsNullOrWhiteSpace(name.Text))
            {
                // Each check shows one message and returns. The first field that fails stops the
                // save, nothing is written, and the window stays open for correction.
                MessageBox.Show("请填写试卷名；");
                return;
            }

            // 每题分数
            if(string.IsNullOrWhiteSpace(scorePerQuestion.Text))
            {
                // The score only has to be a whole number; unlike the two time fields, zero or
                // negative values are not rejected.
                MessageBox.Show("请填写页面每题分数；");
                return;
            }
            // 验证每题分数必须为整数
            if (Common.DataUtil.isInt(scorePerQuestion.Text.ToString()) == false)
            {
                MessageBox.Show("每题分数必须是整数；");
                return;
            }

            // 限制时间
            if (string.IsNullOrWhiteSpace(secondsPerQuestion.Text.ToString()))
            {
                MessageBox.Show("请填写每题答题时间；");
                return;
            }
            // 验证每题答题时间必须为整数
            if (Common.DataUtil.isInt(secondsPerQuestion.Text.ToString()) == false)
            {
                MessageBox.Show("每题答题时间必须是整数；");
                return;
            }
            else
            {
                // Answer time must be strictly positive, so "0" fails here even though it passes
                // the integer check.
                if (int.Parse(secondsPerQuestion.Text) <= 0)
                {
                    MessageBox.Show("每题答题时间必须大于0；");
                    return;
                }
            }

            // 停顿时间
            if (string.IsNullOrWhiteSpace(secondsGotoNextPage.Text.ToString()))
            {
                MessageBox.Show("请填写答题后停顿时间；");
                return;
            }
            // 验证答题后停顿时间必须为整数
            if (Common.DataUtil.isInt(secondsGotoNextPage.Text.ToString()) == false)
            {
                MessageBox.Show("答题后停顿时间必须是整数；");
                return;
            }
            else
            {
                // The pause after answering has the same rule: an integer greater than 0.
                if (int.Parse(secondsGotoNextPage.Text) <= 0)
                {
                    MessageBox.Show("答题后停顿时间必须大于0；");
                    return;
                }
            }

            // 题目设置
            int randomRadioCount = Common.DataUtil.ToInt(this.randomSelectedNumberRadio.Text);
            int randomCheckboxCount = Common.DataUtil.ToInt(this.randomSelectedNumberCheckbox.Text);
            int randomTfCount = Common.DataUtil.ToInt(this.randomSelectedNumberTf.Text);
            if (totalQuestionRadioVal < randomRadioCount)
            {
                MessageBox.Show("随机选取单选题不能超过" + totalQuestionRadioVal.ToString());
                return;
            }
            else if (totalQuestionCheckboxVal < randomCheckboxCount)
            {
                MessageBox.Show("随机选取多选题不能超过" + totalQuestionCheckboxVal.ToString());
                return;
            }
            else if(totalQuestionTfVal < randomTfCount)
            {
                MessageBox.Show("随机选取判断题不能超过" + totalQuestionTfVal.ToString());
                return;
            }


            // 设置音频id
            int rightAudioId = 0;
            // A non-null Tag is expected to be a StorageFile, set either by loadPageData or
            // through the selector window. Its id is what gets saved, and a null Tag saves 0,
            // meaning no audio.
            if(Open_RightAudio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_RightAudio_Selector.Tag;
                rightAudioId = storageFile.id;
            }
            int wrongAudioId = 0;
            if (Open_WrongAudio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_WrongAudio_Selector.Tag;
                wrongAudioId = storageFile.id;
            }
            // 颜色
            string rightColorNew = "ff000000";
            if(this.rightColor.Tag != null)
            {
                string rightColorVal = this.rightColor.Tag.ToString();
                if (string.IsNullOrWhiteSpace(rightColorVal) == false)
                {
                    rightColorNew = rightColorVal;
                }
            }
            string wrongColorNew = "ff000000";
            if (this.wrongColor.Tag != null)
            {
                string wrongColorVal = this.wrongColor.Tag.ToString();
                if (string.IsNullOrWhiteSpace(wrongColorVal) == false)
                {
                    wrongColorNew = wrongColorVal;
                }
            }

            // 获取答题方式下拉
            int answerWayVal = 0;
            // The selected item's Tag carries the numeric answer-way value. With no selection, or
            // a null Tag, the value stays 0.
            System.Windows.Controls.ComboBoxItem selectedItem = (System.Windows.Controls.ComboBoxItem)this.answerWay.SelectedItem;
            if (selectedItem != null)
            {
                if(selectedItem.Tag != null)
                {
                    answerWayVal = Convert.ToInt32(selectedItem.Tag);
                }
            }

            int user1AudioId = 0;
            if (Open_User1Audio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_User1Audio_Selector.Tag;
                user1AudioId = storageFile.id;
            }
            int user2AudioId = 0;
            if (Open_User2Audio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_User2Audio_Selector.Tag;
                user2AudioId = storageFile.id;
            }
            int user3AudioId = 0;
            if (Open_User3Audio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_User3Audio_Selector.Tag;
                user3AudioId = storageFile.id;
            }
            int user4AudioId = 0;
            if (Open_User4Audio_Selector.Tag != null)
            {
                Model.StorageFile storageFile = (Model.StorageFile)Open_User4Audio_Selector.Tag;
                user4AudioId = storageFile.id;
            }


            // The exam is read again rather than reused from loadPageData. Only the fields
            // assigned below are overwritten, so any other stored fields keep their current values
            // when update runs.
            Model.Exam exam = examBll.get(this.id);
            exam.scorePerQuestion = int.Parse(scorePerQuestion.Text);
            exam.secondsPerQuestion = int.Parse(secondsPerQuestion.Text);
            exam.secondsGotoNextQuestion = int.Parse(secondsGotoNextPage.Text);
            exam.rightAudioId = rightAudioId;
            exam.wrongAudioId = wrongAudioId;
            exam.rightColor = rightColorNew;
            exam.wrongColor = wrongColorNew;
            exam.idx = Common.DataUtil.ToInt(this.idx.Text);
            exam.name = this.name.Text;
            exam.answerWay = answerWayVal;
            exam.randomSelectedNumberRadio = randomRadioCount;
            exam.randomSelectedNumberCheckbox = randomCheckboxCount;
            exam.randomSelectedNumberTf = randomTfCount;
            exam.user1AudioId = user1AudioId;
            exam.user2AudioId = user2AudioId;
            exam.user3AudioId = user3AudioId;
            exam.user4AudioId = user4AudioId;
            this.examBll.update(exam);
            // Setting DialogResult to true reports success to the caller. This requires the window
            // to have been opened with ShowDialog; otherwise WPF throws an
            // InvalidOperationException.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 正确音频正在打开目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder of the current right-answer audio. When the Tag holds a
            // StorageFile, the path is the project folder plus its url. Otherwise it is the
            // default file under the application base directory. Only the directory part is passed
            // to openFile.
            object tag = Open_RightAudio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.RightAudioNotExists;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }

        /// <summary>
        /// 错误音频正在打开目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wrongAudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Same as the right-answer handler, but it reads the wrong-answer selector and uses
            // the wrong-answer default path.
            object tag = Open_WrongAudio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.WrongAudioNotExists;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }

        /// <summary>
        /// 选择正确音频，试卷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Open_RightAudio_Selector_Click(object sender, RoutedEventArgs e)
        {
            // The selector window receives the button itself together with the default file name.
            // That button's Content and Tag are what Submit later reads. ShowDialog blocks until
            // the selector closes.
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_RightAudio_Selector, Common.Data.Params.RightAudioNotExists);
            win.ShowDialog();
        }
        /// <summary>
        /// 选择错误音频，试卷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Open_WrongAudio_Selector_Click(object sender, RoutedEventArgs e)
        {
            // Same as the right-answer selector, but it passes the wrong-answer button and its
            // default file name.
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_WrongAudio_Selector, Common.Data.Params.WrongAudioNotExists);
            win.ShowDialog();
        }

        /// <summary>
        /// 选择颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightColor_Click(object sender, RoutedEventArgs e)
        {
            // Uses one ColorDialog shared through App, so its options are set again on every call.
            // It always opens preset to pink rather than to the button's current colour.
            System.Windows.Forms.ColorDialog colorDialog = App.colorDialog;
            colorDialog.AllowFullOpen = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;
            colorDialog.Color = System.Drawing.Color.Pink;
            // Cancel leaves the button's colour and Tag unchanged. Any other result applies the
            // chosen colour.
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            System.Drawing.Color selectedColor = colorDialog.Color;
            // Builds six hex digits from the red, green and blue bytes, dropping alpha. For
            // example, R=5, G=171, B=0 gives "05" + "AB" + "00" = "05AB00".
            string rgbHex = toHex(selectedColor.R) + toHex(selectedColor.G) + toHex(selectedColor.B);
            // The sender is whichever colour button was clicked, because both buttons share this
            // handler. Both its brush and its Tag are updated, and the Tag is what Submit saves.
            Button button = (Button)sender;
            button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + rgbHex));
            button.Tag = rgbHex;
        }

        /// <summary>
        /// Formats a number as uppercase hex, padded to at least two digits. For example, 10 gives
        /// "A" and then "0A", while 255 gives "FF". Colour channels run from 0 to 255, so the
        /// result is always exactly two digits here.
        /// </summary>
        public string toHex(int digit)
        {
            string hex = digit.ToString("X");
            if (hex.Length == 1)
            {
                hex = "0" + hex;
            }
            return hex;
        }

        //选择正确答题方式
        private void initCombox(int currVal)
        {
            // Each item Tag is converted with Convert.ToInt32. A null Tag becomes 0, and a Tag
            // that is not numeric throws. Every item whose value matches is marked selected, not
            // only the first.
            foreach (System.Windows.Controls.ComboBoxItem item in this.answerWay.Items)
            {
                int itemValue = Convert.ToInt32(item.Tag);
                if (itemValue == currVal)
                {
                    item.IsSelected = true;
                }
            }
        }

        //用户1
        private void Open_User1Audio_Selector_Click(object sender, RoutedEventArgs e)
        {
            // The four user audio selectors each pass their own button and default file name to
            // the shared selector window.
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_User1Audio_Selector, Common.Data.Params.User1Audio);
            win.ShowDialog();
        }
        private void user1AudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder holding user audio 1. It falls back to the directory of the default
            // file when no StorageFile is set.
            object tag = Open_User1Audio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User1Audio;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }

        //用户2
        private void Open_User2Audio_Selector_Click(object sender, RoutedEventArgs e)
        {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_User2Audio_Selector, Common.Data.Params.User2Audio);
            win.ShowDialog();
        }
        private void user2AudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder holding user audio 2, with the same fallback to its default file's
            // directory.
            object tag = Open_User2Audio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User2Audio;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }

        //用户3
        private void Open_User3Audio_Selector_Click(object sender, RoutedEventArgs e)
        {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_User3Audio_Selector, Common.Data.Params.User3Audio);
            win.ShowDialog();
        }
        private void user3AudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder holding user audio 3, with the same fallback to its default file's
            // directory.
            object tag = Open_User3Audio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User3Audio;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }

        //用户4
        private void Open_User4Audio_Selector_Click(object sender, RoutedEventArgs e)
        {
            ManageWin.EditBackgroundMusicSelectorWindow win = new ManageWin.EditBackgroundMusicSelectorWindow(Open_User4Audio_Selector, Common.Data.Params.User4Audio);
            win.ShowDialog();
        }

        private void user4AudioUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder holding user audio 4. The project path is read from
            // App.localStorage.currentProject only when a file is set.
            object tag = Open_User4Audio_Selector.Tag;
            string showUrlPath = AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.User4Audio;
            if (tag != null)
            {
                string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
                Model.StorageFile storageFile = (Model.StorageFile)tag;
                showUrlPath = fullProjectPath + storageFile.url;
            }
            string dir = Common.FileUtil.getDirectory(showUrlPath);
            Common.FileUtil.openFile(dir);
        }
    }


}
