/*
 * Window that shows the password stored in configuration record 1 and saves a new one after
 * checking it is exactly six digits; after saving it reinitializes the current project from the
 * three business objects and closes.
 */
using System.Windows;
using System.Windows.Controls;
using Model;
using Bll;
using TQuestionDesigner.util;
using Common;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// HowExitWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HowExitWindow : Window
    {

        private readonly CfgBll cfgBll = new CfgBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly MyprojectBll myprojectBll = new MyprojectBll();

        public HowExitWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            initData();
        }

        private void initData()
        {
            Cfg cfg = cfgBll.get(1);
            password.Text = cfg.password;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Length is checked first, so input such as 12a45 gets the six-character message and
            // only six-character input reaches the digit check.
            if (password.Text.Length != 6)
            {
                MessageBox.Show("密码必须是6位数字字符");
                return;
            }
            if (!DataUtil.isIntWithoutSymbol(password.Text))
            {
                MessageBox.Show("密码必须是6个数字");
                return;
            }
            Cfg cfg = cfgBll.get(1);
            cfg.password = password.Text;
            cfgBll.update(cfg);
            // Called only after the update has been written, and before the window closes.
            CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);
            this.Close();
        }

    }
}
