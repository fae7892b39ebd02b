namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageImage, the project's stored images; url is relative to the project folder.
    /// </summary>
    public class StorageImageDal
    {
        /// <summary>
        /// Returns the image with that id, or null when none exists.
        /// </summary>
        public StorageImage @get(int id)
        {
            string sql = "select * from storageImage where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageImage>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageImage> findAll()
        {
            string sql = "select * from storageImage order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<StorageImage>.FillModel(tb);
        }

        /// <summary>
        /// One page of a folder's images whose original name holds keyword, newest first;
        /// currPage is 1-based and an empty keyword matches every image.
        /// </summary>
        public List<StorageImage> getNextPage(int currPage, int pageSize, int folderId, string keyword)
        {
            string sql = "select * from storageImage where folderId=@folderId and origFilename like @keyword order by id desc limit @start,@pageSize";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@folderId", folderId), new SQLiteParameter("@keyword", "%" + keyword + "%"), new SQLiteParameter("@start", (currPage - 1) * pageSize), new SQLiteParameter("@pageSize", pageSize) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<StorageImage>.FillModel(tb);
        }

        /// <summary>
        /// Inserts an image and writes the new rowid back into entity.id.
        /// </summary>
        public StorageImage insert(StorageImage entity)
        {
            string sql = "insert into storageImage(origFilename,url,size,ext,createTime,actualWidth,actualHeight,folderId) values(@origFilename,@url,@size,@ext,@createTime,@actualWidth,@actualHeight,@folderId);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@origFilename", entity.origFilename), new SQLiteParameter("@url", entity.url), new SQLiteParameter("@size", entity.size), new SQLiteParameter("@ext", entity.ext), new SQLiteParameter("@createTime", entity.createTime), new SQLiteParameter("@actualWidth", entity.actualWidth), new SQLiteParameter("@actualHeight", entity.actualHeight), new SQLiteParameter("@folderId", entity.folderId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int delete(int id)
        {
            string sql = "delete from storageImage where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
