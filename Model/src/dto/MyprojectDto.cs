namespace Model.dto
{
    /// <summary>
    /// Project row plus display-only fields; isCurrentStr is text shown to the user, not a flag.
    /// </summary>
    public class MyprojectDto : Myproject
    {
        /// <summary>
        /// 当前项目
        /// </summary>
        public string isCurrentStr { get; set; }

        /// <summary>
        /// 项目路径
        /// </summary>
        public string projectPath { get; set; }
    }
}
