/*
 * Creates a serial port message entry attached to a DControl and a relatedParam value. The form
 * opens with default port settings. Submit requires a port name and a message, replaces a missing
 * or non-positive baud rate or data bit count with a default, and builds a DControlSerialPort that
 * carries the DControl id and relatedParam. It then inserts the entry and returns true so the
 * caller reloads its list.
 */
using System.Windows;
using System.Windows.Controls;

using Common;
using Common.util;
using Bll;
using Model;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// InsertDControlSerialPortWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertDControlSerialPortWindow : Window
    {
        private readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();

        private DControl currDControl = null;

        /// <summary>
        /// Stored with each new entry together with the DControl id; the list window queries its
        /// entries by these two keys.
        /// </summary>
        private int relatedParam = 0;

        public InsertDControlSerialPortWindow(DControl dControl, int relatedParam)
        {
            currDControl = dControl;
            this.relatedParam = relatedParam;

            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            loadPageData();
        }

        private void loadPageData()
        {
            // Starting values: an empty port name, 9600 baud, parity 0, 8 data bits, 1 stop bit,
            // and hex mode checked.
            FontUtil.loadComboBox2(name, "");
            baudRate.Text = "9600";
            FontUtil.loadComboBox(parity, 0);
            FontUtil.loadComboBox(dataBit, 8);
            FontUtil.loadComboBox(stopBits, 1);
            isHex.IsChecked = true;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            string nameText = name.Text;
            if (string.IsNullOrWhiteSpace(nameText)) {
                MessageBox.Show("请填写串口名称；");
                return;
            }

            // A parsed baud rate of zero or less falls back to 9600, so an entry of "0" is saved
            // as 9600. Data bits follow the same rule with a default of 8.
            int baudRateValue = DataUtil.ToInt(baudRate.Text);
            if (baudRateValue <= 0) {
                baudRateValue = 9600;
            }
            int dataBitValue = DataUtil.ToInt(dataBit.Text);
            if (dataBitValue <= 0) {
                dataBitValue = 8;
            }
            // Parity and stop bits are stored as the integers returned by
            // FontUtil.getFontTextAlignmentOfComboBox for those two combo boxes.
            int parityValue = FontUtil.getFontTextAlignmentOfComboBox(parity);
            int stopBitsValue = FontUtil.getFontTextAlignmentOfComboBox(stopBits);
            bool isHexValue = (bool)isHex.IsChecked;
            string messageCodeText = messageCode.Text;
            if (string.IsNullOrWhiteSpace(messageCodeText)) {
                MessageBox.Show("请填写消息内容；");
                return;
            }
            // The delay is stored exactly as DataUtil.ToInt returns it, with no default and no
            // range check.
            int delayMsValue = DataUtil.ToInt(delayMs.Text);


            DControlSerialPort dControlSerialPort = new DControlSerialPort();
            dControlSerialPort.name = nameText;
            dControlSerialPort.baudRate = baudRateValue;
            dControlSerialPort.dataBit = dataBitValue;
            dControlSerialPort.parity = parityValue;
            dControlSerialPort.stopBits = stopBitsValue;
            dControlSerialPort.isHex = isHexValue;
            dControlSerialPort.messageCode = messageCodeText;

            // currDControl is dereferenced here, so the window must be opened with a non-null
            // DControl; its id is the owner key of the new row.
            dControlSerialPort.dControlId = currDControl.id;
            dControlSerialPort.relatedParam = relatedParam;
            dControlSerialPort.delayMs = delayMsValue;

            dControlSerialPortBll.insert(dControlSerialPort);
            this.DialogResult = true;
            this.Close();
        }
    }
}
