/*
 * Stores connection settings in dControlUDP, with the same columns as the TCP table: ip, port, a
 * hex flag, dControlId, messageCode, relatedParam and a delay in milliseconds. Rows are listed per
 * dControlId, optionally narrowed by relatedParam, read by id, inserted, updated, and removed
 * singly or by dControlId. Each method binds its parameters, hands one statement to SQLiteHelper
 * and maps the result into DControlUDP with DataToEntity.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    public class DControlUDPDal
    {
        /// <summary>
        /// Returns the rows for this dControlId in ascending id order.
        /// </summary>
        public List<DControlUDP> getByDControlId(int dControlId)
        {
            string sql = "select * from dControlUDP where dControlId=@dControlId order by id asc";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@dControlId", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = dControlId;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            return DataToEntity<DControlUDP>.FillModel(tb);
        }

        /// <summary>
        /// Both dControlId and relatedParam must match; the order is by id ascending.
        /// </summary>
        public List<DControlUDP> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            string sql = "select * from dControlUDP where dControlId=@dControlId and relatedParam=@relatedParam order by id asc";
            // Built from values, so each parameter takes its type from the int passed in rather
            // than from a declared DbType and size.
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId), new SQLiteParameter("@relatedParam", relatedParam) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DControlUDP>.FillModel(tb);
        }

        /// <summary>
        /// Gives null when no table or no row comes back; otherwise maps the first row only.
        /// </summary>
        public DControlUDP @get(int id)
        {
            string sql = "select * from dControlUDP where id=@id ";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count != 0))
            {
                return DataToEntity<DControlUDP>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public DControlUDP insert(DControlUDP entity)
        {
            string sql = "insert into dControlUDP(ip,port,isHex,dControlId,messageCode,relatedParam,delayMs) ";
            // The appended select returns the rowid of the new row in a column named
            // last_insert_rowid(), within the same batch.
            sql = sql + " values(@ip,@port,@isHex,@dControlId,@messageCode,@relatedParam,@delayMs);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@ip", entity.ip), new SQLiteParameter("@port", entity.port), new SQLiteParameter("@isHex", entity.isHex), new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@messageCode", entity.messageCode), new SQLiteParameter("@relatedParam", entity.relatedParam), new SQLiteParameter("@delayMs", entity.delayMs) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // The parsed id is stored on the passed entity, and that instance is returned.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }
        public int update(DControlUDP entity)
        {
            // Every column is overwritten, including dControlId, so changing that field reassigns
            // the row to another parent.
            string sql = "update dControlUDP set ip=@ip,port=@port,isHex=@isHex,dControlId=@dControlId,messageCode=@messageCode,relatedParam=@relatedParam,delayMs=@delayMs  where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@ip", entity.ip), new SQLiteParameter("@port", entity.port), new SQLiteParameter("@isHex", entity.isHex), new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@messageCode", entity.messageCode), new SQLiteParameter("@relatedParam", entity.relatedParam), new SQLiteParameter("@delayMs", entity.delayMs), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Removes all rows whose dControlId matches and returns the value from
        /// SQLiteHelper.ExecuteNonQuery.
        /// </summary>
        public int deleteByDControlId(int dControlId)
        {
            string sql = "delete from dControlUDP where dControlId=@dControlId";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@dControlId", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = dControlId;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }

        /// <summary>
        /// Removes just the one row with this id; other rows of its dControlId stay.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from dControlUDP where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }
    }
}
