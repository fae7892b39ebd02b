/*
 * Maps a score range, startScore to endScore, to a title, with idx setting the order.
 */
namespace Model
{
    public class CfgCertTitle
    {
        public int id { get; set; }//主键ID
        public int startScore { get; set; }//起始分数
        public int endScore { get; set; }//终止分数
        public string title { get; set; }//称号
        public int idx { get; set; }//顺序号
    }
}
