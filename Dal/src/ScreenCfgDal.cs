/*
 * Reads and updates screenCfg rows in the current project's database via SQLiteHelper, converting
 * them to ScreenCfg objects with DataToEntity. Screens are listed in id order, fetched by id, or
 * rewritten by id.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for screenCfg, one row per screen of a multi-screen project.
    /// </summary>
    public class ScreenCfgDal
    {
        /// <summary>
        /// Every screen in id order.
        /// </summary>
        public List<ScreenCfg> findAll()
        {
            string sql = "select * from screenCfg order by id asc";
            // The empty parameter array runs the query with no bindings; an empty table yields an
            // empty list.
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<ScreenCfg>.FillModel(tb);
        }

        /// <summary>
        /// Returns the row with that id, or null when none exists.
        /// </summary>
        public ScreenCfg @get(int id)
        {
            string sql = "select * from screenCfg where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // Only the first row is used; an unknown id returns null.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<ScreenCfg>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public int update(ScreenCfg entity)
        {
            // All eight settings columns are overwritten, so entity should hold every current
            // value, not just the changed one. The return counts the rows changed, 0 for an
            // unknown id.
            string sql = "update screenCfg set diyName=@diyName,ip=@ip,port=@port,indexPageId=@indexPageId,screenSaverPageId=@screenSaverPageId,noOperationBackToIndexPageTime=@noOperationBackToIndexPageTime,noOperationLoadScreenSaverPageTime=@noOperationLoadScreenSaverPageTime,releaseScreenSaverPageSendMessageCode=@releaseScreenSaverPageSendMessageCode where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@diyName", entity.diyName), new SQLiteParameter("@ip", entity.ip), new SQLiteParameter("@port", entity.port), new SQLiteParameter("@indexPageId", entity.indexPageId), new SQLiteParameter("@screenSaverPageId", entity.screenSaverPageId), new SQLiteParameter("@noOperationBackToIndexPageTime", entity.noOperationBackToIndexPageTime), new SQLiteParameter("@noOperationLoadScreenSaverPageTime", entity.noOperationLoadScreenSaverPageTime), new SQLiteParameter("@releaseScreenSaverPageSendMessageCode", entity.releaseScreenSaverPageSendMessageCode), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
