namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The elements placed on pages. Deleting or copying an element takes its events, outgoing
    /// messages, combo-box items, templates and carousel images along.
    /// </summary>
    public class DControlBll
    {
        readonly DControlDal dControlDal = new DControlDal();
        readonly DControlEventBll dControlEventBll = new DControlEventBll();
        readonly DControlSerialPortBll dControlSerialPortBll = new DControlSerialPortBll();
        readonly DControlTCPBll dControlTCPBll = new DControlTCPBll();
        readonly DControlUDPBll dControlUDPBll = new DControlUDPBll();
        readonly DControlComboBoxBll dControlComboBoxBll = new DControlComboBoxBll();
        readonly CListTemplateBll cListTemplateBll = new CListTemplateBll();
        readonly ResultsRankingTemplateBll resultsRankingTemplateBll = new ResultsRankingTemplateBll();
        readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();

        public DControl get(int id)
        {
            return dControlDal.get(id);
        }

        public List<DControl> getByPageId(int pageId)
        {
            return dControlDal.getByPageId(pageId);
        }

        /// <summary>
        /// Every CFrame element of the project, the frames an event can show its page in.
        /// </summary>
        public List<DControl> getAllCFrame()
        {
            return dControlDal.getByType("CFrame");
        }

        /// <summary>
        /// Inserts a new element and returns it with its id; a ResultsRanking gets its template row,
        /// which its element and its template window read.
        /// </summary>
        public DControl insert(DControl dControl)
        {
            dControlDal.insert(dControl);
            if (dControl.type == "ResultsRanking")
            {
                resultsRankingTemplateBll.insert(new ResultsRankingTemplate { dControlId = dControl.id });
            }
            return dControl;
        }

        public DControl update(DControl dControl)
        {
            dControlDal.update(dControl);
            return dControl;
        }

        /// <summary>
        /// Deletes the element with everything that belongs to it; returns the count of element
        /// rows deleted.
        /// </summary>
        public int delete(int id)
        {
            dControlEventBll.deleteByDControlId(id);
            dControlSerialPortBll.deleteByDControlId(id);
            dControlTCPBll.deleteByDControlId(id);
            dControlUDPBll.deleteByDControlId(id);
            dControlComboBoxBll.deleteByDControlId(id);
            cListTemplateBll.deleteByDControlId(id);
            resultsRankingTemplateBll.deleteByDControlId(id);
            turnPictureImagesBll.deleteByDControlId(id);
            return dControlDal.delete(id);
        }

        /// <summary>
        /// Inserts a copy of the element on its page, with copies of everything that belongs to it,
        /// and returns the copy with its new id.
        /// </summary>
        public DControl copyFrom(int dControlId)
        {
            DControl newDControl = dControlDal.insert(get(dControlId));
            dControlEventBll.copyFromDControlId(dControlId, newDControl.id);
            dControlSerialPortBll.copyFromDControlId(dControlId, newDControl.id);
            dControlTCPBll.copyFromDControlId(dControlId, newDControl.id);
            dControlUDPBll.copyFromDControlId(dControlId, newDControl.id);
            dControlComboBoxBll.copyFromDControlId(dControlId, newDControl.id);
            cListTemplateBll.copyFromDControlId(dControlId, newDControl.id);
            resultsRankingTemplateBll.copyFromDControlId(dControlId, newDControl.id);
            turnPictureImagesBll.copyFromDControlId(dControlId, newDControl.id);
            return newDControl;
        }
    }
}
