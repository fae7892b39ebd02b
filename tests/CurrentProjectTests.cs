using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Bll;
using TQuestionDesigner.util;
using Xunit;

/// <summary>
/// The start's data path: a project folder with its own db\showbox.db, synced with the template
/// at BaseDirectory + "Resources\showbox.db".
/// </summary>
public class CurrentProjectTests : IDisposable
{
    private readonly string projectPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
    private readonly TablesBll tablesBll = new TablesBll();
    private readonly string template = AppDomain.CurrentDomain.BaseDirectory + "Resources\\showbox.db";

    public CurrentProjectTests()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(template));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "showbox.db"), template, true);
        Directory.CreateDirectory(Path.GetDirectoryName(projectPath + "db\\showbox.db"));
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        Directory.Delete(projectPath, true);
    }

    [Fact]
    public void DbIsExistLooksForDbShowboxDb()
    {
        Assert.False(CurrentProjectUtil.dbIsExist(projectPath));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "showbox.db"), projectPath + "db\\showbox.db");
        Assert.True(CurrentProjectUtil.dbIsExist(projectPath));
    }

    [Fact]
    public void TableSyncAddsMissingTableAndColumnAndKeepsRows()
    {
        string db = projectPath + "db\\showbox.db";
        string connStr = "data source=" + db;
        File.Copy(Path.Combine(AppContext.BaseDirectory, "showbox.db"), db);
        tablesBll.executeSql("drop table exam; alter table cfg drop column cameraWH; update cfg set password='135790' where id=1;", connStr);
        // columns SQLite can add only without their NOT NULL or PRIMARY KEY
        tablesBll.executeSql("create table extra(id integer); create table extra2(id integer);", connStr);
        tablesBll.executeSql("create table extra(id integer, title text not null); create table extra2(id integer, code text primary key);",
            "data source=" + template);

        CurrentProjectUtil.tableSync(projectPath, tablesBll);

        Assert.Contains(tablesBll.findAll(connStr), t => t.tbl_name == "exam");
        Assert.Contains(tablesBll.getFields("cfg", connStr), f => f.name == "cameraWH");
        Assert.Contains(tablesBll.getFields("extra", connStr), f => f.name == "title");
        Assert.Contains(tablesBll.getFields("extra2", connStr), f => f.name == "code");
        Assert.Equal(1, tablesBll.executeScalar("select count(*) from cfg where id=1 and password='135790'", connStr));
    }
}
