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
        Assert.True(m.isClickClose);
        Assert.Equal(3, m.dialogPosition);
    }
}
