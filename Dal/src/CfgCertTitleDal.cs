/*
 * Keeps rows in cfgCertTitle, each holding a startScore, an endScore, a title and an idx. The
 * class offers lookup by id, insert, update, delete and a full list sorted by startScore. Each of
 * these builds a parameterized statement, runs it through SQLiteHelper and maps the rows with
 * DataToEntity.
 */
namespace Dal
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    public class CfgCertTitleDal
    {
        /// <summary>
        /// Returns null when no row has this id; otherwise the first returned row is mapped.
        /// </summary>
        public CfgCertTitle @get(int id)
        {
            string sql = "select * from cfgCertTitle where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<CfgCertTitle>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public CfgCertTitle insert(CfgCertTitle entity)
        {
            // The insert and the select run as one batch, so the returned table holds the rowid of
            // the row just added, in a column named last_insert_rowid().
            string sql = "insert into cfgCertTitle(startScore,endScore,title,idx) values(@startScore,@endScore,@title,@idx);select last_insert_rowid();";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@startScore", System.Data.DbType.Int32, 4), new SQLiteParameter("@endScore", System.Data.DbType.Int32, 4), new SQLiteParameter("@title", System.Data.DbType.String, 0xff), new SQLiteParameter("@idx", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = entity.startScore;
            parametersIn[1].Value = entity.endScore;
            parametersIn[2].Value = entity.title;
            parametersIn[3].Value = entity.idx;
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parametersIn);
            // The new id is written back onto the passed entity, and that same instance is
            // returned.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }
        /// <summary>
        /// Returns the value from SQLiteHelper.ExecuteNonQuery; an unknown id deletes nothing.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from cfgCertTitle where id=@id";
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }
        public int update(CfgCertTitle entity)
        {
            string sql = "update CfgCertTitle set startScore=@startScore,endScore=@endScore,title=@title,idx=@idx  where id=@id";
            // Parameters follow the order of the SET clause, with @id last for the WHERE clause.
            // The title is declared as a string of size 0xff (255), as in insert.
            SQLiteParameter[] parametersIn = new SQLiteParameter[] { new SQLiteParameter("@startScore", System.Data.DbType.Int32, 4), new SQLiteParameter("@endScore", System.Data.DbType.Int32, 4), new SQLiteParameter("@title", System.Data.DbType.String, 0xff), new SQLiteParameter("@idx", System.Data.DbType.Int32, 4), new SQLiteParameter("@id", System.Data.DbType.Int32, 4) };
            parametersIn[0].Value = entity.startScore;
            parametersIn[1].Value = entity.endScore;
            parametersIn[2].Value = entity.title;
            parametersIn[3].Value = entity.idx;
            parametersIn[4].Value = entity.id;
            return SQLiteHelper.ExecuteNonQuery(sql, parametersIn);
        }

        public List<CfgCertTitle> findAll()
        {
            // Sorted by startScore ascending, so the row with the lowest startScore comes first in
            // the list.
            string sql = "select * from cfgCertTitle order by startScore asc";
            SQLiteParameter[] parameters = new SQLiteParameter[0];
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // The DataTable overload of FillModel maps all rows into the list instead of just one.
            return DataToEntity<CfgCertTitle>.FillModel(tb);
        }
    }
}
