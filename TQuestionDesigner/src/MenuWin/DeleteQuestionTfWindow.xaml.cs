/*
 * Confirmation dialog for removing one true/false question. The constructor fetches it by id and
 * displays its title. Submit deletes that record through QuestionTfBll and reports success to the
 * caller through DialogResult.
 */
using Bll;
using Model;
using System.Windows;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteQuestionTfWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteQuestionTfWindow:Window {
        readonly QuestionTfBll questionTfBll=new QuestionTfBll();

        QuestionTf questionTf=null;

        public DeleteQuestionTfWindow(int id) {
            InitializeComponent();
            this.WindowStartupLocation=WindowStartupLocation.CenterScreen;

            loadPageData(id);

            Submit_Button.Click+=Submit_Button_Click;
        }

        private void loadPageData(int id) {
            // A missing id leaves the field null, but the window still opens and shows the message
            // instead of a title.
            questionTf=questionTfBll.get(id);
            if(questionTf==null) {
                MessageBox.Show("题目不存在");
                return;
            }

            title.Text=questionTf.title;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            // With no question loaded, confirming just closes without a DialogResult.
            if(questionTf==null) {
                Close();
                return;
            }
            questionTfBll.delete(questionTf.id);

            // Setting DialogResult needs the window to have been opened with ShowDialog, which
            // then returns true.
            DialogResult=true;
            Close();
        }
    }
}
