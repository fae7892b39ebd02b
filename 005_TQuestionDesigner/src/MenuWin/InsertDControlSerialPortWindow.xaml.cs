using System.Windows;
using System.Windows.Controls;

using Common;
using Common.util;
using Bll;
using Model;

namespace TQuestionDesigner.MenuWin {
    /// <summary>
    /// InsertSerialPort.xaml 的交互逻辑
    /// </summary>
    public partial class InsertDControlSerialPortWindow : Window
    {
        /// <summary>
        /// Data access for the serial messages; the window writes only through its insert call.
        /// </summary>
        private readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();

        private DControl currDControl = null;

        private int relatedParam = 0;

        /// <summary>
        /// relatedParam is stored on the new row together with the device control id, so it must
        /// match the value the list window filters on.
        /// </summary>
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
            // Defaults offered on open are 9600 baud, parity index 0, 8 data bits, 1 stop bit and
            // hex mode on.
            FontUtil.loadComboBox2(name, "");
            baudRate.Text = "9600";
            FontUtil.loadComboBox(parity, 0);
            FontUtil.loadComboBox(dataBit, 8);
            FontUtil.loadComboBox(stopBits, 1);
            isHex.IsChecked = true;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            string name1 = name.Text;
            if (string.IsNullOrWhiteSpace(name1)) {
                MessageBox.Show("请填写串口名称；");
                return;
            }

            // A blank or non-numeric baud rate that parses to zero or less is saved as 9600 rather
            // than rejected.
            int baudRate1 = DataUtil.ToInt(baudRate.Text);
            if (baudRate1 <= 0) {
                baudRate1 = 9600;
            }
            // Same fallback for data bits: anything not above zero becomes 8.
            int dataBit1 = DataUtil.ToInt(dataBit.Text);
            if (dataBit1 <= 0) {
                dataBit1 = 8;
            }
            int parity1 = FontUtil.getFontTextAlignmentOfComboBox(parity);
            int stopBits1 = FontUtil.getFontTextAlignmentOfComboBox(stopBits);
            // The checkbox is not three-state, so IsChecked is never null here and the cast holds.
            bool isHex1 = (bool)isHex.IsChecked;
            string messageCode1 = messageCode.Text;
            if (string.IsNullOrWhiteSpace(messageCode1)) {
                MessageBox.Show("请填写消息内容；");
                return;
            }
            // delayMs is taken without a range check; whatever DataUtil.ToInt returns for blank
            // text is stored as is.
            int delayMs1 = DataUtil.ToInt(delayMs.Text);


            DControlSerialPort m = new DControlSerialPort();
            m.name = name1;
            m.baudRate = baudRate1;
            m.dataBit = dataBit1;
            m.parity = parity1;
            m.stopBits = stopBits1;
            m.isHex = isHex1;
            m.messageCode = messageCode1;

            m.dControlId = currDControl.id;
            m.relatedParam = relatedParam;
            m.delayMs = delayMs1;

            dControlSerialPortBll.insert(m);
            // Setting DialogResult true tells the caller the row was added so it reloads the
            // serial list.
            this.DialogResult = true;
            this.Close();
        }
    }
}
