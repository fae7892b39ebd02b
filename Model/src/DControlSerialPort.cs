namespace Model
{
    /// <summary>
    /// Port settings are repeated here per component rather than pointing at a CfgSerialPort row.
    /// </summary>
    public class DControlSerialPort
    {
        public int id { get; set; }//主键ID
        public string name { get; set; }//名称
        public int baudRate { get; set; }//波特率
        public int dataBit { get; set; }//数据位
        /// <summary>
        /// Parity and stop bits are stored as plain ints, 0 when unset.
        /// </summary>
        public int parity { get; set; }//奇偶校验
        public int stopBits { get; set; }//停止位
        public bool isHex { get; set; }//接收16进制数据

        public int dControlId { get; set; }//该组件ID
        public string messageCode { get; set; }//接收到的消息{0}时
        public int relatedParam { get; set; }//参数关联

        public int delayMs { get; set; }//延迟毫秒数
    }
}
