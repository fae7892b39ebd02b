/*
 * Edits the designer password settings stored in configuration record 1. initData fills the
 * checkbox and the text box from that record. On submit, an enabled password must be exactly six
 * characters that DataUtil.isIntWithoutSymbol accepts. The record is then updated and the cached
 * current-project state is reloaded.
 */
using System.Windows;
using System.Windows.Controls;
using Bll;
using Common;
using Model;

namespace TQuestionDesigner.MenuWin
{
    public partial class DesignerPasswordWindow
    {
        private readonly CfgBll cfgBll = new CfgBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly MyprojectBll myprojectBll = new MyprojectBll();

        public DesignerPasswordWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            initData();
        }

        private void initData()
        {
            Cfg cfg = cfgBll.get(1);

            this.isEnabledDesignerPassword.IsChecked = cfg.isEnabledDesignerPassword;
            this.designerPassword.Text = cfg.designerPassword;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            bool isEnabled = this.isEnabledDesignerPassword.IsChecked.Value;
            // When the password is disabled, no check runs and the text box content is saved as it
            // is, including an empty value.
            if (isEnabled)
            {
                if (this.designerPassword.Text.Length != 6)
                {
                    MessageBox.Show("密码必须是6位数字");
                    return;
                }
                if (!DataUtil.isIntWithoutSymbol(this.designerPassword.Text))
                {
                    MessageBox.Show("密码必须是6个数字");
                    return;
                }
            }

            // The record is read again here and only its two password fields are changed before
            // the update.
            Cfg cfg = cfgBll.get(1);
            cfg.isEnabledDesignerPassword = isEnabled;
            cfg.designerPassword = this.designerPassword.Text;
            cfgBll.update(cfg);

            TQuestionDesigner.util.CurrentProjectUtil.initCurrentProject(myprojectBll, storageFileBll, cfgBll);

            this.Close();
        }
    }
}
