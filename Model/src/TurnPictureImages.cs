/*
 * Joins a component to a stored image, with a link flag, a display order idx and the image title
 * held as a string.
 */
namespace Model
{
    public class TurnPictureImages
    {
        public int id { get; set; }
        public int dControlId { get; set; }
        public int storageImageId { get; set; }
        public bool isLink { get; set; }
        public int idx { get; set; }
        public string storageImageTitle { get; set; }
    }
}
