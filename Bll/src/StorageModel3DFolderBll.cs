namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The folder tree of the stored 3D models; folder 1 is the root.
    /// </summary>
    public class StorageModel3DFolderBll
    {
        readonly StorageModel3DFolderDal storageModel3DFolderDal = new StorageModel3DFolderDal();
        readonly StorageModel3DDal storageModel3DDal = new StorageModel3DDal();

        public StorageModel3DFolder get(int id)
        {
            return storageModel3DFolderDal.get(id);
        }

        /// <summary>
        /// The sub-folders of parentId in idx order.
        /// </summary>
        public List<StorageModel3DFolder> getByParentId(int parentId)
        {
            return storageModel3DFolderDal.getByParentId(parentId);
        }

        /// <summary>
        /// The folder made last (highest id).
        /// </summary>
        public StorageModel3DFolder getLastFolder()
        {
            return storageModel3DFolderDal.getLast();
        }

        /// <summary>
        /// Inserts a new folder under its parentId, after the sub-folders already there.
        /// </summary>
        public StorageModel3DFolder insertChild(StorageModel3DFolder folder)
        {
            List<StorageModel3DFolder> children = getByParentId(folder.parentId);
            folder.idx = children.Count == 0 ? 1 : children[children.Count - 1].idx + 1;
            return storageModel3DFolderDal.insert(folder);
        }

        public StorageModel3DFolder update(StorageModel3DFolder folder)
        {
            storageModel3DFolderDal.update(folder);
            return folder;
        }

        /// <summary>
        /// Deletes the folder, its sub-folders and the models kept in all of them.
        /// </summary>
        public void deleteCascade(int id)
        {
            foreach (StorageModel3DFolder child in getByParentId(id))
            {
                deleteCascade(child.id);
            }
            storageModel3DDal.deleteByFolderId(id);
            storageModel3DFolderDal.delete(id);
        }
    }
}
