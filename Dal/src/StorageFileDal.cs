/*
 * Stores and retrieves storageFile records in the current project's database through SQLiteHelper,
 * mapping rows to StorageFile objects with DataToEntity. Records are fetched by id or all in id
 * order, added with their new id read back, and removed by id.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageFile, the project's stored files; url is relative to the project folder.
    /// </summary>
    public class StorageFileDal
    {
        /// <summary>
        /// Returns the file with that id, or null when none exists.
        /// </summary>
        public StorageFile @get(int id)
        {
            string sql = "select * from storageFile where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // Only the first row is used; an unknown id yields null.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageFile>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageFile> findAll()
        {
            // An empty table gives an empty list, not null.
            string sql = "select * from storageFile order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<StorageFile>.FillModel(tb);
        }

        /// <summary>
        /// Inserts a file and writes the new rowid back into entity.id.
        /// </summary>
        public StorageFile insert(StorageFile entity)
        {
            // The rowid select runs in the same command, and so on the same connection, as the
            // insert, which is what lets it see this row's id.
            string sql = "insert into storageFile(origFilename,url,size,ext,createTime,folderId,duration) values(@origFilename,@url,@size,@ext,@createTime,@folderId,@duration);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@origFilename", entity.origFilename), new SQLiteParameter("@url", entity.url), new SQLiteParameter("@size", entity.size), new SQLiteParameter("@ext", entity.ext), new SQLiteParameter("@createTime", entity.createTime), new SQLiteParameter("@folderId", entity.folderId), new SQLiteParameter("@duration", entity.duration) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // DataType.ToInt32 gives 0 if the text is not a number, leaving id at 0.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Removes only the database record and returns 1 or 0; this call does nothing to any file
        /// at the record's url.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from storageFile where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
