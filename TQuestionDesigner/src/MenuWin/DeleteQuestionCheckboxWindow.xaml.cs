/*
 * Confirms the deletion of a single checkbox question by id, in the same load-then-submit pattern
 * as the other delete dialogs. The question is looked up and its title shown at construction;
 * submit deletes it and sets DialogResult to true.
 */
using System.Windows;
using System.Windows.Controls;

using Model;
using Bll;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteQuestionCheckboxWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteQuestionCheckboxWindow : Window
    {
        private readonly QuestionCheckboxBll questionCheckboxBll = new QuestionCheckboxBll();

        private QuestionCheckbox questionCheckbox = null;

        public DeleteQuestionCheckboxWindow(int id)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData(int id)
        {
            // The loaded question is kept in a field, so submit deletes exactly the record whose
            // title was shown.
            questionCheckbox = questionCheckboxBll.get(id);
            if (questionCheckbox == null) {
                MessageBox.Show("题目不存在");
                return;
            }
            title.Text = questionCheckbox.title;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Null here means the lookup failed; closing without DialogResult returns false to the
            // caller, so its list is not reloaded.
            if (questionCheckbox == null) {
                this.Close();
                return;
            }
            questionCheckboxBll.delete(questionCheckbox.id);

            this.DialogResult = true;
            this.Close();
        }
    }
}
