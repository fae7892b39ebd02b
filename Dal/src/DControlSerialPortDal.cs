/*
 * Stores serial-port settings in dControlSerialPort. Each row is tied to a parent through
 * dControlId and carries a name, baud rate, data bits, parity, stop bits, a hex flag, a
 * messageCode, a relatedParam and a delay in milliseconds. Rows can be listed per dControlId,
 * optionally narrowed by relatedParam, fetched one at a time, inserted and updated. They can be
 * deleted singly or all at once for a dControlId. Every method runs one parameterized statement
 * through SQLiteHelper and maps results with DataToEntity.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    public class DControlSerialPortDal
    {
        /// <summary>
        /// Lists the rows for this dControlId in ascending id order, using the DataTable overload
        /// of FillModel.
        /// </summary>
        public List<DControlSerialPort> getByDControlId(int dControlId)
        {
            string sql = "select * from dControlSerialPort where dControlId=@dControlId order by id asc";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@dControlId", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = dControlId;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            return DataToEntity<DControlSerialPort>.FillModel(tb);
        }

        /// <summary>
        /// A row must match both dControlId and relatedParam; the results are sorted by id
        /// ascending, as in getByDControlId.
        /// </summary>
        public List<DControlSerialPort> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            string sql = "select * from dControlSerialPort where dControlId=@dControlId    and relatedParam=@relatedParam order by id asc";
            // These parameters are built from values, so each one takes its type from the int
            // passed in rather than from a declared DbType.
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId), new SQLiteParameter("@relatedParam", relatedParam) };
            parameters[0].Value = dControlId;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DControlSerialPort>.FillModel(tb);
        }

        public DControlSerialPort insert(DControlSerialPort entity)
        {
            string sql = "insert into dControlSerialPort(name,baudRate,dataBit,parity,stopBits,isHex,dControlId,messageCode,relatedParam,delayMs) ";
            // The trailing select runs in the same batch and returns the new rowid in a column
            // named last_insert_rowid().
            sql = sql + " values(@name,@baudRate,@dataBit,@parity,@stopBits,@isHex,@dControlId,@messageCode,@relatedParam,@delayMs);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@baudRate", entity.baudRate), new SQLiteParameter("@dataBit", entity.dataBit), new SQLiteParameter("@parity", entity.parity), new SQLiteParameter("@stopBits", entity.stopBits), new SQLiteParameter("@isHex", entity.isHex), new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@messageCode", entity.messageCode), new SQLiteParameter("@relatedParam", entity.relatedParam), new SQLiteParameter("@delayMs", entity.delayMs) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // The new id is written onto the passed entity, which is then returned.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Returns null when the query gives no table or no rows; otherwise only the first row is
        /// mapped.
        /// </summary>
        public DControlSerialPort @get(int id)
        {
            string sql = "select * from dControlSerialPort where id=@id ";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count != 0))
            {
                return DataToEntity<DControlSerialPort>.FillModel(tb.Rows[0]);
            }
            return null;
        }
        public int update(DControlSerialPort entity)
        {
            // Every column is rewritten, including dControlId, so changing that field in an update
            // moves the row to another parent.
            string sql = "update dControlSerialPort set name=@name,baudRate=@baudRate,dataBit=@dataBit,parity=@parity,stopBits=@stopBits,isHex=@isHex,dControlId=@dControlId,messageCode=@messageCode ,relatedParam=@relatedParam,delayMs=@delayMs  where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@baudRate", entity.baudRate), new SQLiteParameter("@dataBit", entity.dataBit), new SQLiteParameter("@parity", entity.parity), new SQLiteParameter("@stopBits", entity.stopBits), new SQLiteParameter("@isHex", entity.isHex), new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@messageCode", entity.messageCode), new SQLiteParameter("@relatedParam", entity.relatedParam), new SQLiteParameter("@delayMs", entity.delayMs), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Removes every row whose dControlId matches and returns the value from
        /// SQLiteHelper.ExecuteNonQuery.
        /// </summary>
        public int deleteByDControlId(int dControlId)
        {
            string sql = "delete from dControlSerialPort where dControlId=@dControlId";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@dControlId", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = dControlId;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }

        /// <summary>
        /// Deletes one row by its own id rather than by dControlId.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from dControlSerialPort where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }
    }
}
