namespace Model.dto
{
    /// <summary>
    /// 屏幕配置
    /// </summary>
    public class ScreenCfgDto : ScreenCfg
    {
        /// <summary>
        /// 屏幕模板地址
        /// </summary>
        public string pagename { set; get; }

        /// <summary>
        /// 屏保模板地址
        /// </summary>
        public string screenSaverPagename { set; get; }
    }
}
