/*
 * Describes one database schema entry: its type, its name, the table it belongs to, a root page
 * number and its SQL text.
 */
namespace Model
{
    public class Tables
    {
        public string type { get; set; }//数据库类型，分troggier
        public string name { get; set; }
        public string tbl_name { get; set; }
        public int rootpage { get; set; }
        public string sql { get; set; }
    }
}
