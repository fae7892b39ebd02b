/*
 * Creates a new TCP control record attached to a given control. The constructor stores the parent
 * control and relatedParam, and loadPageData prefills a default address, port 5000 and an
 * unchecked hex box. The submit handler validates the inputs, builds a fresh DControlTCP linked to
 * the parent's id and relatedParam, and inserts it.
 */
using AForge.Video.DirectShow;
using Bll;
using Common;
using Common.util;
using Model;
using System.Net.Sockets;
using System.Windows;
using static Common.util.ComPortUtil;

using static Common.DataUtil;
using System.Windows.Controls;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// InsertDControlTCPWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertDControlTCPWindow : Window
    {

        readonly DControlTCPBll dControlTCPBll = new DControlTCPBll();

        /// <summary>
        /// The parent control passed in by the caller; only its id is used, as the new record's
        /// dControlId.
        /// </summary>
        Model.DControl currDControl = null;

        int relatedParam = 0;

        public InsertDControlTCPWindow(Model.DControl dControl, int relatedParam)
        {
            this.currDControl = dControl;
            this.relatedParam = relatedParam;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            ip.Text = "192.168.1.6";
            port.Text = "5000";
            isHex.IsChecked = false;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ip.Text))
            {
                MessageBox.Show("请填写ip；");
                return;
            }
            // The prefilled port is 5000, but a port parsed as zero or less falls back to 6001,
            // not to 5000.
            int portValue = ToInt(port.Text);
            if (!(portValue > 0))
            {
                portValue = 6001;
            }

            if (string.IsNullOrWhiteSpace(messageCode.Text))
            {
                MessageBox.Show("请填写消息内容；");
                return;
            }

            int delayMsValue = ToInt(delayMs.Text);

            // A new object is built on each submit; the window keeps no reference to it after the
            // insert.
            Model.DControlTCP dControlTCP = new Model.DControlTCP();
            dControlTCP.ip = ip.Text;
            dControlTCP.port = portValue;
            dControlTCP.isHex = isHex.IsChecked.Value;
            dControlTCP.messageCode = messageCode.Text;
            dControlTCP.dControlId = currDControl.id;
            dControlTCP.relatedParam = relatedParam;
            dControlTCP.delayMs = delayMsValue;
            dControlTCPBll.insert(dControlTCP);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
