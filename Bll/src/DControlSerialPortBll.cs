/*
 * Keeps the serial-port send settings attached to controls: port name, baud rate, data bits,
 * parity, stop bits, hex flag, message code and delay. Single rows are read, inserted, updated and
 * deleted through DControlSerialPortDal, and all rows of a control can be listed or removed by
 * dControlId. copyFromDControlId reads every row of the source control and inserts a copy of each
 * under the target control, so a duplicated control keeps its serial-port actions.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class DControlSerialPortBll
    {
        DControlSerialPortDal dControlSerialPortDal = new DControlSerialPortDal();

        public List<DControlSerialPort> getByDControlId(int dControlId)
        {
            return dControlSerialPortDal.getByDControlId(dControlId);
        }

        public List<DControlSerialPort> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            // Filters by relatedParam as well as by control id.
            return dControlSerialPortDal.getByDControlIdRelatedParam(dControlId, relatedParam);
        }

        public DControlSerialPort update(DControlSerialPort dControlSerialPort)
        {
            // Returns the argument; the data layer's update result is not exposed.
            dControlSerialPortDal.update(dControlSerialPort);
            return dControlSerialPort;
        }

        public DControlSerialPort get(int id)
        {
            return dControlSerialPortDal.get(id);
        }

        public DControlSerialPort insert(DControlSerialPort dControlSerialPort)
        {
            // The caller should use the returned entity, since it is the one produced by the data
            // layer.
            return dControlSerialPortDal.insert(dControlSerialPort);
        }

        internal int deleteByDControlId(int dControlId)
        {
            // Removes every serial-port row of the control in one call and returns the data
            // layer's result.
            return dControlSerialPortDal.deleteByDControlId(dControlId);
        }

        public int delete(int id)
        {
            // Deletes a single row by its own id rather than by control.
            return dControlSerialPortDal.delete(id);
        }

        /// <summary>
        /// 从一个控件拷贝出其相关的事件
        /// </summary>
        /// <param name="fromControlId"></param>
        /// <param name="toControlId"></param>
        internal void copyFromDControlId(int fromControlId, int toControlId)
        {
            // The source list is read in full before any insert, so rows added to the target are
            // not read back even when both ids are the same.
            List<DControlSerialPort> list = getByDControlId(fromControlId);
            foreach (DControlSerialPort source in list)
            {
                // Each row is copied separately, so the target ends up with as many rows as the
                // source had.
                insertByCopy(source, toControlId);//复制
            }
        }

        /// <summary>
        /// Builds a fresh entity so that the source id is not carried over; the port name, baud
        /// rate, data bits, parity, stop bits, hex flag, message code and delay are copied.
        /// </summary>
        private void insertByCopy(DControlSerialPort source, int toControlId)
        {
            // dControlId is the only field not taken from the source.
            DControlSerialPort newEntity = new DControlSerialPort();
            newEntity.dControlId = toControlId;
            newEntity.name = source.name;
            newEntity.baudRate = source.baudRate;
            newEntity.dataBit = source.dataBit;
            newEntity.parity = source.parity;
            newEntity.stopBits = source.stopBits;
            newEntity.isHex = source.isHex;
            newEntity.messageCode = source.messageCode;
            newEntity.delayMs = source.delayMs;
            // Goes through this class's insert, the same path used for new rows.
            insert(newEntity);
        }
    }
}
