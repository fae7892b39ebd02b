using System;
using System.Collections.Generic;
using System.Linq;
using Bll;
using Model;
using Xunit;

public class ControlDataTests : DbFixture
{
    [Fact]
    public void ComboBoxItemsKeepOneSelected()
    {
        var bll = new DControlComboBoxBll();
        Assert.Null(bll.getSelectedItem(5));
        DControlComboBox a = bll.insert(new DControlComboBox(5, "a", "1", true, 0));
        bll.insert(new DControlComboBox(5, "b", "2", true, 0));
        bll.insert(new DControlComboBox(6, "c", "3", true, 0));
        List<DControlComboBox> items = bll.getByDControlId(5);
        Assert.Equal(new[] { (1, "a", false), (2, "b", true) }, items.Select(i => (i.idx, i.name, i.isSelected)));
        Assert.Equal("2", bll.getSelectedItem(5).val);
        DControlComboBox first = items[0];
        first.isSelected = true;
        first.val = "9";
        bll.update(first);
        Assert.Equal(("a", "9"), (bll.getSelectedItem(5).name, bll.get(first.id).val));
        Assert.Equal("c", bll.getSelectedItem(6).name);
        Assert.Equal(1, bll.delete(first.id));
        Assert.Null(bll.get(first.id));
    }

    [Fact] public void SerialPortMessages() => messages(new DControlSerialPortBll(), () => new DControlSerialPort());
    [Fact] public void TcpMessages() => messages(new DControlTCPBll(), () => new DControlTCP());
    [Fact] public void UdpMessages() => messages(new DControlUDPBll(), () => new DControlUDP());

    // messages are listed by control and by control and relatedParam, updated and deleted
    void messages(dynamic bll, Func<dynamic> make)
    {
        foreach (var (control, param, code) in new[] { (5, 1, "m1"), (5, 2, "m2"), (6, 2, "m3") })
        {
            dynamic m = make();
            m.dControlId = control; m.relatedParam = param; m.messageCode = code; m.isHex = true;
            bll.insert(m);
        }
        IEnumerable<dynamic> ofControl = bll.getByDControlId(5);
        Assert.Equal(new[] { "m1", "m2" }, ofControl.Select(m => (string)m.messageCode));
        IEnumerable<dynamic> ofParam = bll.getByDControlIdRelatedParam(5, 2);
        dynamic second = ofParam.Single();
        Assert.Equal(("m2", true), ((string)second.messageCode, (bool)second.isHex));
        second.messageCode = "m9";
        second.delayMs = 200;
        bll.update(second);
        dynamic read = bll.get(second.id);
        Assert.Equal(("m9", 200), ((string)read.messageCode, (int)read.delayMs));
        Assert.Equal(1, bll.delete(second.id));
        Assert.Null(bll.get(second.id));
    }

    [Fact]
    public void CListTemplateGetUpdateAndCopy()
    {
        var bll = new CListTemplateBll();
        Assert.Null(bll.get(5));
        bll.copyFromDControlId(5, 6);
        Assert.Null(bll.get(6));
        bll.insert(new CListTemplate { dControlId = 5, templateWidth = 300, isShowTitle = true, titleContent = "t" });
        CListTemplate t = bll.get(5);
        t.titleFontColor = "#FF0000";
        bll.update(t);
        bll.copyFromDControlId(5, 6);
        CListTemplate copy = bll.get(6);
        Assert.Equal((300, true, "t", "#FF0000"), (copy.templateWidth, copy.isShowTitle, copy.titleContent, copy.titleFontColor));
    }

    [Fact]
    public void RankingTemplateGetUpdateAndCopy()
    {
        var bll = new ResultsRankingTemplateBll();
        Assert.Null(bll.get(5));
        bll.copyFromDControlId(5, 6);
        Assert.Null(bll.get(6));
        bll.insert(new ResultsRankingTemplate { dControlId = 5, templateWidth = 300, isShowScore = true, scoreContent = "{score}" });
        ResultsRankingTemplate t = bll.get(5);
        t.scoreFontColor = "#FF0000";
        bll.update(t);
        bll.copyFromDControlId(5, 6);
        ResultsRankingTemplate copy = bll.get(6);
        Assert.Equal((6, 300, true, "{score}", "#FF0000"), (copy.dControlId, copy.templateWidth, copy.isShowScore, copy.scoreContent, copy.scoreFontColor));
    }
}
