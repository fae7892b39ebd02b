/*
 * Confirms deletion of one TCP control record, which is fetched by id when the window is built;
 * its IP and message are shown in the label, and submitting deletes that id and reports true to
 * the caller.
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
    /// DeleteDControlTCPWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteDControlTCPWindow : Window
    {
        readonly DControlTCPBll dControlTCPBll = new DControlTCPBll();

        Model.DControlTCP currDControlTCP = null;

        public DeleteDControlTCPWindow(int id)
        {
            currDControlTCP = dControlTCPBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            // Built from the IP and the message joined by a full-width colon; the port and other
            // fields are not shown.
            diyName.Content = currDControlTCP.ip + "：" + currDControlTCP.messageCode;

        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            dControlTCPBll.delete(currDControlTCP.id);

            // A true result tells the code that opened this window with ShowDialog that the row
            // was removed; closing any other way does not report true.
            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
