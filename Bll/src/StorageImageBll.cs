namespace Bll
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Model;
    using Dal;

    /// <summary>
    /// The project's stored images.
    /// </summary>
    public class StorageImageBll
    {
        readonly StorageImageDal storageImageDal = new StorageImageDal();

        public StorageImage get(int id)
        {
            return storageImageDal.get(id);
        }

        public List<StorageImage> findAll()
        {
            return storageImageDal.findAll();
        }

        /// <summary>
        /// One page (1-based) of a folder's images whose original name holds keyword, newest first.
        /// </summary>
        public List<StorageImage> getNextPage(int currPage, int pageSize, int folderId, string keyword)
        {
            return storageImageDal.getNextPage(currPage, pageSize, folderId, keyword);
        }

        /// <summary>
        /// Records an uploaded image: filename is the file the user picked (its name, extension and
        /// size are kept), url where the upload put it in the project.
        /// </summary>
        public StorageImage insert(string filename, string url, int actualWidth, int actualHeight, int folderId)
        {
            StorageImage storageImage = new StorageImage();
            storageImage.origFilename = Common.FileUtil.getFilename(filename);
            storageImage.url = url;
            storageImage.size = (int)new FileInfo(filename).Length;
            storageImage.ext = Path.GetExtension(filename);
            storageImage.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            storageImage.actualWidth = actualWidth;
            storageImage.actualHeight = actualHeight;
            storageImage.folderId = folderId;
            return storageImageDal.insert(storageImage);
        }

        /// <summary>
        /// Deletes the image's row; returns the count of rows deleted.
        /// </summary>
        public int delete(StorageImage storageImage)
        {
            return storageImageDal.delete(storageImage.id);
        }
    }
}
