namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The project's stored 3D models.
    /// </summary>
    public class StorageModel3DBll
    {
        readonly StorageModel3DDal storageModel3DDal = new StorageModel3DDal();

        public StorageModel3D get(int id)
        {
            return storageModel3DDal.get(id);
        }

        /// <summary>
        /// The models kept in one folder.
        /// </summary>
        public List<StorageModel3D> getByFolderId(int folderId)
        {
            return storageModel3DDal.getByFolderId(folderId);
        }

        public StorageModel3D update(StorageModel3D storageModel3D)
        {
            int count = storageModel3DDal.update(storageModel3D);
            return storageModel3D;
        }

        /// <summary>
        /// Deletes the model's row; returns the count of rows deleted.
        /// </summary>
        public int delete(StorageModel3D storageModel3D)
        {
            return storageModel3DDal.delete(storageModel3D.id);
        }
    }
}
