/*
 * Confirms and deletes one certificate-title record chosen by id. The constructor stores the id,
 * looks the record up and warns if it is missing. The submit button then deletes by that stored
 * id, sets DialogResult to true so the caller's ShowDialog returns true, and closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// DeleteCfgCertTitleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteCfgCertTitleWindow : Window
    {
        readonly Bll.MyprojectBll myprojectBll = new Bll.MyprojectBll();
        Bll.CfgCertTitleBll cfgCertTitleBll= new Bll.CfgCertTitleBll();
        int id = 0;
        public DeleteCfgCertTitleWindow(int id)
        {
            this.id = id;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }

        private void loadPageData(int id)
        {
            
            Model.CfgCertTitle cfgCertTitle = cfgCertTitleBll.get(id);
            // On null only a warning is shown; the window stays open and the stored id is kept for
            // submit.
            if (cfgCertTitle == null)
            {
                MessageBox.Show("这条数据不存在");
                return;
            }

          

        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            cfgCertTitleBll.delete(id);
            DialogResult = true;
            Close();
        }
    }
}
