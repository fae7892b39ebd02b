/*
 * Edits an existing UDP control record with the same flow as the TCP editor: load by id, copy the
 * fields into the controls, then on submit validate, default the port, write the inputs onto the
 * loaded object and pass it to update.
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
    /// EditDControlUDPWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditDControlUDPWindow : Window
    {
        readonly DControlUDPBll dControlUDPBll = new DControlUDPBll();

        Model.DControlUDP currDControlUDP = null;

        public EditDControlUDPWindow(int id)
        {
            // The record must be loaded before loadPageData, which reads every field of it to fill
            // the IP, port, hex, message and delay controls.
            currDControlUDP = dControlUDPBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            ip.Text = currDControlUDP.ip;
            port.Text = currDControlUDP.port + "";
            isHex.IsChecked = currDControlUDP.isHex;
            messageCode.Text = currDControlUDP.messageCode;
            delayMs.Text = currDControlUDP.delayMs + "";
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ip.Text))
            {
                MessageBox.Show("请填写ip；");
                return;
            }
            // A port of zero or below is replaced by 6001, so "0" saves 6001 and "9000" is kept.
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

            // Delay is taken as parsed, with no lower bound or fallback.
            int delayMsValue = ToInt(delayMs.Text);

            // Nothing is assigned until both required fields pass, so a rejected submit leaves the
            // loaded record unchanged.
            currDControlUDP.ip = ip.Text;
            currDControlUDP.port = portValue;
            currDControlUDP.isHex = isHex.IsChecked.Value;
            currDControlUDP.messageCode = messageCode.Text;
            currDControlUDP.delayMs = delayMsValue;
            dControlUDPBll.update(currDControlUDP);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
