using System.Runtime.Serialization;

namespace Model.dto
{
    /// <summary>
    /// Message sent to a screen or device. Only members marked DataMember are serialized, so a new
    /// member needs the attribute to travel. isHex tells whether messageCode is written as
    /// hexadecimal text rather than plain text.
    /// </summary>
    [DataContract]
    public class MessageDto
    {
        /// <summary>
        /// 目标ip
        /// </summary>
        [DataMember]
        public string toIp { get; set; }

        /// <summary>
        /// 目标端口
        /// </summary>
        [DataMember]
        public int toPort { get; set; }

        /// <summary>
        /// 控件
        /// </summary>
        [DataMember]
        public DControl dControl { get; set; }

        /// <summary>
        /// 消息代码
        /// </summary>
        [DataMember]
        public string messageCode { get; set; }

        /// <summary>
        /// 目标屏幕配置Id
        /// </summary>
        [DataMember]
        public int toScreenCfgId { get; set; }

        /// <summary>
        /// 是否16进制
        /// </summary>
        [DataMember]
        public bool isHex { get; set; }
    }
}
