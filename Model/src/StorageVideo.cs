/*
 * Record of one stored video: original name, url, size, lowercase extension, creation time as a
 * string, duration in seconds, a linked image id, folder id and a sort index.
 */
namespace Model
{
    public class StorageVideo
    {
        public int id { get; set; }
        public string origFilename { get; set; }
        public string url { get; set; }
        public int size { get; set; }
        public string ext { get; set; }//格式名称，小写
        public string createTime { get; set; }//时间类型
        public int duration { get; set; }//视频播放时长，单位为秒
        public int  storageImageId{ get; set; }//关联对应的素材列表上传的图片ID
        public int folderId { get; set; }
        public int idx { get; set; }
    }
}
