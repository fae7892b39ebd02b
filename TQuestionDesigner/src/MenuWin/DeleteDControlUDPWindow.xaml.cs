/*
 * Confirms deletion of one UDP control record: the record is loaded by id at construction, shown
 * as its IP and message, and deleted by the same id when the user submits.
 */
using AForge.Video.DirectShow;
using Bll;
using Common.util;
using Model;
using System.Windows;


using static Common.DataUtil;
using System.Windows.Controls;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// DeleteDControlUDPWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteDControlUDPWindow : Window
    {
        readonly DControlUDPBll dControlUDPBll = new DControlUDPBll();

        Model.DControlUDP currDControlUDP = null;

        public DeleteDControlUDPWindow(int id)
        {
            // Loading happens first so currDControlUDP is set before loadPageData reads it; the
            // submit handler relies on this same instance's id.
            currDControlUDP = dControlUDPBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            diyName.Content = currDControlUDP.ip + "：" + currDControlUDP.messageCode;

        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            dControlUDPBll.delete(currDControlUDP.id);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
