/*
 * Keeps pairs of message codes in cfgMessageTranslate, each row linking a messageCode to a
 * toMessageCode. Callers can fetch a pair by id or by messageCode, list all pairs with the highest
 * id first, and insert, update or delete them. Every method binds parameters, calls SQLiteHelper
 * and turns rows into CfgMessageTranslate with DataToEntity.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    public class CfgMessageTranslateDal
    {
        /// <summary>
        /// Returns null when the id matches nothing; otherwise only the first row is mapped.
        /// </summary>
        public CfgMessageTranslate @get(int id)
        {
            string sql = "select * from cfgMessageTranslate where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgMessageTranslate>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public int update(CfgMessageTranslate entity)
        {
            // Both codes are bound as strings of size 100, and @id picks the row to change.
            string sql = "update cfgMessageTranslate set messageCode=@messageCode,toMessageCode=@toMessageCode  where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@messageCode", System.Data.DbType.String, 100), new SQLiteParameter("@toMessageCode", System.Data.DbType.String, 100), new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = entity.messageCode;
            parametersIn[1].Value = entity.toMessageCode;
            parametersIn[2].Value = entity.id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }
        /// <summary>
        /// When several rows share this messageCode, only the first row in the result is mapped;
        /// null comes back when none match or no table is returned.
        /// </summary>
        public CfgMessageTranslate getByMessageCode(string messageCode)
        {
            string sql = "select * from cfgMessageTranslate where messageCode=@messageCode";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@messageCode", System.Data.DbType.String, 100) };
            parametersIn[0].Value = messageCode;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgMessageTranslate>.FillModel(tb.Rows[0]);
            }
            return null;
        }
        public List<CfgMessageTranslate> findAll()
        {
            // Sorted by id descending, so the rows with the highest ids come first.
            string sql = "select * from cfgMessageTranslate order by id desc";
            SQLiteParameter[] parameters = new SQLiteParameter[0];
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<CfgMessageTranslate>.FillModel(tb);
        }

        /// <summary>
        /// Returns the value from SQLiteHelper.ExecuteNonQuery; an id with no row deletes nothing.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from cfgMessageTranslate where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }

        public CfgMessageTranslate insert(CfgMessageTranslate entity)
        {
            // The select after the insert runs in the same batch and returns the new rowid in a
            // column named last_insert_rowid().
            string sql = "insert into cfgMessageTranslate(messageCode,toMessageCode) values(@messageCode,@toMessageCode);select last_insert_rowid();";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@messageCode", System.Data.DbType.String, 100), new SQLiteParameter("@toMessageCode", System.Data.DbType.String, 100) };
            parametersIn[0].Value = entity.messageCode;
            parametersIn[1].Value = entity.toMessageCode;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            // The parsed rowid is stored on the passed entity, which is also the return value.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }
    }
}
