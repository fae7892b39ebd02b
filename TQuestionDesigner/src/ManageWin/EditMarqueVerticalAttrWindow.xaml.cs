/*
 * Edits the display attributes of a vertical marquee image control on the design canvas, showing
 * changes live and saving them on submit. The constructor takes the DControl held in the element's
 * Tag, counts that control's carousel images by id and fills the form. While the window is open,
 * each left mouse press rebuilds a DControl from the form and applies it to the element without
 * storing it. Submit checks the text fields, reloads the record by id, overwrites it, stores it
 * and puts it back in the Tag before closing. Closing always reapplies currDControl, so a preview
 * that was never submitted does not stay on the canvas.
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
    /// EditMarqueVerticalAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditMarqueVerticalAttrWindow : Window
    {
        /// <summary>
        /// Last saved state of the control. The close handler reapplies it, and it only changes
        /// after a successful Submit.
        /// </summary>
        private DControl currDControl;
        /// <summary>
        /// Canvas element being edited. Its Tag must hold a DControl and the element must be a
        /// MarqueVertical, because the constructor, preview and close handler cast to these types.
        /// </summary>
        private readonly FrameworkElement currElement;
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        /// <summary>
        /// Editor whose selection border is refreshed from the final control state when the window
        /// closes.
        /// </summary>
        private readonly Editing editing;
        public EditMarqueVerticalAttrWindow(Editing editing, FrameworkElement currElement)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            // The image list is read once, only to show how many images the control has. The count
            // is not refreshed while the window is open.
            List<TurnPictureImagesDto> list = turnPictureImagesBll.getByDControlId(currDControl.id);
            loadPageData(currDControl, list);


            // Closed fires both when Submit calls Close and when the user dismisses the window, so
            // This_Close runs in either case.
            this.Closed += new EventHandler(This_Close);
        }
        private void This_Close(object sender, EventArgs e)
        {
            // Reapplies currDControl to the element. After a Submit this is the saved record;
            // otherwise it is the state from when the window opened, which undoes any preview.
            MarqueVertical marqueVertical = (MarqueVertical)this.currElement;
            marqueVertical.updateElementAttr(currDControl, true);
            editing.updateEditingBorder(currDControl);
        }
        private void loadPageData(DControl ctl, List<TurnPictureImagesDto> list)
        {
            this.imageNum.Text = list.Count.ToString() + "张";
            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.turnPictureSpeed.Text = ctl.turnPictureSpeed.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            this.idx.Content = ctl.idx.ToString();
            this.rowNum.Text = ctl.rowNum.ToString();
            this.spacing.Text = ctl.spacing.ToString();
            this.isClickShow.IsChecked = ctl.isClickShow;
            this.isNotShowImagesPoint.IsChecked = ctl.isNotShowImagesPoint;
            this.isDialogFlyScreen.IsChecked = ctl.isDialogFlyScreen;
            this.isFlyScreen.IsChecked = ctl.isFlyScreen;
            this.autoplay.IsChecked = ctl.autoplay;
            this.loop.IsChecked = ctl.loop;
            this.radius.Text = ctl.radius.ToString();
            this.isLocked.IsChecked = ctl.isLocked;
            this.rotateAngle.Text = ctl.rotateAngle.ToString();
            this.isScrollDown.IsChecked = ctl.isScrollDown;
            // From here on, every left mouse press anywhere in the window, including on the Submit
            // button, re-renders the element from the form before the click itself is handled.
            this.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this_PreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// Live preview. It reads every field as typed, without the checks Submit makes, and
        /// applies the result to the element only. Nothing is stored and currDControl is left as it
        /// was.
        /// </summary>
        private void this_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int turnPictureSpeed = DataUtil.ToInt(this.turnPictureSpeed.Text.ToString());
            // A non-positive speed is replaced by 8, the same as in Submit. For example, 0 or -3
            // both preview as 8.
            if (turnPictureSpeed <= 0)
            {
                turnPictureSpeed = 8;//轮播 marquee
            }
            int width = DataUtil.ToInt(this.width.Text.ToString());
            int height = DataUtil.ToInt(this.height.Text.ToString());
            int left = DataUtil.ToInt(this.left.Text.ToString());
            int top = DataUtil.ToInt(this.top.Text.ToString());
            bool autoplay = this.autoplay.IsChecked.Value;
            bool loop = this.loop.IsChecked.Value;
            bool isClickShow = this.isClickShow.IsChecked.Value;
            // Opacity and rotation angle are read by helpers that take the text box itself. Submit
            // does not check either field.
            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);
            bool isNotShowImagesPoint = this.isNotShowImagesPoint.IsChecked.Value;
            bool isDialogFlyScreen = this.isDialogFlyScreen.IsChecked.Value;
            bool isFlyScreen = this.isFlyScreen.IsChecked.Value;
            int radius = DataUtil.ToInt(this.radius.Text.ToString());
            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            int rowNum = DataUtil.ToInt(this.rowNum.Text.ToString());
            int spacing = DataUtil.ToInt(this.spacing.Text.ToString());
            bool isLocked = this.isLocked.IsChecked.Value;
            bool isScrollDown = this.isScrollDown.IsChecked.Value;
            // Starts from a DControl built from currDControl, so fields this form does not edit
            // keep their current values in the preview.
            DControl dControl = Common.util.DControlUtil.createFrom(currDControl);
            dControl.width = width;
            dControl.height = height;
            dControl.left = left;
            dControl.top = top;
            dControl.autoplay = autoplay;
            dControl.loop = loop;
            dControl.turnPictureSpeed = turnPictureSpeed;
            dControl.rowNum = rowNum;
            dControl.isClickShow = isClickShow;
            dControl.opacity = opacity;
            dControl.isNotShowImagesPoint = isNotShowImagesPoint;
            dControl.isDialogFlyScreen = isDialogFlyScreen;
            dControl.isFlyScreen = isFlyScreen;
            dControl.radius = radius;
            dControl.isLocked = isLocked;
            dControl.rotateAngle = rotateAngle;
            dControl.spacing = spacing;
            dControl.isScrollDown = isScrollDown;
            MarqueVertical marqueVertical = (MarqueVertical)this.currElement;
            marqueVertical.updateElementAttr(dControl, true);

        }

        /// <summary>
        /// Checks width, height, left, top, speed, visible image count, spacing and radius, in that
        /// order. The first field that is blank or not a valid number shows a message and returns,
        /// and nothing is saved.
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

            if (string.IsNullOrWhiteSpace(this.turnPictureSpeed.Text.ToString()))
            {
                MessageBox.Show("请填写自动切换速度；");
                return;
            }
            else
            {
                // Speed is the only field accepted as any number rather than an integer. It is
                // then read through DataUtil.ToInt below.
                bool isSpeed = DataUtil.IsDouble(this.turnPictureSpeed.Text.ToString());
                if (!isSpeed)
                {
                    MessageBox.Show("自动切换速度请填写数字；");
                    return;
                }
            }
            if (string.IsNullOrWhiteSpace(rowNum.Text.ToString()))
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

            if (string.IsNullOrWhiteSpace(spacing.Text.ToString()))
            {
                MessageBox.Show("请填写间距；");
                return;
            }
            else
            {
                bool isSpacing = DataUtil.isInt(this.spacing.Text.ToString());
                if (!isSpacing)
                {
                    MessageBox.Show("间距请填写整数；");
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

            // Opacity and rotation are read through the same helpers the preview uses, and the
            // same speed fallback applies, so a submitted value matches what was last previewed.
            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);
            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            int turnPictureSpeed = DataUtil.ToInt(this.turnPictureSpeed.Text.ToString());
            if(turnPictureSpeed <= 0)
            {
                turnPictureSpeed = 8;//轮播 marquee
            }
            // Reloads the stored record by id rather than editing currDControl. Only the fields
            // set below change in what is saved.
            DControl model = dControlBll.get(currDControl.id);
            // int.Parse relies on the isInt checks above having already accepted these texts.
            model.width = int.Parse(this.width.Text);
            model.height = int.Parse(this.height.Text);
            model.left = int.Parse(this.left.Text);
            model.top = int.Parse(this.top.Text);
            model.turnPictureSpeed = turnPictureSpeed;
            model.opacity = opacity;
            model.rowNum = int.Parse(this.rowNum.Text);
            model.spacing = int.Parse(this.spacing.Text);
            model.isClickShow = this.isClickShow.IsChecked.Value;
            model.isNotShowImagesPoint = this.isNotShowImagesPoint.IsChecked.Value;
            model.isDialogFlyScreen = this.isDialogFlyScreen.IsChecked.Value;
            model.isFlyScreen = this.isFlyScreen.IsChecked.Value;
            model.autoplay = this.autoplay.IsChecked.Value;
            model.loop = this.loop.IsChecked.Value;
            model.radius = int.Parse(this.radius.Text);
            model.isLocked = this.isLocked.IsChecked.Value;
            model.rotateAngle = rotateAngle;
            model.isScrollDown = this.isScrollDown.IsChecked.Value;
            // Stores the record first, then points currDControl and the Tag at it. Close then
            // triggers This_Close, which applies the saved record and refreshes the editing
            // border.
            dControlBll.update(model);
            currDControl = model;
            currElement.Tag = currDControl;
            this.Close();
        }
    }
}
