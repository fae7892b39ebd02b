using System.Linq;
using Bll;
using Dal;
using Model;
using Model.dto;
using Xunit;

/// <summary>
/// Elements with what belongs to them, their events and carousel images, pages and screens.
/// </summary>
public class ElementTests : DbFixture
{
    readonly DControlBll bll = new DControlBll();
    readonly DControlEventBll events = new DControlEventBll();
    readonly TurnPictureImagesBll images = new TurnPictureImagesBll();

    /// <summary>
    /// Inserts through the Dal, skipping whatever the Bll insert adds (a ResultsRanking template,
    /// for one). The name is type plus idx, e.g. "Marque0".
    /// </summary>
    static DControl element(int pageId, string type, int idx = 0) =>
        new DControlDal().insert(new DControl { pageId = pageId, name = type + idx, type = type, idx = idx, width = 100 });

    // counts of events, serial/TCP/UDP messages, combo items, CList and ranking templates, images
    static int[] children(int id) => new[] {
        new DControlEventBll().getByDControlId(id).Count, new DControlSerialPortBll().getByDControlId(id).Count,
        new DControlTCPBll().getByDControlId(id).Count, new DControlUDPBll().getByDControlId(id).Count,
        new DControlComboBoxBll().getByDControlId(id).Count, new CListTemplateBll().get(id) == null ? 0 : 1,
        new ResultsRankingTemplateBll().get(id) == null ? 0 : 1, new TurnPictureImagesBll().getByDControlId(id).Count };

    // an element with one of each child; its image has an event of its own
    (DControl, TurnPictureImages) elementWithChildren()
    {
        DControl e = element(1, "Marque");
        events.insert(new DControlEvent { dControlId = e.id, linkToPageId = 1 });
        new DControlSerialPortBll().insert(new DControlSerialPort { dControlId = e.id });
        new DControlTCPBll().insert(new DControlTCP { dControlId = e.id });
        new DControlUDPBll().insert(new DControlUDP { dControlId = e.id });
        new DControlComboBoxBll().insert(new DControlComboBox(e.id, "a", "1", true, 0));
        new CListTemplateBll().insert(new CListTemplate { dControlId = e.id });
        new ResultsRankingTemplateBll().insert(new ResultsRankingTemplate { dControlId = e.id });
        TurnPictureImages image = images.insert(new TurnPictureImages { dControlId = e.id, storageImageId = 3 });
        // This event points at the image by relatedParam, so a copy has to repoint it at the
        // copied image's new id.
        events.insert(new DControlEvent { dControlId = e.id, relatedParam = image.id, linkToPageId = 2 });
        return (e, image);
    }

    [Fact]
    public void DeletingAnElementTakesItsChildren()
    {
        var (e, _) = elementWithChildren();
        DControl other = element(1, "Button");
        events.insert(new DControlEvent { dControlId = other.id });
        Assert.Equal(1, bll.delete(e.id));
        Assert.Null(bll.get(e.id));
        // Eight zeros: not one child of any kind is left under the deleted id.
        Assert.Equal(new int[8], children(e.id));
        // Only the deleted element's children go; an event of another element stays.
        Assert.Single(events.getByDControlId(other.id));
    }

    [Fact]
    public void CopyingAnElementCopiesItsChildrenUnderTheNewId()
    {
        var (e, image) = elementWithChildren();
        DControl copy = bll.copyFrom(e.id);
        Assert.NotEqual(e.id, copy.id);
        Assert.Equal(("Marque0", 1, 100), (bll.get(copy.id).name, bll.get(copy.id).pageId, bll.get(copy.id).width));
        // Two events: the element's own and the one tied to its image.
        Assert.Equal(new[] { 2, 1, 1, 1, 1, 1, 1, 1 }, children(copy.id));
        int newImageId = images.getByDControlId(copy.id).Single().id;
        Assert.Equal(2, events.getByDControlIdRelatedParam(copy.id, newImageId).Single().linkToPageId);
        // No copied event still points at the original image.
        Assert.Empty(events.getByDControlIdRelatedParam(copy.id, image.id));
        // Copying leaves the original's children where they were.
        Assert.Equal(new[] { 2, 1, 1, 1, 1, 1, 1, 1 }, children(e.id));
    }

    [Fact]
    public void ElementsOfAPageAndFrames()
    {
        DControl frame = element(2, "CFrame", 2);
        element(2, "Button", 1);
        element(3, "CFrame");
        // Only page 2's elements, in idx order: Button1 (idx 1) before CFrame2 (idx 2).
        Assert.Equal(new[] { "Button1", "CFrame2" }, bll.getByPageId(2).Select(d => d.name));
        // The list is exactly these two, so the template holds no frames of its own.
        Assert.Equal(new[] { 2, 3 }, bll.getAllCFrame().Select(d => d.pageId));
        frame.left = 40;
        frame.isLocked = true;
        bll.update(frame);
        Assert.Equal((40, true), (bll.get(frame.id).left, bll.get(frame.id).isLocked));
    }

