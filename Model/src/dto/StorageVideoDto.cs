namespace Model.dto
{
    /// <summary>
    /// 视频资源
    /// </summary>
    public class StorageVideoDto : StorageVideo
    {
        /// <summary>
        /// 视频封面资源
        /// </summary>
        public string storageImageUrl { set; get; }
    }
}
