using System.Net.Sockets;

namespace Model.dto
{
    /// <summary>
    /// 内部发送消息对象
    /// </summary>
    public class InnerMessageDto
    {
        /// <summary>
        /// 消息对象
        /// </summary>
        public MessageDto messageDto { get; set; }
        /// <summary>
        /// UDPClient
        /// </summary>
        public UdpClient udpClient { get; set; }
        /// <summary>
        /// TCPClient
        /// </summary>
        public TcpClient tcpClient { get; set; }
    }
}
