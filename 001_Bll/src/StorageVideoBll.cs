namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The project's stored videos.
    /// </summary>
    public class StorageVideoBll
    {
        readonly StorageVideoDal storageVideoDal = new StorageVideoDal();

        public StorageVideo get(int id)
        {
            return storageVideoDal.get(id);
        }

        public List<StorageVideo> findAll()
        {
            return storageVideoDal.findAll();
        }
    }
}
