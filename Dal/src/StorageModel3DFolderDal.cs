namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for storageModel3DFolder, the folder tree of the stored 3D models (folder 1 is the root).
    /// </summary>
    public class StorageModel3DFolderDal
    {
        /// <summary>
        /// Returns the folder with that id, or null when none exists.
        /// </summary>
        public StorageModel3DFolder @get(int id)
        {
            string sql = "select * from storageModel3DFolder where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return first(SQLiteHelper.ExecuteQuery(sql, parameters));
        }

        /// <summary>
        /// The folder with the highest id, the one made last; null when there is none.
        /// </summary>
        public StorageModel3DFolder getLast()
        {
            string sql = "select * from storageModel3DFolder order by id desc limit 1";
            return first(SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0]));
        }

        /// <summary>
        /// The sub-folders of parentId in idx order.
        /// </summary>
        public List<StorageModel3DFolder> getByParentId(int parentId)
        {
            string sql = "select * from storageModel3DFolder where parentId=@parentId order by idx asc,id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@parentId", parentId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<StorageModel3DFolder>.FillModel(tb);
        }

        /// <summary>
        /// Inserts a folder and writes the new rowid back into entity.id.
        /// </summary>
        public StorageModel3DFolder insert(StorageModel3DFolder entity)
        {
            string sql = "insert into storageModel3DFolder(name,parentId,idx) values(@name,@parentId,@idx);select last_insert_rowid();";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, toParameters(entity));
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(StorageModel3DFolder entity)
        {
            string sql = "update storageModel3DFolder set name=@name,parentId=@parentId,idx=@idx where id=@id";
            return SQLiteHelper.ExecuteNonQuery(sql, toParameters(entity));
        }

        public int delete(int id)
        {
            string sql = "delete from storageModel3DFolder where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        private StorageModel3DFolder first(DataTable tb)
        {
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<StorageModel3DFolder>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        private SQLiteParameter[] toParameters(StorageModel3DFolder entity)
        {
            return new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@parentId", entity.parentId), new SQLiteParameter("@idx", entity.idx), new SQLiteParameter("@id", entity.id) };
        }
    }
}
