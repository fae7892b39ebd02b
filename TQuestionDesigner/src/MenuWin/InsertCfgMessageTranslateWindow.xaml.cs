/*
 * Creates a new message-translation record from a dialog. The submit handler requires both fields
 * to be non-blank, builds the record from the two texts, inserts it and closes with DialogResult
 * true. loadPageData has an empty body, so the fields start as the XAML defines them.
 */
using Bll;
using Common;
using Model;
using System.Windows;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// InsertCfgMessageTranslateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertCfgMessageTranslateWindow : Window
    {
        CfgMessageTranslateBll cfgMessageTranslateBll = new CfgMessageTranslateBll();
        public InsertCfgMessageTranslateWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
            Submit_Button.Click += Submit_Button_Click;
        }
        private void loadPageData()
        {

        }
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            #region 验证
            // A blank or whitespace-only field shows a message and leaves the dialog open.
            // messageCode is checked first, so only one message appears at a time.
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
                // Only the two codes are set here; the record's other members keep their defaults.
                CfgMessageTranslate cfgMessageTranslate = new CfgMessageTranslate();
                cfgMessageTranslate.messageCode = messageCode.Text;
                cfgMessageTranslate.toMessageCode= toMessageCode.Text;
                cfgMessageTranslateBll.insert(cfgMessageTranslate);
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
