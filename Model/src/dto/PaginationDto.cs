/*
 * Carries paging state: a parent id, page size, current page and page count.
 */
namespace Model.dto
{
    public class PaginationDto
    {
        public int parentId { get; set; }
        public int pageSize { get; set; }
        public int currPage { get; set; }
        public int pageCount { get; set; }
    }
}
