/*
 * Maps storageVideo rows to StorageVideo objects through SQLiteHelper and DataToEntity, with every
 * value passed as a named parameter. A video row carries storageImageId next to its own file
 * fields, but nothing here reads or checks the image it names. insert hands back the same entity
 * with its id set, and delete returns the affected-row count.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageVideo, the project's stored videos; url is relative to the project folder.
    /// </summary>
    public class StorageVideoDal
    {
        /// <summary>
        /// Returns the video with that id, or null when none exists.
        /// </summary>
        public StorageVideo @get(int id)
        {
            string sql = "select * from storageVideo where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // A null table and a table with zero rows both mean no match, and both give null.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageVideo>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        public List<StorageVideo> findAll()
        {
            // There is no filter, so every video row is loaded at once, in ascending id order.
            string sql = "select * from storageVideo order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]);
            return DataToEntity<StorageVideo>.FillModel(tb);
        }

        /// <summary>
        /// Inserts a video and writes the new rowid back into entity.id.
        /// </summary>
        public StorageVideo insert(StorageVideo entity)
        {
            // Inserting and reading last_insert_rowid() in one command ties the returned id to
            // this insert. idx is stored as given, with no check against the idx of other videos.
            string sql = "insert into storageVideo(origFilename,url,size,ext,createTime,duration,storageImageId,folderId,idx) values(@origFilename,@url,@size,@ext,@createTime,@duration,@storageImageId,@folderId,@idx);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@origFilename", entity.origFilename), new SQLiteParameter("@url", entity.url), new SQLiteParameter("@size", entity.size), new SQLiteParameter("@ext", entity.ext), new SQLiteParameter("@createTime", entity.createTime), new SQLiteParameter("@duration", entity.duration), new SQLiteParameter("@storageImageId", entity.storageImageId), new SQLiteParameter("@folderId", entity.folderId), new SQLiteParameter("@idx", entity.idx) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int delete(int id)
        {
            // Returns how many rows were removed, 0 when no row has that id. The video's file and
            // its storageImage row stay.
            string sql = "delete from storageVideo where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
