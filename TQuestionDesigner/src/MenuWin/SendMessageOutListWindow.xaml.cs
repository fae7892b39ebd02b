/*
 * Manages the outgoing messages of one DControl for one relatedParam value across three
 * transports: serial port, UDP and TCP, each shown in its own grid. Every grid is filled by
 * getByDControlIdRelatedParam with the same two keys, so rows for other controls or other
 * relatedParam values are not shown. Insert dialogs receive the DControl and relatedParam, so new
 * rows fall within this filter, while edit and delete dialogs receive only the row id from the
 * button's Tag. When a modal dialog returns true, only the grid for that transport is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Bll;
using Model;
using Common.util;
using System.Windows.Threading;

using Common;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// SendMessageOutListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SendMessageOutListWindow : Window
    {
        private readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();
        private readonly DControlUDPBll dControlUDPBll = new DControlUDPBll();
        private readonly DControlTCPBll dControlTCPBll = new DControlTCPBll();

        /// <summary>
        /// Set in the constructor before InitializeComponent and loadPageData. Every query and
        /// every insert dialog reads it, so it must not be null.
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// The second half of the filter key used with the DControl id; it is passed unchanged to
        /// the insert dialogs.
        /// </summary>
        private int relatedParam = 0;

        public SendMessageOutListWindow(DControl dControl, int relatedParam)
        {
            currDControl = dControl;
            this.relatedParam = relatedParam;

            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData();

        }

        private void loadPageData()
        {
            // All three grids are loaded at construction; after that, each one is refreshed on its
            // own.
            refreshSerialPortList();
            refreshUdpList();
            refreshTcpList();
        }

        // 刷新串口列表
        private void refreshSerialPortList()
        {
            // Assigning DataContext replaces the grid's data with the newly queried list.
            dataGridSerialPort.DataContext = dControlSerialPortBll.getByDControlIdRelatedParam(currDControl.id, relatedParam);
        }
        // 刷新UDP列表
        private void refreshUdpList()
        {
            dataGridUdp.DataContext = dControlUDPBll.getByDControlIdRelatedParam(currDControl.id, relatedParam);
        }

        // 刷新TCP列表
        private void refreshTcpList()
        {
            dataGridTcp.DataContext = dControlTCPBll.getByDControlIdRelatedParam(currDControl.id, relatedParam);
        }

        #region  serialPort
        private void InsertSerialPort_Button_Click(object sender, RoutedEventArgs e) {
            InsertDControlSerialPortWindow win = new InsertDControlSerialPortWindow(currDControl, relatedParam);
            // The cast to bool works because a dialog closed without setting DialogResult returns
            // false rather than null; only a true result triggers the reload.
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshSerialPortList();
        }
        private void EditSerialPort_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            // The id comes from the clicked button's Tag, so each row's button must carry its
            // record id; Convert.ToInt32 throws if the Tag holds non-numeric text.
            int id = Convert.ToInt32(btn.Tag);
            EditDControlSerialPortWindow win = new EditDControlSerialPortWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshSerialPortList();
        }
        private void DeleteSerialPort_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            DeleteDControlSerialPortWindow win = new DeleteDControlSerialPortWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshSerialPortList();
        }
        #endregion

        #region  UDP
        private void InsertUdp_Button_Click(object sender, RoutedEventArgs e) {
            // The UDP handlers follow the serial port ones and differ only in the dialog types and
            // the grid they refresh.
            InsertDControlUDPWindow win = new InsertDControlUDPWindow(currDControl, relatedParam);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshUdpList();
        }
        private void EditUdp_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            EditDControlUDPWindow win = new EditDControlUDPWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshUdpList();
        }
        private void DeleteUdp_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            DeleteDControlUDPWindow win = new DeleteDControlUDPWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshUdpList();
        }
        #endregion

        #region  TCP
        private void InsertTcp_Button_Click(object sender, RoutedEventArgs e) {
            // The TCP handlers use the same pattern: the insert dialog receives the DControl and
            // relatedParam, so the new row matches this window's filter.
            InsertDControlTCPWindow win = new InsertDControlTCPWindow(currDControl, relatedParam);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshTcpList();
        }
        private void EditTcp_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            EditDControlTCPWindow win = new EditDControlTCPWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshTcpList();
        }
        private void DeleteTcp_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            DeleteDControlTCPWindow win = new DeleteDControlTCPWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshTcpList();
        }
        #endregion

    }
}
