namespace Dal
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for dPage, the pages of a project; a page's children point at it by parentId.
    /// </summary>
    public class DPageDal
    {
        /// <summary>
        /// Returns the page with that id, or null when none exists.
        /// </summary>
        public DPage @get(int id)
        {
            string sql = "select * from dPage where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<DPage>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Inserts a page and writes the new rowid back into entity.id.
        /// </summary>
        public DPage insert(DPage entity)
        {
            string sql = "insert into dPage(name,parentId,examId) values(@name,@parentId,@examId);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@parentId", entity.parentId), new SQLiteParameter("@examId", entity.examId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(DPage entity)
        {
            string sql = "update dPage set name=@name,parentId=@parentId,examId=@examId where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@parentId", entity.parentId), new SQLiteParameter("@examId", entity.examId), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// One page of the children of parentId in id order; currPage is 1-based, and "limit a,b"
        /// means offset a, then count b.
        /// </summary>
        public List<DPage> getNextPage(int currPage, int pageSize, int parentId)
        {
            string sql = "select * from dPage where parentId=@parentId order by id asc limit @start,@pageSize";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@parentId", parentId), new SQLiteParameter("@start", (currPage - 1) * pageSize), new SQLiteParameter("@pageSize", pageSize) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DPage>.FillModel(tb);
        }

        /// <summary>
        /// How many children parentId has.
        /// </summary>
        public int getCountByParentId(int parentId)
        {
            string sql = "select count(*) from dPage where parentId=@parentId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@parentId", parentId) };
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, parameters));
        }
    }
}
