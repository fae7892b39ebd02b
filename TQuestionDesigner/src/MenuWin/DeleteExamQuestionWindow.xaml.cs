/*
 * Removes every true/false, radio and checkbox question attached to one exam. The exam is looked
 * up by id and its name is shown. Submit calls deleteByExam with the exam id on QuestionTfBll,
 * QuestionRadioBll and QuestionCheckboxBll, then returns true. The exam record itself is not
 * deleted here.
 */
using System.Windows;
using System.Windows.Controls;

using Model;
using Bll;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteExamQuestionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteExamQuestionWindow : Window
    {
        private readonly QuestionTfBll questionTfBll = new QuestionTfBll();
        private readonly QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        private readonly QuestionCheckboxBll questionCheckboxBll = new QuestionCheckboxBll();

        private readonly ExamBll examBll = new ExamBll();

        private Exam exam = null;

        public DeleteExamQuestionWindow(int id)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData(int id)
        {
            exam = examBll.get(id);
            // When no exam matches the id, only a message is shown; the window still opens with
            // exam left null, and submit checks for that.
            if (exam == null) {
                MessageBox.Show("试卷不存在");
                return;
            }
            title.Text = exam.name;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult gives the caller false, so nothing is refreshed
            // when the exam was not found.
            if (exam == null) {
                this.Close();
                return;
            }
            questionTfBll.deleteByExam(exam.id);
            questionRadioBll.deleteByExam(exam.id);
            questionCheckboxBll.deleteByExam(exam.id);

            this.DialogResult = true;
            this.Close();
        }
    }
}
