/*
 * Reads and overwrites the cfg settings row in the SQLite database through SQLiteHelper, with
 * every value passed as a named parameter. get maps the first row of the result to a Cfg through
 * DataToEntity, and update writes the listed columns back, keyed on the entity's id.
 */
namespace Dal
{
    using Model;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for cfg, the project's settings (row 1).
    /// </summary>
    public class CfgDal
    {
        /// <summary>
        /// Returns the row with that id, or null when none exists.
        /// </summary>
        public Cfg @get(int id)
        {
            // The id is bound as @id rather than pasted into the SQL text.
            string sql = "select * from cfg where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // Covers both a null table and an empty one, so a missing id gives null. Only the
            // first matching row is mapped; any further rows are ignored.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<Cfg>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Overwrites the stored settings; buttonAudiouUrl is worked out when a project opens and
        /// is not stored.
        /// </summary>
        public int update(Cfg entity)
        {
            // Only the columns named here are written. A new Cfg field that must be stored needs a
            // column here and a parameter with the same @name in the array below.
            string sql = "update cfg set screenWidth=@screenWidth,screenHeight=@screenHeight,password=@password,isEnabledDesignerPassword=@isEnabledDesignerPassword,designerPassword=@designerPassword,isButtonAudioEnabled=@isButtonAudioEnabled,buttonAudioStorageFileId=@buttonAudioStorageFileId,isFlyScreenAudioEnabled=@isFlyScreenAudioEnabled,flyScreenAudioStorageFileId=@flyScreenAudioStorageFileId,cameraName=@cameraName,cameraWH=@cameraWH where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@screenWidth", entity.screenWidth), new SQLiteParameter("@screenHeight", entity.screenHeight), new SQLiteParameter("@password", entity.password), new SQLiteParameter("@isEnabledDesignerPassword", entity.isEnabledDesignerPassword), new SQLiteParameter("@designerPassword", entity.designerPassword), new SQLiteParameter("@isButtonAudioEnabled", entity.isButtonAudioEnabled), new SQLiteParameter("@buttonAudioStorageFileId", entity.buttonAudioStorageFileId), new SQLiteParameter("@isFlyScreenAudioEnabled", entity.isFlyScreenAudioEnabled), new SQLiteParameter("@flyScreenAudioStorageFileId", entity.flyScreenAudioStorageFileId), new SQLiteParameter("@cameraName", entity.cameraName), new SQLiteParameter("@cameraWH", entity.cameraWH), new SQLiteParameter("@id", entity.id) };
            // Returns the number of rows changed.
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
