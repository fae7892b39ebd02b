/*
 * Settings for the dedicated dialog windows of a big screen: two integer codes for close-button
 * and dialog placement, plus three on/off switches.
 */
namespace Model
{
    public class CfgBigScreen
    {
        public int id { get; set; }//主键ID
        public int dialogCloseBtnPosition { get; set; }//专属窗体的关闭按钮位置
        public bool isHideDialogShadowLayer { get; set; }//是否隐藏专属窗体的阴影层
        public int dialogPosition { get; set; }//专属窗体的位置
        public bool isOneMoreDialog { get; set; }//是否允许打开多个专属窗体
        public bool isClickClose { get; set; }//是否允许点击窗口关闭窗体
    }
}
