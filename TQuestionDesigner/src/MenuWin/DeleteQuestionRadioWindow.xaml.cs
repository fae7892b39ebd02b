/*
 * Confirmation dialog for removing one radio question. The constructor looks the question up by id
 * and shows its title, and the submit handler deletes it through QuestionRadioBll and closes with
 * DialogResult true. The loaded question is kept in a field, so the handler deletes the same
 * record that was displayed.
 */
using System.Windows;
using Model;
using Bll;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteQuestionRadioWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteQuestionRadioWindow:Window {
        readonly QuestionRadioBll questionRadioBll=new QuestionRadioBll();

        QuestionRadio questionRadio=null;

        public DeleteQuestionRadioWindow(int id) {
            // Must run before loadPageData, which writes into the title control created here.
            InitializeComponent();
            this.WindowStartupLocation=WindowStartupLocation.CenterScreen;

            loadPageData(id);

            Submit_Button.Click+=Submit_Button_Click;
        }

        private void loadPageData(int id) {
            questionRadio=questionRadioBll.get(id);
            if(questionRadio==null) {
                MessageBox.Show("题目不存在");
                return;
            }

            title.Text=questionRadio.title;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            // With no question loaded, confirming just closes without a DialogResult.
            if(questionRadio==null) {
                Close();
                return;
            }
            questionRadioBll.delete(questionRadio.id);

            DialogResult=true;
            Close();
        }
    }
}
