/*
 * Edits one stored message-translation record in a modal dialog. The constructor loads the record
 * for the given id into the two text boxes. The submit handler checks both fields, reads the
 * record again, copies the edited text onto it, saves it and closes with DialogResult true.
 */
using Bll;
using Common;
using Model;
using System.Windows;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// EditCfgMessageTranslateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditCfgMessageTranslateWindow : Window
    {
        CfgMessageTranslateBll cfgMessageTranslateBll = new CfgMessageTranslateBll();
        /// <summary>
        /// Kept in a field because the submit handler reads the record again by this id.
        /// </summary>
        int id;
        public EditCfgMessageTranslateWindow(int id)
        {
            this.id = id;
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }
        private void loadPageData(int id)
        {
            CfgMessageTranslate cfgMessageTranslate = cfgMessageTranslateBll.get(id);
            messageCode.Text = cfgMessageTranslate.messageCode;
            toMessageCode.Text = cfgMessageTranslate.toMessageCode;
        }
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            #region 验证
            if (string.IsNullOrWhiteSpace(messageCode.Text))
            {
                MessageBox.Show("接收消息不能为空");
            }
            else if (string.IsNullOrWhiteSpace(toMessageCode.Text))
            {
                MessageBox.Show("转换为不能为空");
            }
            else
            {
                #endregion
                // The record is fetched again instead of reusing the one read in loadPageData, so
                // only the two edited fields are overwritten before the update.
                CfgMessageTranslate cfgMessageTranslate = cfgMessageTranslateBll.get(id);
                cfgMessageTranslate.messageCode = messageCode.Text;
                cfgMessageTranslate.toMessageCode = toMessageCode.Text;
                cfgMessageTranslateBll.update(cfgMessageTranslate);
                // True tells the caller of ShowDialog that the record was saved. When a check
                // fails, a message is shown and the dialog stays open.
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
