/*
 * Runs parameterized SQL against SQLite, opening a fresh connection for every call and closing it
 * when the call returns. The two-argument overloads use the shared static connectionString, so
 * each call goes to whichever database that string names at that moment. The three-argument
 * overloads take the connection string from the caller instead.
 */
namespace Dal
{
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Runs SQL on the current project's database; connectionString is set when a project is opened.
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// Empty until set; it is read at each call, not captured.
        /// </summary>
        public static string connectionString = "";

        public static DataTable ExecuteQuery(string sql, SQLiteParameter[] ps)
        {
            return ExecuteQuery(sql, ps, connectionString);
        }

        public static int ExecuteNonQuery(string sql, SQLiteParameter[] ps)
        {
            return ExecuteNonQuery(sql, ps, connectionString);
        }

        public static object ExecuteScalar(string sql, SQLiteParameter[] ps)
        {
            return ExecuteScalar(sql, ps, connectionString);
        }

        public static DataTable ExecuteQuery(string sql, SQLiteParameter[] ps, string connStr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            using (SQLiteCommand cmd = createCommand(conn, sql, ps))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // The table is filled before the connection is disposed and stays usable
                // afterwards.
                adapter.Fill(dt);
                return dt;
            }
        }

        public static int ExecuteNonQuery(string sql, SQLiteParameter[] ps, string connStr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            using (SQLiteCommand cmd = createCommand(conn, sql, ps))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, SQLiteParameter[] ps, string connStr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            using (SQLiteCommand cmd = createCommand(conn, sql, ps))
            {
                return cmd.ExecuteScalar();
            }
        }

        private static SQLiteCommand createCommand(SQLiteConnection conn, string sql, SQLiteParameter[] ps)
        {
            // The connection is opened here, before the command exists; nothing in this class
            // catches errors, so open or execute failures reach the caller.
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            // A null array means no parameters.
            if (ps != null)
            {
                cmd.Parameters.AddRange(ps);
            }
            return cmd;
        }
    }
}
