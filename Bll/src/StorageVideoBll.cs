namespace Bll
{
    using System;
    using System.Collections.Generic;
    using System.IO;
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

        /// <summary>
        /// Records an uploaded video: filename is the file the user picked (its name, extension and
        /// size are kept), url where the upload put it in the project.
        /// </summary>
        public StorageVideo insert(string filename, string url, int folderId)
        {
            StorageVideo storageVideo = new StorageVideo();
            storageVideo.origFilename = Common.FileUtil.getFilename(filename);
            storageVideo.url = url;
            storageVideo.size = (int)new FileInfo(filename).Length;
            storageVideo.ext = Path.GetExtension(filename);
            storageVideo.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            storageVideo.folderId = folderId;
            return storageVideoDal.insert(storageVideo);
        }

        /// <summary>
        /// Deletes the video's row; returns the count of rows deleted.
        /// </summary>
        public int delete(StorageVideo storageVideo)
        {
            return storageVideoDal.delete(storageVideo.id);
        }
    }
}
