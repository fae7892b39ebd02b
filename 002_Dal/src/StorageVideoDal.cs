namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageVideo, the project's stored videos; url is relative to the project folder.
    /// </summary>
    public class StorageVideoDal
    {
        /// <summary>
        /// Returns the video with that id, or null when none exists.
        /// </summary>
        public StorageVideo @get(int id)
        {
            string sql = "select * from storageVideo where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageVideo>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageVideo> findAll()
        {
            string sql = "select * from storageVideo order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<StorageVideo>.FillModel(tb);
        }
    }
}
