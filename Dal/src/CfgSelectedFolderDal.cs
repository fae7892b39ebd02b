namespace Dal
{
    using Model;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for cfgSelectedFolder, the folder last chosen for each kind of media.
    /// </summary>
    public class CfgSelectedFolderDal
    {
        /// <summary>
        /// Returns the row with that id, or null when none exists.
        /// </summary>
        public CfgSelectedFolder @get(int id)
        {
            string sql = "select * from cfgSelectedFolder where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgSelectedFolder>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public int update(CfgSelectedFolder entity)
        {
            string sql = "update cfgSelectedFolder set imageFolderId=@imageFolderId,fileFolderId=@fileFolderId,videoFolderId=@videoFolderId,model3DFolderId=@model3DFolderId where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@imageFolderId", entity.imageFolderId), new SQLiteParameter("@fileFolderId", entity.fileFolderId), new SQLiteParameter("@videoFolderId", entity.videoFolderId), new SQLiteParameter("@model3DFolderId", entity.model3DFolderId), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
