namespace Bll
{
    using System;
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The pages of a project; the page pickers list a page's children one page of the list at a time.
    /// </summary>
    public class DPageBll
    {
        readonly DPageDal dPageDal = new DPageDal();

        public DPage get(int id)
        {
            return dPageDal.get(id);
        }

        public DPage insert(DPage dPage)
        {
            return dPageDal.insert(dPage);
        }

        public DPage update(DPage dPage)
        {
            dPageDal.update(dPage);
            return dPage;
        }

        /// <summary>
        /// One page (1-based) of the children of parentId. The children always come in the order
        /// they were made; like UserBll.getNextPage, orderByType changes nothing.
        /// </summary>
        public List<DPage> getNextPage(int currPage, int pageSize, int parentId, int orderByType)
        {
            return dPageDal.getNextPage(currPage, pageSize, parentId);
        }

        /// <summary>
        /// Rounds a partial page up: 16 children with pageSize 15 give 2 pages, none give 0.
        /// </summary>
        public int getPageCount(int pageSize, int parentId)
        {
            int count = dPageDal.getCountByParentId(parentId);
            return Convert.ToInt32(Math.Ceiling(count * 1d / pageSize));
        }
    }
}
