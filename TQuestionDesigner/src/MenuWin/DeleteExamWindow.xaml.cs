/*
 * Confirms the deletion of one exam. The constructor looks the exam up by id and shows its name.
 * Submit deletes it through ExamBll and returns true, or only closes the window if the lookup
 * found nothing.
 */
using System.Windows;
using System.Windows.Controls;

using Model;
using Bll;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteExamWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteExamWindow : Window
    {
        private readonly ExamBll examBll = new ExamBll();

        private Exam exam = null;

        public DeleteExamWindow(int id)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData(int id)
        {
            exam = examBll.get(id);
            // When the id matches no exam, a message is shown and exam stays null, so submit
            // closes without deleting anything.
            if (exam == null) {
                MessageBox.Show("试卷不存在");
                return;
            }
            title.Text = exam.name;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (exam == null) {
                this.Close();
                return;
            }
            examBll.delete(exam.id);

            this.DialogResult = true;
            this.Close();
        }
    }
}
