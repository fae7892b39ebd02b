/*
 * UDP endpoint, ip and port, bound to a component, with a hex flag, the message code to react to,
 * a related parameter and a delay in milliseconds.
 */
namespace Model
{
    public class DControlUDP
    {
        public int id { get; set; }//主键ID
        public string ip { get; set; }//连接到IP:PORT
        public int port { get; set; }//连接到IP:PORT
        public bool isHex { get; set; }//连接后:发送16进制测试数据

        public int dControlId { get; set; }//该组件ID
        public string messageCode { get; set; }//接收到的消息{0}时
        public int relatedParam { get; set; }//参数关联

        public int delayMs { get; set; }//延迟毫秒数
    }
}
