/*
 * Stored 3D model record: original name, relative url, creation time as a string and folder id;
 * unlike the other storage records it keeps no size or extension.
 */
namespace Model
{
    public class StorageModel3D
    {
        public int id { get; set; }//主键ID
        public string origFilename { get; set; }//原始文件名
        public string url { get; set; }//保存后的文件APP根路径+选择文件获得绝对位置已获得相对存储根目录的相对路径
        public string createTime { get; set; }
        public int folderId { get; set; }
    }
}
