/*
 * One name/value option of a combo box component, carrying a selected flag and an idx used for
 * ordering.
 */
namespace Model
{
    public class DControlComboBox
    {
        /// <summary>
        /// Declared explicitly because adding the five-argument constructor removes the implicit
        /// parameterless one, so without it a bare new DControlComboBox() would not compile.
        /// </summary>
        public DControlComboBox(){ }
        /// <summary>
        /// Sets every property except id, which keeps its default 0 until assigned elsewhere.
        /// </summary>
        public DControlComboBox(int dControlId,string name,string val,bool isSelected,int idx)
        {
            this.dControlId = dControlId;
            this.name = name;
            this.val = val;
            this.isSelected = isSelected;
            this.idx = idx;
        }

        public int id { get; set; }//主键ID
        public int dControlId { get; set; }//关联组件ID,1个组件有多行选项内容
        public string name { get; set; }//名称
        public string val { get; set; }//值，1个名称对应1个值
        public bool isSelected { get; set; }//是否是选中项目
        public int idx { get; set; }//顺序，按idx显示在combobox中
    }
}
