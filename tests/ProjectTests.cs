using System;
using System.IO;
using System.Linq;
using Bll;
using Common;
using Model;
using Xunit;

/// <summary>
/// The project list in the application database and TablesBll on the template. The program finds
/// both databases at BaseDirectory + "Resources\\…" (one file name on Linux), so each test puts
/// fresh copies there.
/// </summary>
public class ProjectTests : DbFixture
{
    readonly MyprojectBll bll;

    public ProjectTests()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // Overwriting resets both databases to the shipped copies before every test.
        File.Copy(dir + "myproject.db", dir + "Resources\\myproject.db", true);
        File.Copy(dir + "showbox.db", dir + "Resources\\showbox.db", true);
        bll = new MyprojectBll();
    }

    [Fact]
    public void NewProjectGetsTheTemplateAndBecomesTheOnlyCurrent()
    {
        Myproject p = bll.insertProject(new Myproject { name = "quiz" });
        string db = FileUtil.getFullProjectPath("quiz") + "\\db\\showbox.db";
        try
        {
            Assert.True(File.Exists(db));
            // The new project takes the current flag from the default project, id 1.
            Assert.Equal(new[] { (1, false), (p.id, true) }, bll.findAll().Select(m => (m.id, m.isCurrent)));
            Assert.Equal("quiz", bll.getByName("quiz").name);
        }
        finally
        {
            // The project folder outlives the test run unless its database is removed here.
            File.Delete(db);
            Directory.Delete(FileUtil.getFullProjectPath("quiz") + "\\db\\");
        }
    }

    [Fact]
    public void CurrentFlagMovesAndFallsBack()
    {
        Myproject a = bll.insert(new Myproject { name = "a" });
        a.isCurrent = false;
        bll.update(a);
        Assert.Equal(1, bll.getCurrent().id); // none flagged: the first one
        Myproject b = bll.insert(new Myproject { name = "b" });
        a.isCurrent = true;
        bll.update(a);
        Assert.Equal(new[] { a.id }, bll.findAll().Where(m => m.isCurrent).Select(m => m.id));
        // Project 1 can't be deleted: 0 rows.
        Assert.Equal(0, bll.delete(1));
        Assert.Equal(1, bll.delete(b.id));
        // Deleting a project that isn't current leaves the current one as it is.
        Assert.Equal(a.id, bll.getCurrent().id);
        Assert.Equal(1, bll.delete(a.id));
        // Once the current project is deleted, project 1 becomes current again.
        Assert.True(bll.get(1).isCurrent);
    }

    [Fact]
    public void DtoListShowsCurrentAndFolder()
    {
        var dto = bll.findAllDto().Single();
        Assert.Equal(("default", FileUtil.getFullProjectPath("default")), (dto.name, dto.projectPath));
        Assert.False(string.IsNullOrEmpty(dto.isCurrentStr));
    }

    [Fact]
    public void TablesOfTheTemplate()
    {
        var tables = new TablesBll();
        string conn = Dal.SQLiteHelper.connectionString;
        Assert.Contains("dControlEvent", tables.findAll(conn).Select(t => t.tbl_name));
        Fields id = tables.getFields("dPage", conn).First();
        Assert.Equal(("id", true), (id.name, id.pk));
        // The template holds one dPage row.
        Assert.Equal(1, tables.executeScalar("select count(*) from dPage", conn));
        // One call runs several statements separated by semicolons.
        tables.executeSql("create table extra(a integer);insert into extra values(7);", conn);
        Assert.Equal(7, tables.executeScalar("select a from extra", conn));
    }
}
