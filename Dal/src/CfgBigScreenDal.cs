/*
 * Reads and rewrites single rows of the cfgBigScreen table in SQLite, mapping them to and from
 * CfgBigScreen through SQLiteHelper and DataToEntity. The class has no insert, so update only
 * changes rows that already exist.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Data;
    using System.Data.SQLite;

    public class CfgBigScreenDal
    {
        /// <summary>
        /// Looks up one row by id. Returns null when the query gives no table or an empty one;
        /// otherwise only the first row is mapped.
        /// </summary>
        public CfgBigScreen @get(int id)
        {
            string sql = "select * from cfgBigScreen where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgBigScreen>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public int update(CfgBigScreen entity)
        {
            // SQLite matches table names without regard to case, so CfgBigScreen here is the same
            // table that get reads as cfgBigScreen.
            string sql = "update CfgBigScreen set dialogCloseBtnPosition=@dialogCloseBtnPosition,isHideDialogShadowLayer=@isHideDialogShadowLayer,dialogPosition=@dialogPosition,isOneMoreDialog=@isOneMoreDialog,isClickClose=@isClickClose  where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { 
                new SQLiteParameter("@dialogCloseBtnPosition", System.Data.DbType.Int32, 4), new SQLiteParameter("@isHideDialogShadowLayer", System.Data.DbType.Int32, 4), new SQLiteParameter("@dialogPosition", System.Data.DbType.Int32, 4), new SQLiteParameter("@isOneMoreDialog", System.Data.DbType.Int32, 4), new SQLiteParameter("@isClickClose", System.Data.DbType.Int32, 4), new SQLiteParameter("@id", System.Data.DbType.Int32, 4)
             };
            parametersIn[0].Value = entity.dialogCloseBtnPosition;
            parametersIn[1].Value = entity.isHideDialogShadowLayer;
            parametersIn[2].Value = entity.dialogPosition;
            parametersIn[3].Value = entity.isOneMoreDialog;
            parametersIn[4].Value = entity.isClickClose;
            parametersIn[5].Value = entity.id;
            // Returns the value that SQLiteHelper.ExecuteNonQuery gives; an id with no matching
            // row changes nothing.
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }
    }
}
