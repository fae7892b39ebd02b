namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The project's stored files.
    /// </summary>
    public class StorageFileBll
    {
        readonly StorageFileDal storageFileDal = new StorageFileDal();

        public StorageFile get(int id)
        {
            return storageFileDal.get(id);
        }

        public List<StorageFile> findAll()
        {
            return storageFileDal.findAll();
        }
    }
}
