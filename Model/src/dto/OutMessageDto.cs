/*
 * Pairs a UDP or TCP client with its control settings for sending a message out.
 */
using System.Net.Sockets;

namespace Model.dto
{
    /// <summary>
    /// 外部发送消息对象
    /// </summary>
    public class OutMessageDto
    {
        public UdpClient udpClient { get; set; }
        public DControlUDP dControlUDP { get; set; }

        public TcpClient tcpClient { get; set; }
        public DControlTCP dControlTCP { get; set; }
    }
}
