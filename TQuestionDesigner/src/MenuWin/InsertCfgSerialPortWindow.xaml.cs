/*
 * Form for adding one serial port setting. On opening it fills default choices: 9600 baud, parity
 * 0, 8 data bits, 1 stop bit and hex mode on. On submit it requires a port name, replaces missing
 * or non-positive numbers with defaults, inserts a new record and closes with DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;


namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    ///InsertCfgSerialPortWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertCfgSerialPortWindow : Window
    {
        private readonly Bll.CfgSerialPortBll cfgSerialPortBll = new Bll.CfgSerialPortBll();


        public InsertCfgSerialPortWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;


            loadPageData();
        }

        private void loadPageData()
        {
            // The name list starts with an empty preselection, and the other combo boxes are
            // preselected with the given values.
            Common.util.FontUtil.loadComboBox2(name, "");
            baudRate.Text = "9600";
            Common.util.FontUtil.loadComboBox(parity, 0);
            Common.util.FontUtil.loadComboBox(dataBit, 8);
            Common.util.FontUtil.loadComboBox(stopBits, 1);
            isHex.IsChecked = true;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(name.Text))
            {
                MessageBox.Show("请填写串口名称；");
                return;
            }

            // A value of 0 or less, such as "-1", is replaced by 9600 instead of being rejected.
            var baudRateValue = Common.DataUtil.ToInt(baudRate.Text);
            if (baudRateValue <= 0)
            {
                baudRateValue = 9600;
            }

            var dataBitValue = Common.DataUtil.ToInt(dataBit.Text);
            if (dataBitValue <= 0)
            {
                dataBitValue = 8;
            }

            // Parity and stop bits are both read through the same combo-box helper.
            var parityValue = Common.util.FontUtil.getFontTextAlignmentOfComboBox(parity);
            var stopBitsValue = Common.util.FontUtil.getFontTextAlignmentOfComboBox(stopBits);

            // A value of 0 or less is stored as 0, so "-5" becomes 0.
            var receiveBitsPerTimesValue = Common.DataUtil.ToInt(receiveBitsPerTimes.Text);
            if (receiveBitsPerTimesValue <= 0)
            {
                receiveBitsPerTimesValue = 0;
            }

            var item = new Model.CfgSerialPort();
            item.name = name.Text;
            item.baudRate = baudRateValue;
            item.dataBit = dataBitValue;
            item.parity = parityValue;
            item.stopBits = stopBitsValue;
            item.isHex = isHex.IsChecked.Value;
            item.receiveBitsPerTimes = receiveBitsPerTimesValue;
            cfgSerialPortBll.insert(item);

            // A true DialogResult tells the window that opened this dialog that a record was
            // inserted.
            DialogResult = true;
            Close();
        }
    }
}
