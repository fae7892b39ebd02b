/*
 * Confirmation dialog that deletes one Results (score) record by id. It shows the record's id for
 * confirmation, and on submit calls ResultsBll.delete and closes with DialogResult true. If the
 * lookup failed, it shows a message and later closes without deleting.
 */
using Common;
using Bll;
using Model;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteUserWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteUserWindow:Window {
        readonly ResultsBll resultsBll=new ResultsBll();

        Results results=null;

        public DeleteUserWindow(int id) {
            InitializeComponent();
            this.WindowStartupLocation=WindowStartupLocation.CenterScreen;

            loadPageData(id);

            Submit_Button.Click+=Submit_Button_Click;
        }

        private void loadPageData(int id) {
            results=resultsBll.get(id);
            if(results==null) {
                MessageBox.Show("成绩不存在");
                return;
            }

            // The record's numeric id is the only identifying text shown before deletion.
            info.Text=results.id.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            // With no score record loaded, confirming just closes without a DialogResult.
            if(results==null) {
                Close();
                return;
            }
            resultsBll.delete(results.id);

            DialogResult=true;
            Close();
        }
    }
}
