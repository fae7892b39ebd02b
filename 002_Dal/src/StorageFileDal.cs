namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageFile, the project's stored files; url is relative to the project folder.
    /// </summary>
    public class StorageFileDal
    {
        /// <summary>
        /// Returns the file with that id, or null when none exists.
        /// </summary>
        public StorageFile @get(int id)
        {
            string sql = "select * from storageFile where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageFile>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageFile> findAll()
        {
            string sql = "select * from storageFile order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<StorageFile>.FillModel(tb);
        }
    }
}
