using System.Collections.Generic;

namespace Model.dto
{
    /// <summary>
    /// Search state kept for a page. isFromList shows it was opened from a list, and currPage
    /// records which page to return to.
    /// </summary>
    public class PageQueryString
    {
        /// <summary>
        ///是否从列表点过来的   
        /// </summary>
        public bool isFromList { get; set; }
        /// <summary>
        ///搜索条件列表
        /// </summary>
        public List<QueryString> list { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int currPage { get; set; }
    }
}
