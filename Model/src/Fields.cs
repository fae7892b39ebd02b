/*
 * One column description of a table: position cid, name, declared type, not-null flag, default
 * value text and primary-key flag.
 */
namespace Model
{
    public class Fields
    {
        public int cid { get; set; }//列ID号
        public string name { get; set; }//列名称
        public string type { get; set; }//列类型
        public bool notnull { get; set; }//是否空值
        public string dflt_value { get; set; }//默认值
        public bool pk { get; set; }//是否主健
    }
}
