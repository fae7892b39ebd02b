/*
 * Reads, updates and inserts rows of the cfgPrinter table, which holds a printer name, a page
 * orientation and a paper name. Rows are mapped to and from CfgPrinter through SQLiteHelper and
 * DataToEntity.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Data;
    using System.Data.SQLite;

    public class CfgPrinterDal
    {
        /// <summary>
        /// Returns null when no row has this id; otherwise the first row is mapped.
        /// </summary>
        public CfgPrinter @get(int id)
        {
            string sql = "select * from cfgPrinter where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgPrinter>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public int update(CfgPrinter entity)
        {
            string sql = "update CfgPrinter set printerName=@printerName,pageOrientation=@pageOrientation,printerPapername=@printerPapername  where id=@id";
            // printerName is bound with size 0xff (255) and printerPapername with size 100;
            // pageOrientation is bound as an Int32.
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@printerName", System.Data.DbType.String, 0xff), new SQLiteParameter("@pageOrientation", System.Data.DbType.Int32, 4), new SQLiteParameter("@printerPapername", System.Data.DbType.String, 100), new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = entity.printerName;
            parametersIn[1].Value = entity.pageOrientation;
            parametersIn[2].Value = entity.printerPapername;
            parametersIn[3].Value = entity.id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }

        public CfgPrinter insert(CfgPrinter entity)
        {
            // Unlike the other inserts in these classes, this one writes the id column from the
            // entity instead of leaving it for SQLite to assign.
            string sql = "insert into CfgPrinter(id,printerName,pageOrientation,printerPapername ) values(@id,@printerName,@pageOrientation,@printerPapername);select last_insert_rowid();";
            // These parameters are built from values, so each one takes its type from its value
            // rather than from a declared DbType and size.
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", entity.id), new SQLiteParameter("@printerName", entity.printerName), new SQLiteParameter("@pageOrientation", entity.pageOrientation), new SQLiteParameter("@printerPapername", entity.printerPapername) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            // The entity's id is overwritten with the rowid SQLite reports for the new row, and
            // the same instance is returned.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }
    }
}
