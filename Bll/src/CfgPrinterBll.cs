/*
 * Gets, inserts and updates CfgPrinter rows by delegating to CfgPrinterDal.
 */
namespace Bll
{
    using Model;
    using Dal;

    public class CfgPrinterBll
    {
        readonly CfgPrinterDal cfgPrinterDal = new CfgPrinterDal();

        public CfgPrinter get(int id)
        {
            return cfgPrinterDal.get(id);
        }

        public CfgPrinter insert(CfgPrinter cfgPrinter)
        {
            return cfgPrinterDal.insert(cfgPrinter);
        }
         
        /// <summary>
        /// Returns the caller's own object, whereas insert returns whatever the data layer hands
        /// back.
        /// </summary>
        public CfgPrinter update(CfgPrinter cfgPrinter)
        {
            cfgPrinterDal.update(cfgPrinter);
            return cfgPrinter;
        }
    }
}
