/*
 * Edits an existing serial-port control record in place. The constructor loads the record by id,
 * and loadPageData copies its fields into the text boxes, combo boxes and check box. On submit the
 * inputs are validated and given defaults, written back onto the same loaded object, and passed to
 * the business layer's update.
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
    /// EditDControlSerialPortWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditDControlSerialPortWindow : Window
    {
        readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();

        Model.DControlSerialPort currDControlSerialPort = null;

        public EditDControlSerialPortWindow(int id)
        {
            currDControlSerialPort = dControlSerialPortBll.get(id);
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData();
        }

        private void loadPageData()
        {
            name.Text = currDControlSerialPort.name;
            baudRate.Text = currDControlSerialPort.baudRate + "";

            // Parity, data bits and stop bits are stored as integers and placed into their combo
            // boxes by FontUtil, the same helper that reads parity and stop bits back on submit.
            FontUtil.loadComboBox(parity, currDControlSerialPort.parity);
            FontUtil.loadComboBox(dataBit, currDControlSerialPort.dataBit);
            FontUtil.loadComboBox(stopBits, currDControlSerialPort.stopBits);

            isHex.IsChecked = currDControlSerialPort.isHex;
            messageCode.Text = currDControlSerialPort.messageCode;
            delayMs.Text = currDControlSerialPort.delayMs + "";
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(name.Text))
            {
                MessageBox.Show("请填写串口名称；");
                return;
            }

            // A baud rate that parses to zero or less is replaced, so entering 0 saves 9600 while
            // 115200 is kept as typed.
            int baudRateValue = ToInt(baudRate.Text);
            if (!(baudRateValue > 0))
            {
                baudRateValue = 9600;
            }
            // The data-bit box is read from its text rather than through FontUtil, and a
            // non-positive result falls back to 8.
            int dataBitValue = ToInt(dataBit.Text);
            if (!(dataBitValue > 0))
            {
                dataBitValue = 8;
            }

            int parityValue = FontUtil.getFontTextAlignmentOfComboBox(parity);
            int stopBitsValue = FontUtil.getFontTextAlignmentOfComboBox(stopBits);


            if (string.IsNullOrWhiteSpace(messageCode.Text))
            {
                MessageBox.Show("请填写消息内容；");
                return;
            }

            // Unlike baud rate and data bits, delay has no fallback and is saved exactly as ToInt
            // returns it.
            int delayMsValue = ToInt(delayMs.Text);

            // Fields are assigned only after both required-text checks pass, so a rejected submit
            // leaves the loaded object unchanged.
            currDControlSerialPort.name = name.Text;
            currDControlSerialPort.baudRate = baudRateValue;
            currDControlSerialPort.dataBit = dataBitValue;
            currDControlSerialPort.parity = parityValue;
            currDControlSerialPort.stopBits = stopBitsValue;
            currDControlSerialPort.isHex = isHex.IsChecked.Value;
            currDControlSerialPort.messageCode = messageCode.Text;
            currDControlSerialPort.delayMs = delayMsValue;
            dControlSerialPortBll.update(currDControlSerialPort);

            DialogResult = true; // 关闭窗口
            Close(); // 关闭窗口
        }
    }
}
