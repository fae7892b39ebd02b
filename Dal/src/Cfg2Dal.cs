namespace Dal
{
    using Model;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for the cfg2 settings row; reading one row and updating it.
    /// </summary>
    public class Cfg2Dal
    {
        /// <summary>
        /// Returns the row with that id, or null when none exists.
        /// </summary>
        public Cfg2 @get(int id)
        {
            string sql = "select * from cfg2 where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<Cfg2>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Overwrites every column but id; returns 0 when no row has that id.
        /// </summary>
        public int update(Cfg2 entity)
        {
            string sql = "update cfg2 set sd=@sd,cd=@cd,ld=@ld,rg1=@rg1,rg3=@rg3,validateCode=@validateCode where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@sd", entity.sd), new SQLiteParameter("@cd", entity.cd), new SQLiteParameter("@ld", entity.ld), new SQLiteParameter("@rg1", entity.rg1), new SQLiteParameter("@rg3", entity.rg3), new SQLiteParameter("@validateCode", entity.validateCode), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
