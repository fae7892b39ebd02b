/*
 * Reads and writes storageModel3D rows through SQLiteHelper with named parameters, and maps the
 * result rows onto StorageModel3D objects through DataToEntity. The reads return null or a list.
 * insert fills in the new id, while update and the deletes return SQLiteHelper's affected-row
 * count. Models are tied to a folder only through folderId, so clearing a folder's models takes
 * its own deleteByFolderId call.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageModel3D, the project's stored 3D models; url is relative to the project folder.
    /// </summary>
    public class StorageModel3DDal
    {
        /// <summary>
        /// Returns the model with that id, or null when none exists.
        /// </summary>
        public StorageModel3D @get(int id)
        {
            string sql = "select * from storageModel3D where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // The null check and the row count both cover the no-match case, so an unknown id
            // gives null instead of failing on Rows[0].
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageModel3D>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageModel3D> getByFolderId(int folderId)
        {
            // Ordering by ascending id keeps the listing stable from call to call.
            string sql = "select * from storageModel3D where folderId=@folderId order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@folderId", folderId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<StorageModel3D>.FillModel(tb);
        }

        /// <summary>
        /// Inserts a model and writes the new rowid back into entity.id.
        /// </summary>
        public StorageModel3D insert(StorageModel3D entity)
        {
            // The select runs in the same command as the insert, so last_insert_rowid() reports
            // the rowid this insert just made. Its result column is named by the expression text
            // itself.
            string sql = "insert into storageModel3D(origFilename,url,createTime,folderId) values(@origFilename,@url,@createTime,@folderId);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@origFilename", entity.origFilename), new SQLiteParameter("@url", entity.url), new SQLiteParameter("@createTime", entity.createTime), new SQLiteParameter("@folderId", entity.folderId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // The id is read by that literal column name and parsed from its string form.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(StorageModel3D entity)
        {
            // Every column is overwritten from entity, so a caller changing one field must pass an
            // entity that still holds the others. The count is 0 when no row has entity.id.
            string sql = "update storageModel3D set origFilename=@origFilename,url=@url,createTime=@createTime,folderId=@folderId where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@origFilename", entity.origFilename), new SQLiteParameter("@url", entity.url), new SQLiteParameter("@createTime", entity.createTime), new SQLiteParameter("@folderId", entity.folderId), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        public int delete(int id)
        {
            string sql = "delete from storageModel3D where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Removes every model kept in one folder.
        /// </summary>
        public int deleteByFolderId(int folderId)
        {
            // Only the model rows are removed. The folder row itself and whatever each url points
            // to are left as they are.
            string sql = "delete from storageModel3D where folderId=@folderId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@folderId", folderId) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
