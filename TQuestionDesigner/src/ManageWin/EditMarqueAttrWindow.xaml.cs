/*
 * Edits the attributes of one image-scrolling element on the design surface. The constructor takes
 * the element's control data from its Tag, counts its images through turnPictureImagesBll and
 * fills the form. Each left-mouse press in the window reads every field into a control built from
 * currDControl and redraws the element as a preview, without calling dControlBll.update. Submit
 * validates the text fields, reloads the stored record by id, writes the form values into it,
 * saves it, and puts it into currDControl and the element's Tag before closing. Any close redraws
 * the element from currDControl and refreshes the editing border.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Microsoft.Win32;
using Bll;
using Model;
using Model.dto;
using TQuestionDesigner.manage;
using System.Windows.Threading;
using Microsoft.VisualBasic;
using Common.control; 

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditMarqueAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditMarqueAttrWindow : Window
    {
        /// <summary>
        /// Control data the window edits. It holds the state at opening until Submit replaces it
        /// with the saved record, and the Closed handler redraws the element from it.
        /// </summary>
        DControl currDControl = null;

        /// <summary>
        /// Element being edited. Its Tag must hold a DControl, and the element itself is cast to
        /// Marque for every redraw.
        /// </summary>
        readonly FrameworkElement currElement;
        readonly DControlBll dControlBll = new DControlBll();
        readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        /// <summary>
        /// Used only when the window closes, to refresh the selection border around the element.
        /// </summary>
        readonly Editing editing;
        public EditMarqueAttrWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.editing = editing;
            this.currElement = currElement;
            // The cast throws if the element's Tag is not a DControl, so the window cannot open
            // for any other element.
            currDControl = (Model.DControl)currElement.Tag;

            // Only the number of entries in this list is used, as the image count shown in the
            // form.
            List<TurnPictureImagesDto> turnPictureImagesDtos = turnPictureImagesBll.getByDControlId(currDControl.id);
            loadPageData(currDControl, turnPictureImagesDtos);

            // Hooked to Closed rather than to a button, so the redraw also happens when the window
            // is closed without submitting.
            this.Closed += new EventHandler(This_Close);
        }

        private void This_Close(object sender, EventArgs e)
        {
            Marque marque = (Marque)currElement;
            // Passing currDControl means an unsubmitted close replaces the preview with the data
            // as it stood at opening. After Submit it draws the saved record.
            marque.updateElementAttr(currDControl, true);

            editing.updateEditingBorder(currDControl);
        }

        void loadPageData(DControl ctl, List<TurnPictureImagesDto> list)
        {
            // The count is shown as text with a unit suffix. It is not read back anywhere in this
            // window.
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
            this.isShowImagesTitle.IsChecked = ctl.isShowImagesTitle;

            Common.util.FontUtil.loadFontFamily(this.fontFamily);
            // Font size and line height are shown with a unit suffix appended. They are read back
            // through the FontUtil combo-box helpers.
            this.fontSize.Text = currDControl.fontSize.ToString() + "像素";
            this.fontFamily.Text = currDControl.fontFamily;
            this.fontLineHeight.Text = currDControl.fontLineHeight.ToString() + "像素";
            // The Tag keeps the colour as six hex digits without '#', and '#' is added only to
            // build the brush. An empty colour falls back to black: Tag "000000", brush "#000000".
            // A stored "FF0000" gives Tag "FF0000" and brush "#FF0000".
            if (string.IsNullOrWhiteSpace(currDControl.fontColor))
            {
                fontColor.Tag = "000000";
                fontColor.Background = (Brush)new BrushConverter().ConvertFromString("#000000");
            }
            else
            {
                fontColor.Tag = currDControl.fontColor;
                fontColor.Background = (Brush)new BrushConverter().ConvertFromString("#" + currDControl.fontColor);
            }
            // Only the exact string "Bold" checks the box. Any other value, including null or
            // "bold", leaves it unchecked.
            if (currDControl.fontWeight == "Bold")
            {
                fontWeight.IsChecked = true;
            }
            else
            {
                fontWeight.IsChecked = false;
            }
            Common.util.FontUtil.loadComboBox(this.fontTextAlignment, currDControl.fontTextAlignment);

            // The preview handler is attached here, and loadPageData runs once, from the
            // constructor. It is a Preview event, so it fires on every left press anywhere in the
            // window.
            this.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this_PreviewMouseLeftButtonDown);

            this.isScrollDown.IsChecked = ctl.isScrollDown;
        }

        private void this_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The preview reads the fields as they stand when the button goes down, so a change
            // made by this same click appears only on the next press. A speed of zero or below,
            // for example "0" or "-3", becomes 8, the same rule Submit uses.
            int speed = Common.DataUtil.ToInt(this.turnPictureSpeed.Text.ToString());
            if (speed <= 0)
            {
                speed = 8;
            }
            int width = Common.DataUtil.ToInt(this.width.Text.ToString());
            int height = Common.DataUtil.ToInt(this.height.Text.ToString());
            int left = Common.DataUtil.ToInt(this.left.Text.ToString());
            int top = Common.DataUtil.ToInt(this.top.Text.ToString());

            // IsChecked is a nullable bool, and these casts throw if a checkbox is ever in its
            // indeterminate state.
            bool autoplay = (bool)this.autoplay.IsChecked;
            bool loop = (bool)this.loop.IsChecked;
            bool isClickShow = (bool)this.isClickShow.IsChecked;
            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);

            bool isNotShowImagesPoint = (Boolean)this.isNotShowImagesPoint.IsChecked;
            bool isDialogFlyScreen = (Boolean)this.isDialogFlyScreen.IsChecked;
            bool isFlyScreen = (Boolean)this.isFlyScreen.IsChecked;
            int radius = Common.DataUtil.ToInt(this.radius.Text);

            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            int rowNum = Common.DataUtil.ToInt(this.rowNum.Text.ToString());
            int spacing = Common.DataUtil.ToInt(this.spacing.Text.ToString());

            bool isLocked = (Boolean)this.isLocked.IsChecked;

            string fontColor = Common.util.FontUtil.getFontColorOfButton(this.fontColor, "000000");
            int fontSize = Common.util.FontUtil.getFontSizeOfComboBox(this.fontSize, 24);
            int fontLineHeight = Common.util.FontUtil.getFontLineHeightOfComboBox(this.fontLineHeight, 24);
            int fontTextAlignment = Common.util.FontUtil.getFontTextAlignmentOfComboBox(this.fontTextAlignment);
            string fontFamily = this.fontFamily.Text;
            string fontWeight = Common.util.FontUtil.getFontWeightOfCheckBox(this.fontWeight);
            bool isShowImagesTitle = (bool)this.isShowImagesTitle.IsChecked;
            bool isScrollDown = (bool)this.isScrollDown.IsChecked;

            // Starting from currDControl carries over every field this form does not edit. Only
            // the values assigned below differ from it.
            DControl dc = Common.util.DControlUtil.createFrom(currDControl);
            dc.width = width;
            dc.height = height;
            dc.left = left;
            dc.top = top;
            dc.autoplay = autoplay;
            dc.loop = loop;
            dc.turnPictureSpeed = speed;
            dc.rowNum = rowNum;
            dc.isClickShow = isClickShow;
            dc.opacity = opacity;
            dc.isNotShowImagesPoint = isNotShowImagesPoint;
            dc.isDialogFlyScreen = isDialogFlyScreen;
            dc.isFlyScreen = isFlyScreen;
            dc.radius = radius;
            dc.isLocked = isLocked;
            dc.rotateAngle = rotateAngle;
            dc.spacing = spacing;

            dc.fontColor = fontColor;
            dc.fontSize = fontSize;
            dc.fontLineHeight = fontLineHeight;
            dc.fontTextAlignment = fontTextAlignment;
            dc.fontFamily = fontFamily;
            dc.fontWeight = fontWeight;
            dc.isShowImagesTitle = isShowImagesTitle;
            dc.isScrollDown = isScrollDown;

            Marque marque = (Marque)currElement;
            // The redraw uses dc only. currDControl and the database keep their earlier values, so
            // this preview is undone on close unless Submit runs.
            marque.updateElementAttr(dc, true);
        }

        /// <summary>
        /// Each text field is checked in turn, first for blank and then for format. The first
        /// failure shows a message and returns before anything is read or saved.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.width.Text))
            {
                MessageBox.Show("请填写宽度；");
                return;
            }
            if (!Common.DataUtil.isInt(this.width.Text.ToString()))
            {
                MessageBox.Show("宽度必须是整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.height.Text.ToString()))
            {
                MessageBox.Show("请填写高度；");
                return;
            }
            if (!Common.DataUtil.isInt(this.height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");
                return;
            }
            if (!Common.DataUtil.isInt(this.left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");
                return;
            }
            if (!Common.DataUtil.isInt(this.top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.turnPictureSpeed.Text.ToString()))
            {
                MessageBox.Show("请填写自动切换速度；");
                return;
            }
            // Speed is checked only as a number, not as an integer, and is converted with ToInt
            // below.
            if (!Common.DataUtil.IsDouble(this.turnPictureSpeed.Text.ToString()))
            {
                MessageBox.Show("自动切换速度请填写数字；");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.rowNum.Text.ToString()))
            {
                MessageBox.Show("请填写可见图片数量；");
                return;
            }
            if (!Common.DataUtil.isInt(this.rowNum.Text.ToString()))
            {
                MessageBox.Show("可见图片数量请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(this.spacing.Text.ToString()))
            {
                MessageBox.Show("请填写间距；");
                return;
            }
            if (!Common.DataUtil.isInt(this.spacing.Text.ToString()))
            {
                MessageBox.Show("间距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(this.radius.Text))
            {
                MessageBox.Show("请填写圆角；");
                return;
            }
            if (!Common.DataUtil.isInt(radius.Text.ToString()))
            {
                MessageBox.Show("圆角必须是整数；");
                return;
            }

            // Opacity and rotation angle are not checked above. Their values come entirely from
            // the FontUtil helpers.
            int opacity = Common.util.FontUtil.getOpacityOfTextBox(this.opacity);
            int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);

            // Same fallback as the preview: a speed of zero or below is stored as 8.
            int speed = Common.DataUtil.ToInt(this.turnPictureSpeed.Text.ToString());
            if (speed <= 0)
            {
                speed = 8;
            }
            int fontSize = Common.util.FontUtil.getFontSizeOfComboBox(this.fontSize, 24);
            int fontLineHeight = Common.util.FontUtil.getFontLineHeightOfComboBox(this.fontLineHeight, 24);
            string fontFamily = this.fontFamily.Text;
            string fontWeight = Common.util.FontUtil.getFontWeightOfCheckBox(this.fontWeight);
            string fontColor = Common.util.FontUtil.getFontColorOfButton(this.fontColor, "000000");
            int fontTextAlignment = Common.util.FontUtil.getFontTextAlignmentOfComboBox(this.fontTextAlignment);

            // The record is reloaded by id, so fields this form does not edit come from storage,
            // not from any preview copy.
            DControl dc = dControlBll.get(currDControl.id);
            // These parses apply to fields that passed the isInt checks above.
            dc.width = int.Parse(this.width.Text.ToString());
            dc.height = int.Parse(this.height.Text.ToString());
            dc.left = int.Parse(this.left.Text.ToString());
            dc.top = int.Parse(this.top.Text.ToString());
            dc.turnPictureSpeed = speed;
            dc.opacity = opacity;
            dc.rowNum = int.Parse(this.rowNum.Text.ToString());
            dc.spacing = int.Parse(this.spacing.Text.ToString());
            dc.isClickShow = (Boolean)this.isClickShow.IsChecked;
            dc.isNotShowImagesPoint = (Boolean)isNotShowImagesPoint.IsChecked;
            dc.isDialogFlyScreen = (Boolean)isDialogFlyScreen.IsChecked;
            dc.isFlyScreen = (Boolean)isFlyScreen.IsChecked;
            dc.autoplay = (Boolean)this.autoplay.IsChecked;
            dc.loop = (Boolean)this.loop.IsChecked;
            dc.radius = int.Parse(this.radius.Text.ToString());
            dc.isLocked = (Boolean)this.isLocked.IsChecked;
            dc.rotateAngle = rotateAngle;
            dc.fontFamily = fontFamily;
            dc.fontSize = fontSize;
            dc.fontLineHeight = fontLineHeight;
            dc.fontColor = fontColor;
            dc.fontWeight = fontWeight;
            dc.fontTextAlignment = fontTextAlignment;
            dc.isShowImagesTitle = (Boolean)this.isShowImagesTitle.IsChecked;
            dc.isScrollDown = (bool)this.isScrollDown.IsChecked;
            dControlBll.update(dc);
            // currDControl and the Tag are replaced before Close, because the Closed handler
            // redraws from currDControl, and later edits read the data from the Tag.
            currDControl = dc;
            currElement.Tag = currDControl;

            this.Close();
        }

        private void fontColor_Click(object sender, RoutedEventArgs e)
        {
            // The dialog instance is shared through App, so the options set here stay on it for
            // every later use.
            System.Windows.Forms.ColorDialog colorDialog = App.colorDialog;
            colorDialog.AllowFullOpen = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;

            //设置起始颜色为粉色System.Drawing.Color.Pink 
            colorDialog.Color = System.Drawing.Color.Pink;
            // Cancelling leaves the button's Tag and background unchanged.
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            System.Drawing.Color color = colorDialog.Color;
            // The hex string joins the R, G and B parts in that order without '#', the same format
            // loadPageData stores in the Tag.
            string colorHex = Common.util.FontUtil.colorToHex(color.R) + Common.util.FontUtil.colorToHex(color.G) + Common.util.FontUtil.colorToHex(color.B);
            fontColor.Background = (Brush)new BrushConverter().ConvertFromString("#" + colorHex);
            // The preview and Submit read the colour back from this Tag through
            // getFontColorOfButton, with "000000" as the fallback.
            fontColor.Tag = colorHex;
        }
    }
}
