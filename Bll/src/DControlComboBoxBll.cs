/*
 * Manages the item list of a combo-box control, keyed by dControlId. When an item is saved with
 * isSelected set, the data layer is first asked to mark every item of that control as not
 * selected, so the saved item becomes the selected one. insert also places the new item after the
 * control's current highest idx. copyFromDControlId duplicates one control's items onto another,
 * keeping names, values, selection flags and order.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class DControlComboBoxBll
    {
        DControlComboBoxDal dControlComboBoxDal = new DControlComboBoxDal();
    
        public List<DControlComboBox> getByDControlId(int dControlId)
        {
            return dControlComboBoxDal.getByDControlId(dControlId);
        }

        public int delete(int id)
        {
            return dControlComboBoxDal.delete(id);
        }

        public int deleteByDControlId(int dControlId)
        {
            return dControlComboBoxDal.deleteByDControlId(dControlId);
        }

        public DControlComboBox get(int id)
        {
            return dControlComboBoxDal.get(id);
        }

        public DControlComboBox insert(DControlComboBox entity)
        {
            // The clearing runs before the insert so that the new row is not itself cleared.
            if (entity.isSelected==true)
            {//如果要设置为保存的非法
                setAllIsNotSelected(entity.dControlId);
            }
            //计算出最大的排序
            int maxIdx = dControlComboBoxDal.getMaxIdxByDControlId(entity.dControlId);
            // Example: if the highest idx for the control is 3, the new item gets 4.
            entity.idx = maxIdx + 1;
            return dControlComboBoxDal.insert(entity);
        }

        private void setAllIsNotSelected(int dControlId)
        {
            dControlComboBoxDal.setAllIsNotSelected(dControlId);
        }

        /// <summary>
        /// Inserts each entity as given, without the selection clearing or idx numbering that
        /// insert applies.
        /// </summary>
        public void insertList(List<DControlComboBox> list)
        {
            foreach (DControlComboBox en in list)
            {
                dControlComboBoxDal.insert(en);
            }
        }

        public int update(DControlComboBox entity)
        {
            // Same clear-then-save order as insert; idx is left as the caller set it.
            if (entity.isSelected == true)
            {//如果要设置为保存的非法
                setAllIsNotSelected(entity.dControlId);
            }
            return dControlComboBoxDal.update(entity);
        }
         
        internal void copyFromDControlId(int fromDControlId, int toDControlId)
        {
            // The source items are read first and then inserted one by one; nothing already on the
            // target control is deleted beforehand.
            List<DControlComboBox> list = getByDControlId(fromDControlId);
            foreach (DControlComboBox source in list)
            {
                insertByCopy(source, toDControlId);
            }
        }

        private void insertByCopy(DControlComboBox source, int toDControlId)
        {
            // A new object is built so the source row's id is not carried over; idx is copied
            // rather than renumbered, so the original order is kept.
            DControlComboBox newEntity = new DControlComboBox();
            newEntity.dControlId = toDControlId;
            newEntity.name = source.name;
            newEntity.val = source.val;
            newEntity.isSelected = source.isSelected;
            newEntity.idx = source.idx;  
            dControlComboBoxDal.insert(newEntity);
        }

        public DControlComboBox getSelectedItem(int dControlId)
        {
           return dControlComboBoxDal.getSelectedItem(dControlId);
        }
    }
}
