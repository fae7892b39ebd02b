using System;
using System.Windows.Controls;

namespace Common.util
{
    /// <summary>
    /// Lists whose items carry their value in Tag.
    /// </summary>
    public class ComboBoxUtil
    {
        /// <summary>
        /// Selects the item whose Tag is the given value; the items must be in the list already.
        /// </summary>
        public static void initComboBox(ComboBox comboBox, object val)
        {
            foreach (object item in comboBox.Items)
            {
                ComboBoxItem comboBoxItem = item as ComboBoxItem;
                if (comboBoxItem != null && Convert.ToString(comboBoxItem.Tag) == Convert.ToString(val))
                {
                    comboBoxItem.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// The Tag of the selected item as a number; 0 when none is selected.
        /// </summary>
        public static int getIntValue(ComboBox comboBox)
        {
            return DataUtil.ToInt(getStringValue(comboBox));
        }

        /// <summary>
        /// The Tag of the selected item as text; null when none is selected.
        /// </summary>
        public static string getStringValue(ComboBox comboBox)
        {
            ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
            return item == null ? null : Convert.ToString(item.Tag);
        }
    }
}
