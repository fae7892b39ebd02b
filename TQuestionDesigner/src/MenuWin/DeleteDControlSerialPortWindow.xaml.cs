/*
 * Shows a confirmation dialog for removing one stored serial-port control record: the constructor
 * loads the record by id through the business layer, the label shows its name and message, and the
 * submit button deletes it and closes with a true dialog result.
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
    /// DeleteDControlSerialPortWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteDControlSerialPortWindow : Window
    {
        readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();

        Model.DControlSerialPort currDControlSerialPort = null;

        public DeleteDControlSerialPortWindow(int id)
        {
            // The record is fetched before InitializeComponent, and loadPageData runs after it,
            // because the label only exists once the XAML is loaded.
            currDControlSerialPort = dControlSerialPortBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            diyName.Content = currDControlSerialPort.name + "：" + currDControlSerialPort.messageCode;

        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            dControlSerialPortBll.delete(currDControlSerialPort.id);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
