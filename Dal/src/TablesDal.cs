namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Reads the structure of any SQLite database and runs SQL on it; each call names the
    /// database by its own connection string.
    /// </summary>
    public class TablesDal
    {
        /// <summary>
        /// The tables of the database, as sqlite_master lists them.
        /// </summary>
        public List<Tables> findAll(string connStr)
        {
            string sql = "select * from sqlite_master where type=@type order by name asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@type", "table") };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters, connStr);
            return DataToEntity<Tables>.FillModel(tb);
        }

        /// <summary>
        /// The columns of one table, as pragma table_info gives them.
        /// </summary>
        public List<Fields> getFields(string tbl_name, string connStr)
        {
            string sql = "select * from pragma_table_info(@tbl_name)";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@tbl_name", tbl_name) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters, connStr);
            return DataToEntity<Fields>.FillModel(tb);
        }

        public object executeScalar(string sql, string connStr)
        {
            return SQLiteHelper.ExecuteScalar(sql, new SQLiteParameter[0], connStr);
        }

        public int executeSql(string sql, string connStr)
        {
            return SQLiteHelper.ExecuteNonQuery(sql, new SQLiteParameter[0], connStr);
        }
    }
}
