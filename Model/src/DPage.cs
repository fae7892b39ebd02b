/*
 * A plain page row of four auto-properties with no logic.
 */
namespace Model
{
    public class DPage
    {
        public int id { get; set; }
        public string name { get; set; }
        public int parentId { get; set; }
        public int examId { get; set; }
    }
}
