/*
 * Edits the size, position and opacity of a SexRadio element placed on a design page. The
 * constructor reads the DControl record from the element's Tag and copies its numbers into text
 * boxes. On submit, each box is checked in turn, and the record is reloaded by id and saved
 * through DControlBll. The saved record then goes into the Tag, onto the element, and to the
 * editing helper before the window closes.
 */
using Bll;
using Common;
using Common.control;
using Model;
using System;
using System.Windows;

namespace TQuestionDesigner.ManageWin {
    public partial class EditSexRadioAttrWindow : Window {
        Bll.DControlBll dControlBll = new Bll.DControlBll();

        Bll.StorageVideoBll storageVideoBll = new Bll.StorageVideoBll();

        private DControl currDControl;

        /// <summary>
        /// Its Tag must hold a DControl and the element itself must be a SexRadio, since both are
        /// cast without checks.
        /// </summary>
        private readonly FrameworkElement currElement;

        private readonly TQuestionDesigner.manage.Editing editing;

        public EditSexRadioAttrWindow(TQuestionDesigner.manage.Editing editing, FrameworkElement currElement) {
            this.InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            this.init(this.currDControl);
        }

        private void init(DControl ctl) {
            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            // idx is only displayed; Submit never reads it back, so the index cannot be changed
            // here.
            this.idx.Content = ctl.idx.ToString();
        }

        /// <summary>
        /// Checks width, height, left, top and opacity in that order and stops at the first that is
        /// blank or not an integer, showing one message for it; nothing is saved unless all pass.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrWhiteSpace(this.width.Text)) {
                MessageBox.Show("请填写宽度；");
            } else if (!DataUtil.isInt(this.width.Text.ToString())) {
                MessageBox.Show("宽度必须是整数；");
            } else if (string.IsNullOrWhiteSpace(this.height.Text.ToString())) {
                MessageBox.Show("请填写高度；");
            } else if (!DataUtil.isInt(this.height.Text.ToString())) {
                MessageBox.Show("高度必须是整数；");
            } else if (string.IsNullOrWhiteSpace(this.left.Text.ToString())) {
                MessageBox.Show("请填写左边距；");
            } else if (!DataUtil.isInt(this.left.Text.ToString())) {
                MessageBox.Show("左边距请填写整数；");
            } else if (string.IsNullOrWhiteSpace(this.top.Text.ToString())) {
                MessageBox.Show("请填写上边距；");
            } else if (!DataUtil.isInt(this.top.Text.ToString())) {
                MessageBox.Show("上边距请填写整数；");
            } else if (string.IsNullOrWhiteSpace(this.opacity.Text.ToString())) {
                MessageBox.Show("请填写透明度；");
            } else if (!DataUtil.isInt(this.opacity.Text.ToString())) {
                MessageBox.Show("透明度请填写整数；");
            } else {
                int opacityPercent = Convert.ToInt32(this.opacity.Text.ToString());
                // Opacity is entered as a percentage: 0 and 100 pass, while -1 or 101 shows a
                // message and leaves the window open.
                if (opacityPercent < 0 || opacityPercent > 100) {
                    MessageBox.Show("透明度为0-100内的整数；");
                } else {
                    // Reloads the record by id and changes only the five edited numbers, so its
                    // other fields are saved as stored.
                    DControl ctl = this.dControlBll.get(this.currDControl.id);
                    ctl.width = int.Parse(this.width.Text);
                    ctl.height = int.Parse(this.height.Text);
                    ctl.left = int.Parse(this.left.Text);
                    ctl.top = int.Parse(this.top.Text);
                    ctl.opacity = int.Parse(this.opacity.Text);
                    this.dControlBll.update(ctl);
                    this.currDControl = ctl;
                    this.currElement.Tag = this.currDControl;
                    SexRadio sexRadio = (SexRadio)this.currElement;
                    sexRadio.Width = this.currDControl.width;
                    sexRadio.Height = this.currDControl.height;
                    // Position is applied as left and top margins, with right and bottom at zero.
                    sexRadio.Margin = new Thickness(this.currDControl.left, this.currDControl.top, 0.0, 0.0);
                    // Converts the percentage to the 0 to 1 range, e.g. 50 becomes 0.5; dividing
                    // by 100.0 keeps the fraction that integer division would drop.
                    sexRadio.Opacity = this.currDControl.opacity / 100.0;
                    this.editing.updateEditingBorder(ctl);
                    base.Close();
                }
            }
        }
    }
}
