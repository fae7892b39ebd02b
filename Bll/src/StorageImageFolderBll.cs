/*
 * Reads folders of the stored-image tree through StorageImageFolderDal, either one folder by id or
 * the sub-folders under a parent id; this class offers no insert or delete.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The folder tree of the stored images.
    /// </summary>
    public class StorageImageFolderBll
    {
        readonly StorageImageFolderDal storageImageFolderDal = new StorageImageFolderDal();

        public StorageImageFolder get(int id)
        {
            return storageImageFolderDal.get(id);
        }

        public List<StorageImageFolder> getByParentId(int parentId)
        {
            return storageImageFolderDal.getByParentId(parentId);
        }
    }
}
