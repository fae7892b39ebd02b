/*
 * Edits the position, size, opacity, rotation and corner radius of a photo-area element on the
 * design canvas. The constructor takes the DControl held in the element's Tag and fills the text
 * boxes from it. On submit the fields are validated one by one, and the record is reloaded by id,
 * overwritten with the typed values and saved. The Tag, the on-canvas PhotoArea and the editing
 * object then all receive the saved record before the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Model;
using Bll;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditPhotoAreaAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditPhotoAreaAttrWindow : Window
    {
        /// <summary>
        /// Business-layer helpers created per window; dControlBll reloads and saves the control
        /// record on submit.
        /// </summary>
        DControlBll dControlBll = new DControlBll();
        StorageImageBll storageImageBll = new StorageImageBll();

        /// <summary>
        /// Working copy of the control; it starts as the element's Tag and is replaced by the
        /// freshly saved record on submit.
        /// </summary>
        private DControl currDControl;
        private FrameworkElement currElement;
        private manage.Editing editing;

        public EditPhotoAreaAttrWindow(manage.Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; // 设置窗体居中

            this.editing = editing;
            this.currElement = currElement;
            // The element's Tag must hold a DControl, or this cast throws before the window is
            // shown.
            this.currDControl = (DControl)currElement.Tag;

            init(currDControl);
        }

        private void init(DControl ctl)
        {
            // storageImage may be null when no storage record matches; the ?. below then passes
            // null instead of throwing.
            StorageImage storageImage = storageImageBll.get(ctl.storageId);
            string imgUrl = Common.FileUtil.notExistsShowDefault(storageImage?.url, Common.Data.Params.ImageNotExists);

            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            // idx is only displayed in a label, and Submit never writes it back.
            this.idx.Content = ctl.idx.ToString();
            this.rotateAngle.Text = ctl.rotateAngle.ToString();
            this.radius.Text = ctl.radius.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Each field is checked for presence and then for integer form. The first failure
            // shows a message and returns, so nothing is saved until every check passes. isInt
            // must run before the Convert and int.Parse calls below, which would throw on text
            // such as "12a".
            if (string.IsNullOrWhiteSpace(this.width.Text)) { MessageBox.Show("请填写宽度；"); return; }
            if (!Common.DataUtil.isInt(this.width.Text.ToString())) { MessageBox.Show("宽度必须是整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.height.Text.ToString())) { MessageBox.Show("请填写高度；"); return; }
            if (!Common.DataUtil.isInt(this.height.Text.ToString())) { MessageBox.Show("高度必须是整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.left.Text.ToString())) { MessageBox.Show("请填写左边距；"); return; }
            if (!Common.DataUtil.isInt(this.left.Text.ToString())) { MessageBox.Show("左边距请填写整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.top.Text.ToString())) { MessageBox.Show("请填写上边距；"); return; }
            if (!Common.DataUtil.isInt(this.top.Text.ToString())) { MessageBox.Show("上边距请填写整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.opacity.Text.ToString())) { MessageBox.Show("请填写透明度；"); return; }
            if (!Common.DataUtil.isInt(this.opacity.Text.ToString())) { MessageBox.Show("透明度请填写整数；"); return; }
            int opacity = Convert.ToInt32(this.opacity.Text.ToString());
            // The range is inclusive: "0" and "100" pass, while "150" passes isInt but stops here.
            if (opacity < 0 || opacity > 100) { MessageBox.Show("透明度为0-100内的整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.rotateAngle.Text)) { MessageBox.Show("请填写旋转角度；"); return; }
            if (!Common.DataUtil.isInt(this.rotateAngle.Text.ToString())) { MessageBox.Show("旋转角度必须是整数；"); return; }
            int rotateAngle = Convert.ToInt32(this.rotateAngle.Text.ToString());
            // Both 0 and 360 are accepted; "361" shows the message and nothing is saved.
            if (rotateAngle < 0 || rotateAngle > 360) { MessageBox.Show("旋转角度为0-360内的整数；"); return; }

            if (string.IsNullOrWhiteSpace(this.radius.Text)) { MessageBox.Show("请填写圆角；"); return; }
            if (!Common.DataUtil.isInt(this.radius.Text.ToString())) { MessageBox.Show("圆角必须是整数；"); return; }

            // The record is reloaded by id, so fields that are not on this form come from the
            // stored record and only the seven fields below are overwritten.
            DControl dControl = dControlBll.get(currDControl.id);
            dControl.width = int.Parse(this.width.Text);
            dControl.height = int.Parse(this.height.Text);
            dControl.left = int.Parse(this.left.Text);
            dControl.top = int.Parse(this.top.Text);
            dControl.opacity = int.Parse(this.opacity.Text);
            dControl.rotateAngle = int.Parse(this.rotateAngle.Text);
            dControl.radius = int.Parse(this.radius.Text);
            dControlBll.update(dControl);
            this.currDControl = dControl;
            // Replacing the Tag lets the next editor opened on this element start from the saved
            // values.
            this.currElement.Tag = this.currDControl;

            // This window expects the element to be a PhotoArea; any other element type makes this
            // cast throw.
            Common.control.PhotoArea photoArea = (Common.control.PhotoArea)this.currElement;
            photoArea.updateElemenAttr(this.currDControl);
            // The editing object also receives the saved record, after the element itself has been
            // updated.
            this.editing.updateEditingBorder(this.currDControl);

            this.Close();
        }
    }
}
