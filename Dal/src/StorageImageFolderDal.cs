namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageImageFolder, the folder tree of the stored images (folder 1 is the root).
    /// </summary>
    public class StorageImageFolderDal
    {
        /// <summary>
        /// Returns the folder with that id, or null when none exists.
        /// </summary>
        public StorageImageFolder @get(int id)
        {
            string sql = "select * from storageImageFolder where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageImageFolder>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// The sub-folders of parentId in idx order.
        /// </summary>
        public List<StorageImageFolder> getByParentId(int parentId)
        {
            string sql = "select * from storageImageFolder where parentId=@parentId order by idx asc,id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@parentId", parentId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<StorageImageFolder>.FillModel(tb);
        }
    }
}
