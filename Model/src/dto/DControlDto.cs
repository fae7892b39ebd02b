namespace Model.dto
{
    /// <summary>
    /// 展示组件
    /// </summary>
    public class DControlDto : DControl
    {
        /// <summary>
        /// 资源地址
        /// </summary>
        public string url { set; get; }
        /// <summary>
        /// 鼠标按下时资源Url
        /// </summary>
        public string storageIdOfMouseDownUrl { get; set; }

        /// <summary>
        /// 页面下的搜索条件占位符
        /// </summary>
        public PageQueryString pageQueryString{ get; set; }

        /// <summary>
        /// 滑块资源url
        /// </summary>
        public string sliderThumbUrl { get; set; }

        /// <summary>
        /// 关联参数
        /// </summary>
        public int relatedParam { get; set; }

        /// <summary>
        /// 点击回答正确播放视频资源
        /// </summary>
        public string storageIdOfRightUrl { get; set; }
        /// <summary>
        /// 点击回答错误播放视频资源
        /// </summary>
        public string storageIdOfWrongUrl { get; set; }
        

        /// <summary>
        /// 结果Id
        /// </summary>
        public int resultsId { get; set; }
    }
}
