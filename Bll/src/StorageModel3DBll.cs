namespace Bll
{
    using System;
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

        /// <summary>
        /// Records an uploaded model: filename is the file the user picked (its name is kept),
        /// url where the upload put it in the project.
        /// </summary>
        public StorageModel3D insert(string filename, string url, int folderId)
        {
            StorageModel3D storageModel3D = new StorageModel3D();
            storageModel3D.origFilename = Common.FileUtil.getFilename(filename);
            storageModel3D.url = url;
            storageModel3D.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            storageModel3D.folderId = folderId;
            return storageModel3DDal.insert(storageModel3D);
        }

        public StorageModel3D update(StorageModel3D storageModel3D)
        {
            storageModel3DDal.update(storageModel3D);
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
