/*
 * Project record whose isCurrent flag marks the project chosen to run.
 */
namespace Model
{
    public class Myproject
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool isCurrent { get; set; }//是否是被选中执行的程序
    }
}
