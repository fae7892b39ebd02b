/*
 * Serial port settings: port name, baud rate, data bits, integer parity and stop-bit codes, a hex
 * mode flag, a read width and an enabled switch.
 */
namespace Model
{
    public class CfgSerialPort
    {
        public int id { get; set; }
        public string name { get; set; }
        public int baudRate { get; set; }
        public int dataBit { get; set; }
        public int parity { get; set; }
        public int stopBits { get; set; }
        public bool isHex { get; set; }
        public int receiveBitsPerTimes { get; set; }//一次读取多少位数，将不够部分截断
        public bool isEnabled { get; set; }//是否使用本串口
    }
}
