/*
 * Passes get, list, insert, update and delete calls for CfgSerialPort rows through to
 * CfgSerialPortDal, applying no checks or transformations.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class CfgSerialPortBll
    {
        readonly CfgSerialPortDal cfgSerialPortDal = new CfgSerialPortDal();

        public CfgSerialPort get(int id)
        {
            return cfgSerialPortDal.get(id);
        }

        /// <summary>
        /// Hands back the argument itself; the data layer's update result is not returned.
        /// </summary>
        public CfgSerialPort update(CfgSerialPort cfgSerialPort)
        {
            cfgSerialPortDal.update(cfgSerialPort);
            return cfgSerialPort;
        }

        public List<CfgSerialPort> findAll()
        {
            return cfgSerialPortDal.findAll();
        }

        public CfgSerialPort insert(CfgSerialPort cfgSerialPort)
        {
            return cfgSerialPortDal.insert(cfgSerialPort);
        }

        /// <summary>
        /// The data layer's result for the delete is passed through unchanged.
        /// </summary>
        public int delete(int id)
        {
            return cfgSerialPortDal.delete(id);
        }
    }
}
