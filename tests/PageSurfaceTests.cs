using System.Linq;
using Dal;
using TQuestionDesigner.util;
using Xunit;

/// <summary>
/// The page tree of the page surface and the page lists of the link windows.
/// </summary>
public class PageSurfaceTests : DbFixture
{
    [Fact]
    public void ChildrenAreListedPastOneListPage()
    {
        for (int i = 1; i <= 16; i++)
            SQLiteHelper.ExecuteNonQuery("insert into dPage(name,parentId) values('p" + i + "',1)", null);
        Assert.Equal(Enumerable.Range(1, 16).Select(i => "p" + i), PageUtil.getChildren(1).Select(p => p.name));
        Assert.Equal(1, PageUtil.getChildren(0).Single().id);
    }
}
