/*
 * Keeps the list of serial ports in the cfgSerialPort table through SQLiteHelper. It can list them
 * all, read one, insert, update and delete by id. insert and update share toParameters, so both
 * bind the same parameter names. insert also reads back, in the same command, the id that SQLite
 * gave the new row.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for cfgSerialPort, the serial ports the project listens on.
    /// </summary>
    public class CfgSerialPortDal
    {
        /// <summary>
        /// Every port in id order, the order they were added.
        /// </summary>
        public List<CfgSerialPort> findAll()
        {
            // Sorting by id keeps the list in a stable order between calls.
            string sql = "select * from cfgSerialPort order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<CfgSerialPort>.FillModel(tb);
        }

        /// <summary>
        /// Returns the row with that id, or null when none exists.
        /// </summary>
        public CfgSerialPort @get(int id)
        {
            string sql = "select * from cfgSerialPort where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgSerialPort>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Inserts a port and writes the new rowid back into entity.id.
        /// </summary>
        public CfgSerialPort insert(CfgSerialPort entity)
        {
            // Two statements run in one command. The select returns the rowid of the insert just
            // made, as a column named "last_insert_rowid()", and the next lines read that column.
            string sql = "insert into cfgSerialPort(name,baudRate,dataBit,parity,stopBits,isHex,receiveBitsPerTimes,isEnabled) values(@name,@baudRate,@dataBit,@parity,@stopBits,@isHex,@receiveBitsPerTimes,@isEnabled);select last_insert_rowid();";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, toParameters(entity));
            // The id is read as text and then converted with DataType.ToInt32.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(CfgSerialPort entity)
        {
            string sql = "update cfgSerialPort set name=@name,baudRate=@baudRate,dataBit=@dataBit,parity=@parity,stopBits=@stopBits,isHex=@isHex,receiveBitsPerTimes=@receiveBitsPerTimes,isEnabled=@isEnabled where id=@id";
            // Returns the number of rows changed; with an unknown id nothing is written and the
            // result is 0.
            return SQLiteHelper.ExecuteNonQuery(sql, toParameters(entity));
        }

        public int delete(int id)
        {
            string sql = "delete from cfgSerialPort where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            // Returns the number of rows deleted, so 0 when no port has that id.
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        private SQLiteParameter[] toParameters(CfgSerialPort entity)
        {
            // @id is used only by update's where clause; insert's SQL has no @id. A column added
            // to either statement must also get its parameter here.
            return new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@baudRate", entity.baudRate), new SQLiteParameter("@dataBit", entity.dataBit), new SQLiteParameter("@parity", entity.parity), new SQLiteParameter("@stopBits", entity.stopBits), new SQLiteParameter("@isHex", entity.isHex), new SQLiteParameter("@receiveBitsPerTimes", entity.receiveBitsPerTimes), new SQLiteParameter("@isEnabled", entity.isEnabled), new SQLiteParameter("@id", entity.id) };
        }
    }
}
