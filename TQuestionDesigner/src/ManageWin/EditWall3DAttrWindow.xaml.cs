/*
 * Edits the attributes of a 3D wall image control, using the same open, preview, submit and close
 * flow as the vertical marquee editor. This form also has an aspect percentage field and two combo
 * boxes, light and showPart, which start from the control's current values. Each left mouse press
 * in the window previews the form on the Wall3D element without saving. Submit checks width,
 * height, left, top, visible count and radius, then stores a record reloaded by id. Closing
 * reapplies currDControl, so only a submitted state stays on the canvas.
 */
using Bll;
using Common;
using Common.control;
using Model;
using Model.dto;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditWall3DAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditWall3DAttrWindow : Window
    {
        /// <summary>
        /// Saved state of the control. It is replaced only after a successful Submit and is
        /// reapplied when the window closes.
        /// </summary>
        private DControl currDControl;
        private readonly FrameworkElement currElement;
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        private readonly Editing editing;
        /// <summary>
        /// The element's Tag must hold a DControl, and the element must be a Wall3D for the casts
        /// in the preview and close handlers.
        /// </summary>
        public EditWall3DAttrWindow(Editing editing, FrameworkElement currElement)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            // The images are only counted, for display. The list is not refreshed later.
            List<TurnPictureImagesDto> list = turnPictureImagesBll.getByDControlId(currDControl.id);
            loadPageData(currDControl, list);


            // Closed fires both after Submit's Close call and when the user dismisses the window,
            // so This_Close runs either way.
            this.Closed += new EventHandler(This_Close);
        }
        private void This_Close(object sender, EventArgs e)
        {
            // Reapplying currDControl discards preview changes when Submit was not used, then
            // refreshes the editor's border from it.
            Wall3D wall3D = (Wall3D)this.currElement;
            wall3D.updateElementAttr(currDControl, true);
            editing.updateEditingBorder(currDControl);
        }
        private void loadPageData(DControl ctl, List<TurnPictureImagesDto> list)
        {
            this.imageNum.Text = list.Count.ToString() + "张";
            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            this.idx.Content = ctl.idx.ToString();
            this.rowNum.Text = ctl.rowNum.ToString();
            this.heightWidthPercent.Text = ctl.heightWidthPercent.ToString();
            this.isClickShow.IsChecked = ctl.isClickShow;
            this.isDialogFlyScreen.IsChecked = ctl.isDialogFlyScreen;
            this.autoplay.IsChecked = ctl.autoplay;
            this.radius.Text = ctl.radius.ToString();
            this.isLocked.IsChecked = ctl.isLocked;
            this.rotateAngle.Text = ctl.rotateAngle.ToString();
            this.turnPictureSpeed.Text = ctl.turnPictureSpeed.ToString();
            // The combo boxes start at the control's current light and showPart values. The
            // preview and Submit read them back as a string and an int respectively.
            Common.util.ComboBoxUtil.initComboBox(light, currDControl.light);
            Common.util.ComboBoxUtil.initComboBox(showPart, currDControl.showPart);
            // Every left mouse press in the window, including on the Submit button, runs a preview
            // first.
            this.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this_PreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// Preview built from the same fields and floors as Submit but without its checks, applied
        /// to the element only. currDControl and storage are untouched.
        /// </summary>
        private void this_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int width = DataUtil.ToInt(this.width.Text.ToString());
            int height = DataUtil.ToInt(this.height.Text.ToString());
            int left = DataUtil.ToInt(this.left.Text.ToString());
            int top = DataUtil.ToInt(this.top.Text.ToString());
            bool autoplay = this.autoplay.IsChecked.Value;
            bool isClickShow = this.isClickShow.IsChecked.Value;
            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);
            bool isDialogFlyScreen = this.isDialogFlyScreen.IsChecked.Value;
            int radius = DataUtil.ToInt(this.radius.Text.ToString());
            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            bool isLocked = this.isLocked.IsChecked.Value;
            int rowNum = DataUtil.ToInt(this.rowNum.Text.ToString());
            // Preview clamps visible count to at least 3, e.g. typing 1 previews with 3, as Submit
            // saves it.
            if (rowNum < 3) rowNum = 3;
            int heightWidthPercent = DataUtil.ToInt(this.heightWidthPercent.Text.ToString());
            // The aspect percentage is held at 1 or more, as in Submit. For example, 0 or -5
            // becomes 1.
            if (heightWidthPercent < 1) heightWidthPercent = 1; 
            // Speed is taken as read here, with no lower bound.
            int turnPictureSpeed = DataUtil.ToInt(this.turnPictureSpeed.Text.ToString());
            int showPart = Common.util.ComboBoxUtil.getIntValue(this.showPart);
            string vlight = Common.util.ComboBoxUtil.getStringValue(this.light);
            // Starting from currDControl keeps fields this form does not edit at their current
            // values.
            DControl dControl = Common.util.DControlUtil.createFrom(currDControl);
            dControl.width = width;
            dControl.height = height;
            dControl.left = left;
            dControl.top = top;
            dControl.autoplay = autoplay;
            dControl.isClickShow = isClickShow;
            dControl.opacity = opacity;
            dControl.isDialogFlyScreen = isDialogFlyScreen;
            dControl.radius = radius;
            dControl.rotateAngle = rotateAngle;
            dControl.rowNum = rowNum;
            dControl.heightWidthPercent = heightWidthPercent;
            dControl.isLocked = isLocked;
            dControl.light = vlight;
            dControl.turnPictureSpeed = turnPictureSpeed;
            dControl.showPart = showPart;
            Wall3D wall3D = (Wall3D)this.currElement;
            wall3D.updateElementAttr(dControl, true);

        }

        /// <summary>
        /// Checks width, height, left, top, visible image count and radius in order, stopping at
        /// the first blank or non-integer field with a message. Aspect percentage, speed, opacity,
        /// rotation and the combo boxes are not checked.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            string widthText = DataUtil.ToString(this.width.Text.ToString());
            if (string.IsNullOrWhiteSpace(widthText))
            {
                MessageBox.Show("请填写宽度；");
                return;
            }
            else
            {
                bool isWidth = DataUtil.isInt(this.width.Text.ToString());
                if (!isWidth)
                {
                    MessageBox.Show("宽度必须是整数；");
                    return;
                }
            }
            string heightText = DataUtil.ToString(this.height.Text.ToString());
            if (string.IsNullOrWhiteSpace(heightText))
            {
                MessageBox.Show("请填写高度；");
                return;
            }
            else
            {
                bool isHeight = DataUtil.isInt(this.height.Text.ToString());
                if (!isHeight)
                {
                    MessageBox.Show("高度必须是整数；");
                    return;
                }
            }

            string leftText = DataUtil.ToString(this.left.Text.ToString());
            if (string.IsNullOrWhiteSpace(leftText))
            {
                MessageBox.Show("请填写左边距；");
                return;
            }
            else
            {
                bool isLeft = DataUtil.isInt(this.left.Text.ToString());
                if (!isLeft)
                {
                    MessageBox.Show("左边距请填写整数；");
                    return;
                }
            }

            string topText = DataUtil.ToString(this.top.Text.ToString());
            if (string.IsNullOrWhiteSpace(topText))
            {
                MessageBox.Show("请填写上边距；");
                return;
            }
            else
            {
                bool isTop = DataUtil.isInt(this.top.Text.ToString());
                if (!isTop)
                {
                    MessageBox.Show("上边距请填写整数；");
                    return;
                }
            }

            string rowNumText = DataUtil.ToString(this.rowNum.Text.ToString());
            if (string.IsNullOrWhiteSpace(rowNumText))
            {
                MessageBox.Show("请填写可见图片数量；");
                return;
            }
            else
            {
                bool isRowNum = DataUtil.isInt(this.rowNum.Text.ToString());
                if (!isRowNum)
                {
                    MessageBox.Show("可见图片数量请填写整数；");
                    return;
                }
            }

            string radiusText = DataUtil.ToString(this.radius.Text);
            if (string.IsNullOrWhiteSpace(radiusText))
            {
                MessageBox.Show("请填写圆角；");
                return;
            }
            else
            {
                bool isRadius = DataUtil.isInt(this.radius.Text.ToString());
                if (!isRadius)
                {
                    MessageBox.Show("圆角必须是整数；");
                    return;
                }
            }

            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);
            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            // Uses the same floor as the preview: a count below 3 is stored as 3, so 2 becomes 3
            // and 0 becomes 3.
            int rowNum = DataUtil.ToInt(this.rowNum.Text.ToString());
            if (rowNum < 3)
            {
                rowNum = 3;
            }
            // The aspect percentage gets the preview's floor of 1 before it is saved.
            int heightWidthPercent = DataUtil.ToInt(this.heightWidthPercent.Text.ToString());
            if (heightWidthPercent < 1) heightWidthPercent = 1; 
            int turnPictureSpeed = DataUtil.ToInt(this.turnPictureSpeed.Text);
            int showPart = Common.util.ComboBoxUtil.getIntValue(this.showPart);
            string vlight = Common.util.ComboBoxUtil.getStringValue(this.light);
            // Reloads the record by id, so the stored record, not the object in the Tag, receives
            // the edits.
            DControl model = dControlBll.get(currDControl.id);
            // int.Parse relies on the isInt checks above having already accepted these texts.
            model.width = int.Parse(this.width.Text);
            model.height = int.Parse(this.height.Text);
            model.left = int.Parse(this.left.Text);
            model.top = int.Parse(this.top.Text);
            model.opacity = opacity;
            model.rowNum = rowNum;
            model.heightWidthPercent = heightWidthPercent;
            model.isClickShow = this.isClickShow.IsChecked.Value;
            model.isDialogFlyScreen = this.isDialogFlyScreen.IsChecked.Value;
            model.autoplay = this.autoplay.IsChecked.Value;
            model.radius = int.Parse(this.radius.Text);
            model.isLocked = this.isLocked.IsChecked.Value;
            model.rotateAngle = rotateAngle;
            model.light = vlight;
            model.turnPictureSpeed = turnPictureSpeed;
            model.showPart = showPart;
            // Saves the record, then points currDControl and the Tag at it before closing, so
            // This_Close applies exactly what was stored.
            dControlBll.update(model);
            currDControl = model;
            currElement.Tag = currDControl;
            this.Close();
        }
    }
}
