namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Kept in an image tile's Tag: whether the tile is selected and the image it shows.
    /// </summary>
    public class ImageListTag
    {
        public bool isSelected { get; set; }
        public Model.StorageImage storageImage { get; set; }
    }
}
