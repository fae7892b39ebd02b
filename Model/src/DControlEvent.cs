/*
 * Binds a component to its event behavior: the page opened on click and whether it opens as a
 * dialog, which frame shows it, the incoming message code that triggers it, the codes sent out
 * after triggering or when the dialog closes, a related parameter and a score threshold.
 */
namespace Model
{
    public class DControlEvent
    {
        public int id { get; set; }
        public int dControlId { get; set; }//本事件所关联的组件ID
        public int screenCfgId { get; set; }//关联到哪个大屏
        public int linkToPageId { get; set; }//点击组件时打开的页面窗口，若窗体未启动，则启动窗口，并展示对应页；否则只打开对应页
        public bool isDialogLink { get; set; }//是否打开的是弹窗
        public int showInWhichCFrame { get; set; }//在几号iframe中显示，从1开始
        public string messageCode { get; set; }//当接收到的信息为messageCode时触发绑定的组件事件
        public string messageCodeOut { get; set; }//当触发组件后，向外发送的消息码
        public string releaseDialogSendMessageCode { get; set; }//当专属窗口被关闭后，向外发送这个messageCode值
        public int relatedParam { get; set; }//为了不使同类组件事件被同时触发，将其他组件的关联参数引入，默认为-1时忽略
        public int endScore { get; set; }//大于或等于此分数时生效
    }
}
