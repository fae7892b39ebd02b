using Bll;
using Model;
using System.Collections.Generic;

namespace TQuestionDesigner.util
{
    public class PageUtil
    {
        /// <summary>
        /// All children of parentId, read a list page at a time as the page pickers read them.
        /// </summary>
        public static List<DPage> getChildren(int parentId)
        {
            DPageBll dPageBll = new DPageBll();
            List<DPage> list = new List<DPage>();
            int pageCount = dPageBll.getPageCount(15, parentId);
            for (int i = 1; i <= pageCount; i++)
            {
                list.AddRange(dPageBll.getNextPage(i, 15, parentId, 2));
            }
            return list;
        }
    }
}
