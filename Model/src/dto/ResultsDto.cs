namespace Model.dto
{
    /// <summary>
    /// Results joined with the visitor's profile fields for display. The time fields are
    /// preformatted strings, so sorting them compares text rather than time values.
    /// </summary>
    public class ResultsDto : Results
    {
        /// <summary>
        /// 头像
        /// </summary>
        public string headimg { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string realname { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string sex { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public int age { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string createTime { get; set; }

        /// <summary>
        /// 会话开始时间
        /// </summary>
        public string startTimeStr { get; set; }
    }
}
