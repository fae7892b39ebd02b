/*
 * Handles the UDP send settings of controls (ip, port, hex flag, message code and delay) through
 * DControlUDPDal. Rows can be fetched by id, by control, or by control and relatedParam.
 * copyFromDControlId duplicates every row of one control onto another by building fresh entities
 * and inserting them.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class DControlUDPBll
    {
        DControlUDPDal dControlUDPDal = new DControlUDPDal();

        public List<DControlUDP> getByDControlId(int dControlId)
        {
            return dControlUDPDal.getByDControlId(dControlId);
        }

        public DControlUDP update(DControlUDP dControlUDP)
        {
            // The caller's object is returned unchanged; the data layer's result is dropped.
            dControlUDPDal.update(dControlUDP);
            return dControlUDP;
        }

        public DControlUDP get(int id)
        {
            return dControlUDPDal.get(id);
        }

        public DControlUDP insert(DControlUDP dControlUDP)
        {
            // Hands back the entity produced by the data layer rather than the argument.
            return dControlUDPDal.insert(dControlUDP);
        }

        internal int deleteByDControlId(int dControlId)
        {
            // Clears all UDP rows of the control at once and returns the data layer's result.
            return dControlUDPDal.deleteByDControlId(dControlId);
        }

        public int delete(int id)
        {
            // Deletes a single row by its id.
            return dControlUDPDal.delete(id);
        }

        /// <summary>
        /// 从一个控件拷贝出其相关的事件
        /// </summary>
        /// <param name="fromControlId"></param>
        /// <param name="toControlId"></param>
        internal void copyFromDControlId(int fromControlId, int toControlId)
        {
            // The list is fully loaded before the loop, so inserting into the same control does
            // not feed new rows back into the copy.
            List<DControlUDP> list = getByDControlId(fromControlId);
            foreach (DControlUDP source in list)
            {
                insertByCopy(source, toControlId);//复制
            }
        }

        /// <summary>
        /// Builds a fresh entity so that the id of the source row is not carried over; the ip,
        /// port, hex flag, message code and delay are copied.
        /// </summary>
        private void insertByCopy(DControlUDP source, int toControlId)
        {
            // The target control id replaces the source's; the other copied fields are taken over
            // unchanged.
            DControlUDP newEntity = new DControlUDP();
            newEntity.dControlId = toControlId;
            newEntity.ip = source.ip;
            newEntity.port = source.port;
            newEntity.isHex = source.isHex;
            newEntity.messageCode = source.messageCode;
            newEntity.delayMs = source.delayMs;
            insert(newEntity);
        }

        public List<DControlUDP> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            // Filters on both the control id and relatedParam.
            return dControlUDPDal.getByDControlIdRelatedParam(dControlId, relatedParam);
        }
    }
}
