/*
 * Stores one printer choice: printer name, paper name and an integer orientation code.
 */
namespace Model
{
    public class CfgPrinter
    {
        public int id { get; set; }
        public string printerName { get; set; }
        public int pageOrientation { get; set; }//1为横向，2为纵向
        public string printerPapername { get; set; }
    }
}
