/*
 * Record of one stored file: original name, url, size, extension, creation time kept as a string,
 * folder id and a playback duration.
 */
namespace Model
{
    public class StorageFile
    {
        public int id { get; set; }
        public string origFilename { get; set; }
        public string url { get; set; }
        public int size { get; set; }
        public string ext { get; set; }
        public string createTime { get; set; }//时间类型
        public int folderId { get; set; }
        public int duration { get; set; }//播放时长，适用于视频文件
    }
}
