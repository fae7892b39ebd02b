namespace Bll
{
    using System;
    using System.Collections.Generic;
    using System.IO;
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

        /// <summary>
        /// Records an uploaded file: filename is the file the user picked (its name, extension and
        /// size are kept), url where the upload put it in the project.
        /// </summary>
        public StorageFile insert(string filename, string url, int folderId)
        {
            StorageFile storageFile = new StorageFile();
            storageFile.origFilename = Common.FileUtil.getFilename(filename);
            storageFile.url = url;
            storageFile.size = (int)new FileInfo(filename).Length;
            storageFile.ext = Path.GetExtension(filename);
            storageFile.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            storageFile.folderId = folderId;
            return storageFileDal.insert(storageFile);
        }

        /// <summary>
        /// Deletes the file's row; returns the count of rows deleted.
        /// </summary>
        public int delete(StorageFile storageFile)
        {
            return storageFileDal.delete(storageFile.id);
        }
    }
}
