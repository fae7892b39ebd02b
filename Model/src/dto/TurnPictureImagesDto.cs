namespace Model.dto
{
    /// <summary>
    /// 轮播图片对象
    /// </summary>
    public class TurnPictureImagesDto : TurnPictureImages
    {
        /// <summary>
        /// 资源url
        /// </summary>
        public string url{ set; get; }
    }
}
