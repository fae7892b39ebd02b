/*
 * Lists all serial port configurations in a grid and opens the insert, edit and delete dialogs
 * from buttons. Each dialog runs modally, and the grid is reloaded from CfgSerialPortBll.findAll
 * only when the dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Bll;
using Model;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// CfgSerialPortListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CfgSerialPortListWindow : Window
    {
        private readonly CfgSerialPortBll cfgSerialPortBll = new CfgSerialPortBll();

        public CfgSerialPortListWindow() {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData() {
            refreshList();
        }
        // 刷新列表
        private void refreshList() {
            // The list is assigned to the grid's DataContext rather than ItemsSource, so the grid
            // shows rows through a binding on that context, and each call replaces the previous
            // list.
            dataGrid1.DataContext = cfgSerialPortBll.findAll();
        }

        private void Insert_Button_Click(object sender, RoutedEventArgs e) {
            InsertCfgSerialPortWindow win = new InsertCfgSerialPortWindow();
            // A dialog closed without setting DialogResult makes ShowDialog return false, so the
            // cast to bool succeeds and the list is left as it is after a cancel.
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshList();
        }

        private void Edit_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            // Edit and delete buttons carry the record id in their Tag, which is converted to an
            // int here and in the delete handler.
            int id = Convert.ToInt32(btn.Tag);
            EditCfgSerialPortWindow win = new EditCfgSerialPortWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshList();
        }

        private void Delete_Button_Click(object sender, RoutedEventArgs e) {
            Button btn = (Button)sender;
            int id = Convert.ToInt32(btn.Tag);
            DeleteCfgSerialPortWindow win = new DeleteCfgSerialPortWindow(id);
            bool isRefresh = (bool)win.ShowDialog();
            if (isRefresh) refreshList();
        }
    }
}
