/*
 * Settings record with an integer id, three integer fields, two string fields and a validateCode
 * string, all as public auto-properties.
 */
namespace Model
{
    public class Cfg2
    {
        public int id { get; set; }
        public int sd { get; set; }
        public int cd { get; set; }
        public int ld { get; set; }
        public string rg1 { get; set; }
        public string rg3 { get; set; }
        public string validateCode { get; set; }
    }
    
}
