/*
 * Edits an existing TCP control record. The record is loaded by id in the constructor, and
 * loadPageData fills the IP, port, hex flag, message and delay controls from it. The submit
 * handler checks the required fields, defaults the port, copies the inputs back onto the loaded
 * object and calls update.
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
    /// EditDControlTCPWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditDControlTCPWindow : Window
    {
        readonly DControlTCPBll dControlTCPBll = new DControlTCPBll();

        Model.DControlTCP currDControlTCP = null;

        public EditDControlTCPWindow(int id)
        {
            currDControlTCP = dControlTCPBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            ip.Text = currDControlTCP.ip;
            port.Text = currDControlTCP.port + "";
            isHex.IsChecked = currDControlTCP.isHex;
            messageCode.Text = currDControlTCP.messageCode;
            delayMs.Text = currDControlTCP.delayMs + "";
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ip.Text))
            {
                MessageBox.Show("请填写ip；");
                return;
            }
            // Any port that parses to zero or less becomes 6001; for example "0" or "-5" saves
            // 6001, while "8080" is kept.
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

            // The delay is saved without a range check or default.
            int delayMsValue = ToInt(delayMs.Text);

            // Assignment starts only after the IP and message checks pass, so an early return
            // leaves the object as it was loaded.
            currDControlTCP.ip = ip.Text;
            currDControlTCP.port = portValue;
            currDControlTCP.isHex = isHex.IsChecked.Value;
            currDControlTCP.messageCode = messageCode.Text;
            currDControlTCP.delayMs = delayMsValue;
            dControlTCPBll.update(currDControlTCP);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
