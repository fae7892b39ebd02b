/*
 * Handles the TCP send settings of controls (ip, port, hex flag, message code and delay) through
 * DControlTCPDal. Rows are reached by id, by control, or by control and relatedParam.
 * copyFromDControlId duplicates all rows of one control onto another by building new entities and
 * inserting them.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class DControlTCPBll
    {
        DControlTCPDal dControlTCPDal = new DControlTCPDal();

        public List<DControlTCP> getByDControlId(int dControlId)
        {
            return dControlTCPDal.getByDControlId(dControlId);
        }

        public DControlTCP update(DControlTCP dControlTCP)
        {
            // The argument itself comes back, without the data layer's update result.
            dControlTCPDal.update(dControlTCP);
            return dControlTCP;
        }

        public DControlTCP get(int id)
        {
            return dControlTCPDal.get(id);
        }

        public DControlTCP insert(DControlTCP dControlTCP)
        {
            // The entity returned by the data layer is passed back, so callers should keep that
            // one.
            return dControlTCPDal.insert(dControlTCP);
        }

        internal int deleteByDControlId(int dControlId)
        {
            // Deletes every TCP row of the control and returns the data layer's result.
            return dControlTCPDal.deleteByDControlId(dControlId);
        }

        public int delete(int id)
        {
            // Removes one row by its own id.
            return dControlTCPDal.delete(id);
        }

        /// <summary>
        /// 从一个控件拷贝出其相关的事件
        /// </summary>
        /// <param name="fromControlId"></param>
        /// <param name="toControlId"></param>
        internal void copyFromDControlId(int fromControlId, int toControlId)
        {
            // The whole source list is read before inserting, so copying a control onto itself
            // adds each row once.
            List<DControlTCP> list = getByDControlId(fromControlId);
            foreach (DControlTCP source in list)
            {
                insertByCopy(source, toControlId);//复制
            }
        }

        /// <summary>
        /// Builds a fresh entity so that the id of the source row is not carried over; the ip,
        /// port, hex flag, message code and delay are copied.
        /// </summary>
        private void insertByCopy(DControlTCP source, int toControlId)
        {
            // Only dControlId is set from the argument; all other copied fields come from the
            // source.
            DControlTCP newEntity = new DControlTCP();
            newEntity.dControlId = toControlId;
            newEntity.ip = source.ip;
            newEntity.port = source.port;
            newEntity.isHex = source.isHex;
            newEntity.messageCode = source.messageCode;
            newEntity.delayMs = source.delayMs;
            insert(newEntity); 
        }

        public List<DControlTCP> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            // Narrows by relatedParam as well as by control id.
            return dControlTCPDal.getByDControlIdRelatedParam(dControlId, relatedParam);
        }
    }
}
