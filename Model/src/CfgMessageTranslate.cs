/*
 * Pairs a received message code with the code sent in its place.
 */
namespace Model
{
    public class CfgMessageTranslate
    {
        public int id { get; set; }//主键ID
        public string messageCode { get; set; }//接收到的消息内容
        public string toMessageCode { get; set; }//转变后的发送消息内容
    }
}