    [Fact]
    public void EventsByRelatedParamAndByScreen()
    {
        events.insert(new DControlEvent { dControlId = 5, screenCfgId = 1, messageCode = "any" });
        DControlEvent pass = events.insert(new DControlEvent { dControlId = 5, screenCfgId = 1, endScore = 60 });
        events.insert(new DControlEvent { dControlId = 5, screenCfgId = 2, relatedParam = 3 });
        Assert.Equal(2, events.getByDControlIdRelatedParam(5, 3).Single().screenCfgId);
        Assert.Equal(pass.id, events.getByScreenCfgIdRelatedParam(5, 1, 0, 60).id);
        // Without a score argument the match is the event with messageCode "any", not the one with
        // endScore 60.
        Assert.Equal("any", events.getByScreenCfgIdRelatedParam(5, 1, 0).messageCode);
        // An unknown screen gives null, not an exception.
        Assert.Null(events.getByScreenCfgIdRelatedParam(5, 9, 0));
        pass.messageCodeOut = "out";
        events.update(pass);
        Assert.Equal("out", events.getByScreenCfgIdRelatedParam(5, 1, 0, 60).messageCodeOut);
        // Both screen-1 events go, leaving only the screen-2 one with relatedParam 3.
        Assert.Equal(2, events.deleteByScreenCfgId(1));
        Assert.Equal(1, events.deleteByDControlIdRelatedParam(5, 3));
        Assert.Empty(events.getByDControlId(5));
    }

    [Fact]
    public void CarouselImagesInTheirOrder()
    {
        // Storage image 3 exists and gives a's url; 4 has no row, so b still lists, with a null
        // url.
        SQLiteHelper.ExecuteNonQuery("insert into storageImage(id,url) values(3,'/upload/a.png')", null);
        TurnPictureImages a = images.insert(new TurnPictureImages { dControlId = 7, storageImageId = 3, idx = 1 });
        TurnPictureImages b = images.insert(new TurnPictureImages { dControlId = 7, storageImageId = 4, idx = 2 });
        Assert.Equal(new[] { "/upload/a.png", null }, images.getByDControlId(7).Select(i => i.url));
        var reversed = images.getByDControlId(7).AsEnumerable().Reverse().ToList();
        reversed[0].storageImageTitle = "b";
        // The list order is saved: b now comes before a, and b's new title is kept.
        images.updateByDControlId(new DControl { id = 7 }, reversed);
        Assert.Equal(new[] { (b.id, "b"), (a.id, (string)null) }, images.getByDControlId(7).Select(i => (i.id, i.storageImageTitle)));
        Assert.Equal(1, images.delete(a.id));
        Assert.Equal(b.id, images.getByDControlId(7).Single().id);
    }

    [Fact]
    public void ChildPagesOnePageAtATime()
    {
        var pages = new DPageBll();
        for (int i = 1; i <= 16; i++)
            SQLiteHelper.ExecuteNonQuery("insert into dPage(name,parentId) values('p" + i + "',1)", null);
        // 16 child pages at 15 a page make 2 pages; a parent with no children has 0.
        Assert.Equal(2, pages.getPageCount(15, 1));
        Assert.Equal(0, pages.getPageCount(15, 99));
        // Page 1 is full at 15; page 2 holds only the sixteenth.
        Assert.Equal(15, pages.getNextPage(1, 15, 1, 2).Count);
        Assert.Equal("p16", pages.getNextPage(2, 15, 1, 2).Single().name);
        DPage home = pages.get(1);
        home.examId = 4;
        pages.update(home);
        Assert.Equal(4, pages.get(1).examId);
    }

    [Fact]
    public void InsertedRankingGetsItsTemplateAndAPageItsParent()
    {
        // Through the Bll an inserted ranking also gets its template.
        DControl ranking = bll.insert(new DControl { pageId = 1, name = "ResultsRanking", type = "ResultsRanking" });
        Assert.Equal("ResultsRanking", bll.get(ranking.id).type);
        Assert.NotNull(new ResultsRankingTemplateBll().get(ranking.id));
        DPage child = new DPageBll().insert(new DPage { name = "child", parentId = 1 });
        // The template's page 1 has no children, so the new page is the only one.
        Assert.Equal(child.id, new DPageBll().getNextPage(1, 15, 1, 2).Single().id);
    }

    [Fact]
    public void ScreensAreListedAndUpdated()
    {
        var screens = new ScreenCfgBll();
        // The template holds exactly one screen.
        ScreenCfg s = screens.findAll().Single();
        s.ip = "10.0.0.2";
        s.noOperationBackToIndexPageTime = 30;
        screens.update(s);
        Assert.Equal(("10.0.0.2", 30), (screens.get(s.id).ip, screens.get(s.id).noOperationBackToIndexPageTime));
    }
}
