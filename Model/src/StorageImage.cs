/*
 * Record of one stored image: original name, url, size, extension, creation time kept as a string,
 * pixel width and height of the actual image, and its folder id.
 */
namespace Model
{
    public class StorageImage
    {
        public int id { get; set; }
        public string origFilename { get; set; }
        public string url { get; set; }
        public int size { get; set; }
        public string ext { get; set; }
        public string createTime { get; set; }//时间类型
        public int actualWidth { get; set; }//图片文件，实际宽度px
        public int actualHeight { get; set; }//图片文件，实际高度px
        public int folderId { get; set; }
    }
}
