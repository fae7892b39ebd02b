/*
 * Confirms and performs the deletion of one serial port configuration. The record is read by id
 * before the controls are built, and its name is shown. Submit deletes it by that id and returns
 * true so the list window refreshes.
 */
using System.Windows;
using System.Windows.Controls;

using Bll;
using Model;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// DeleteCfgSerialPortWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteCfgSerialPortWindow : Window
    {
        private readonly CfgSerialPortBll cfgSerialPortBll = new CfgSerialPortBll();

        private CfgSerialPort currCfgSerialPort = null;

        public DeleteCfgSerialPortWindow(int id)
        {
            currCfgSerialPort = cfgSerialPortBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            diyName.Content = currCfgSerialPort.name;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Deletion uses the id of the record loaded in the constructor, not a value read back
            // from the form.
            cfgSerialPortBll.delete(currCfgSerialPort.id);

            this.DialogResult = true;
            this.Close();
        }
    }
}
