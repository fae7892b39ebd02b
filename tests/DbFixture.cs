using System;
using System.IO;
using Xunit;

// Every test points the one static connection string at its own database, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the database tests: each test gets a fresh copy of the project template showbox.db.
/// </summary>
public class DbFixture : IDisposable
{
    protected readonly string dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

    public DbFixture()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "showbox.db"), dbPath);
        Dal.SQLiteHelper.connectionString = "data source=" + dbPath;
    }

    public void Dispose()
    {
        System.Data.SQLite.SQLiteConnection.ClearAllPools();
        File.Delete(dbPath);
    }
}
