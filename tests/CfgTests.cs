using System.Linq;
using Bll;
using Model;
using Xunit;

public class CfgTests : DbFixture
{
    [Fact]
    public void BigScreenRowOneIsReadAndUpdated()
    {
        var bll = new CfgBigScreenBll();
        CfgBigScreen m = bll.get(1);
        m.isClickClose = true;
        m.dialogPosition = 3;
        bll.update(m);
        m = bll.get(1);
        Assert.Equal((true, 3), (m.isClickClose, m.dialogPosition));
    }

    [Fact]
    public void CertTitlesByStartScore()
    {
        var bll = new CfgCertTitleBll();
        CfgCertTitle high = bll.insert(new CfgCertTitle { startScore = 90, endScore = 100, title = "gold" });
        bll.insert(new CfgCertTitle { startScore = 60, endScore = 89, title = "silver" });
        Assert.Equal(new[] { "silver", "gold" }, bll.findAll().Select(t => t.title));
        high.title = "top";
        bll.update(high);
        Assert.Equal("top", bll.get(high.id).title);
        Assert.Equal(1, bll.delete(high.id));
        Assert.Null(bll.get(high.id));
    }

    [Fact]
    public void MessageTranslations()
    {
        var bll = new CfgMessageTranslateBll();
        CfgMessageTranslate a = bll.insert(new CfgMessageTranslate { messageCode = "A1", toMessageCode = "B1" });
        bll.insert(new CfgMessageTranslate { messageCode = "A2", toMessageCode = "B2" });
        Assert.Equal(new[] { "A2", "A1" }, bll.findAll().Select(t => t.messageCode));
        a.toMessageCode = "C1";
        bll.update(a);
        Assert.Equal("C1", bll.getByMessageCode("A1").toMessageCode);
        Assert.Null(bll.getByMessageCode("none"));
        Assert.Equal(1, bll.delete(a.id));
        Assert.Null(bll.get(a.id));
    }

    [Fact]
    public void PrinterRowOneIsMadeOnFirstUse()
    {
        var bll = new CfgPrinterBll();
        Assert.Null(bll.get(1));
        CfgPrinter printer = bll.insert(new CfgPrinter { id = 1 });
        Assert.Equal(1, printer.id);
        printer.printerName = "office";
        printer.pageOrientation = 2;
        bll.update(printer);
        CfgPrinter read = bll.get(1);
        Assert.Equal(("office", 2), (read.printerName, read.pageOrientation));
    }
}
