/*
 * Link row joining one component id to one stored video id.
 */
namespace Model
{
    public class DControlVideos
    {
        public int id { get; set; }
        public int dControlId { get; set; }
        public int storageVideoId { get; set; }
    }
}
