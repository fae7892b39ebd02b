/*
 * Edits the width, height, position and opacity of an item toggle button on the design surface.
 * The constructor reads the DControl from the element's Tag and shows its values, with idx shown
 * only as a label. Submit checks each field in turn and stops at the first failure with a message;
 * opacity must also lie between 0 and 100. It then reloads the record by id, saves the new values,
 * applies them to the button and asks the Editing instance to update its editing border before
 * closing.
 */
using Bll;
using Model;
using System;
using System.Windows;
using TQuestionDesigner.manage;
using Common;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditItemToggleButtonAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditItemToggleButtonAttrWindow : Window
    {
        DControl currDControl;
        readonly FrameworkElement currElement = default;
        readonly DControlBll dControlBll = new DControlBll();
        readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        /// <summary>
        /// Editor whose editing border is updated after a successful save.
        /// </summary>
        readonly Editing editing;

        public EditItemToggleButtonAttrWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.editing = editing;
            this.currElement = currElement;
            // The Tag must hold a DControl; the element is later cast to ItemToggleButton.
            currDControl = (DControl)currElement.Tag;

            init(currDControl);
        }

        private void init(DControl ctl)
        {
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            opacity.Text = ctl.opacity.ToString();
            // idx is shown in a label and is never saved by this window.
            idx.Content = ctl.idx.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(width.Text))
            {
                MessageBox.Show("请填写宽度；");
                return;
            }
            // Each field is checked first for blank input and then with DataUtil.isInt; the first
            // failing check shows its message and leaves the window open.
            if (!DataUtil.isInt(width.Text.ToString()))
            {
                MessageBox.Show("宽度必须是整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(height.Text.ToString()))
            {
                MessageBox.Show("请填写高度；");
                return;
            }
            if (!DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");
                return;
            }
            if (!DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");
                return;
            }
            if (!DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show("请填写透明度；");
                return;
            }
            if (!DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show("透明度请填写整数；");
                return;
            }
            // Safe to convert here because the isInt check above passed; for example 150 is
            // rejected and 45 is accepted.
            var currOpacity = Convert.ToInt32(opacity.Text.ToString());
            if (currOpacity < 0 || currOpacity > 100)
            {
                MessageBox.Show("透明度为0-100内的整数；");
                return;
            }

            // Reloads the record by id so that fields this form does not edit keep their stored
            // values.
            var currDControlEntity = dControlBll.get(currDControl.id);
            currDControlEntity.width = int.Parse(width.Text);
            currDControlEntity.height = int.Parse(height.Text);
            currDControlEntity.left = int.Parse(left.Text);
            currDControlEntity.top = int.Parse(top.Text);
            currDControlEntity.opacity = int.Parse(opacity.Text);

            dControlBll.update(currDControlEntity);
            currDControl = currDControlEntity;

            // Puts the saved record back on the element so later editors read the new values.
            currElement.Tag = currDControl;
            var targetElement = (Common.control.ItemToggleButton)currElement;
            targetElement.Width = currDControl.width;
            targetElement.Height = currDControl.height;
            // Position is applied as the left and top margins, with the right and bottom margins
            // set to zero.
            targetElement.Margin = new Thickness(currDControl.left, currDControl.top, 0, 0);
            // Dividing by 100D keeps the result a double, so 45 becomes 0.45 instead of 0 from
            // integer division.
            targetElement.Opacity = currDControl.opacity / 100D;

            editing.updateEditingBorder(currDControlEntity);
            Close();
        }
    }
}
