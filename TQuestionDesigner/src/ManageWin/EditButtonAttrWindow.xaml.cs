/*
 * A WPF dialog for editing a text button placed on a page. It fills its fields from the DControl
 * record held in the element's Tag. On each left mouse press inside the window it shows the
 * current field values on the page button without saving them. On submit it checks the inputs,
 * writes them into a freshly loaded copy of the record and saves it. The Closed handler always
 * pushes currDControl back onto the button and refreshes the editing border. So closing without
 * submitting undoes the preview, and closing after submitting shows the saved values. pageCfg's
 * screen size is what turns position and size into margins.
 */
using Bll;
using Common;
using Common.Data;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.manage;
using ColorConverter = System.Windows.Media.ColorConverter;
using FontFamily = System.Windows.Media.FontFamily;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditButtonAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditButtonAttrWindow : Window
    {
        /// <summary>
        /// The last saved record for this button. It starts as the element's Tag, is replaced on
        /// submit, and is what This_Close renders from.
        /// </summary>
        private DControl currDControl;
        /// <summary>
        /// The page button being edited. It is the target of the live preview and holds the record
        /// in its Tag, and it is cast to Button wherever its content or font is set.
        /// </summary>
        private readonly FrameworkElement currElement;
        private readonly Editing editing;
        private readonly DControlBll dControlBll = new DControlBll();

        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        /// <summary>
        /// Supplies screenWidth and screenHeight, which turn left/top/width/height into a
        /// four-sided Margin.
        /// </summary>
        private Cfg pageCfg = null;

        public EditButtonAttrWindow(Editing editing, FrameworkElement currElement, Cfg pageCfg)
        {
            this.editing = editing;
            this.currElement = currElement;
            // The Tag must hold a DControl, or this cast throws.
            currDControl = (DControl)currElement.Tag;
            this.pageCfg = pageCfg;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The fields are filled only after InitializeComponent, because the named controls
            // exist only from then on.
            loadPageData(currDControl);
            // Subscribing here means every way of closing the window ends with the button redrawn
            // from currDControl.
            Closed += This_Close;
        }

        /// <summary>
        /// Copies the record into the form. Geometry and flags come from ctl, the text comes from
        /// the button's current Content, and the font settings come from currDControl, which is the
        /// same object at construction.
        /// </summary>
        private void loadPageData(DControl ctl)
        {
            var storageImage = storageImageBll.get(ctl.storageId);
            var absolutePath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            // The stored relative url is appended to the project folder. With no storage record
            // that part is null, so only the folder path is passed. The second argument is the
            // fallback image in the application directory.
            var url = FileUtil.notExistsShowDefault(absolutePath + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.ButtonNotExists);

            var filename = FileUtil.getFilename(url); var dir = FileUtil.getDirectory(url);
            FileUtil.getImageInfo(dir + @"\" + filename);
            this.url.Content = filename;
            // The label shows only the file name, while its Tag keeps the directory so that a
            // click can open it.
            this.url.Tag = dir;
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            opacity.Text = ctl.opacity.ToString();
            idx.Content = ctl.idx.ToString();
            rotateAngle.Text = ctl.rotateAngle.ToString();

            clip.Text = ctl.clip;
            isFlyScreen.IsChecked = ctl.isFlyScreen;
            isDialogFlyScreen.IsChecked = ctl.isDialogFlyScreen;
            radius.Text = ctl.radius.ToString();
            isLocked.IsChecked = ctl.isLocked;
            // Shows the stored pixel size as "width*height", for example "800*600". With no
            // storage record both sides are empty and the label reads "*".
            actualWidthHeight.Content = $"{storageImage?.actualWidth}*{storageImage?.actualHeight}";

            FontUtil.loadFontFamily(fontFamily);

            var button = (Button)currElement;
            content.Text = button.Content?.ToString();
            // Size and line height are shown with a pixel suffix, and the FontUtil combo-box
            // getters read them back when previewing or saving.
            fontSize.Text = currDControl.fontSize + @"像素";
            fontFamily.Text = currDControl.fontFamily;
            fontLineHeight.Text = currDControl.fontLineHeight + @"像素";
            // An empty stored color falls back to black. Tag keeps the hex digits without '#', and
            // Background only shows a swatch on the picker button.
            if (string.IsNullOrWhiteSpace(currDControl.fontColor))
            {
                fontColor.Tag = @"000000";
                fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));    //设置Button的文字颜色用Foreground
            }
            else
            {
                fontColor.Tag = currDControl.fontColor;
                fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(@"#" + currDControl.fontColor));    //设置Button的文字颜色用Foreground
            }

            // Only the exact string "Bold" checks the box; any other value clears it.
            if (currDControl.fontWeight == @"Bold")
            {
                fontWeight.IsChecked = true;
            }
            else
            {
                fontWeight.IsChecked = false;
            }
            FontUtil.loadComboBox(fontTextAlignment, currDControl.fontTextAlignment);

            isManyTouch.IsChecked = ctl.isManyTouch;
            isTransparent.IsChecked = ctl.isTransparent;
            bindKey.IsChecked = ctl.bindKey;
            this.url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;

            // A window-level preview handler fires on every left press inside the dialog, so the
            // page button is refreshed with whatever the fields currently hold.
            PreviewMouseLeftButtonDown += This_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Re-reads all fields and applies them to the page button without touching storage. The
        /// defaults used are 24 for size, 36 for the applied line height and black for color.
        /// </summary>
        private void This_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //实时修改页面
            var isTransparent = this.isTransparent.IsChecked.Value;   //背景是否透明
            var width = DataUtil.ToInt(this.width.Text);
            var height = DataUtil.ToInt(this.height.Text);
            var rotateAngle = DataUtil.ToInt(this.rotateAngle.Text);
            var left = DataUtil.ToInt(this.left.Text);
            var top = DataUtil.ToInt(this.top.Text);
            var radius = DataUtil.ToInt(this.radius.Text);

            var content = this.content.Text;
            var fontColor = FontUtil.getFontColorOfButton(this.fontColor, "000000");
            var fontSize = FontUtil.getFontSizeOfComboBox(this.fontSize, 24);
            var fontLineHeight = FontUtil.getFontLineHeightOfComboBox(this.fontLineHeight, 24);
            var fontTextAlignment = FontUtil.getFontTextAlignmentOfComboBox(this.fontTextAlignment);
            var fontFamily = this.fontFamily.Text;
            var fontWeight = FontUtil.getFontWeightOfCheckBox(this.fontWeight);
            var opacity = FontUtil.getOpacityOfTextBox(this.opacity);
            var isLocked = this.isLocked.IsChecked.Value;
            var clip = this.clip.Text;
            var isManyTouch = this.isManyTouch.IsChecked.Value;

            // For example, screenWidth 1920, left 100 and width 300 give a right margin of 1520.
            // The four margins together pin the button's position on the page.
            var margin_right = pageCfg.screenWidth - left - width;
            var margin_bottom = pageCfg.screenHeight - top - height;
            var button = (Button)currElement;
            button.Width = DataUtil.ToInt(this.width.Text);
            button.Height = DataUtil.ToInt(this.height.Text);
            // A new TransformGroup replaces the render transform each time, and the origin (0.5,
            // 0.5) makes the rotation turn about the button's center.
            var transformGroup = new TransformGroup();
            var rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            rotateTransform.Angle = rotateAngle;
            button.RenderTransform = transformGroup;
            button.RenderTransformOrigin = new Point(0.5, 0.5);
            button.Margin = new Thickness(left, top, margin_right, margin_bottom);
            // GeometryUtil builds the clip from the path text, the corner radius and the current
            // size.
            button.Clip = GeometryUtil.getClip(clip, radius, width, height);

            button.Content = content;
            button.Foreground = FontUtil.getFontColor(fontColor, "000000");
            button.FontSize = FontUtil.getFontSize(fontSize, 24);
            TextBlock.SetLineHeight(button, FontUtil.getFontLineHeight(fontLineHeight, 36));
            // BlockLineHeight makes the set line height apply to every line instead of acting as a
            // minimum.
            TextBlock.SetLineStackingStrategy(button, LineStackingStrategy.BlockLineHeight);
            button.SetValue(TextBlock.TextAlignmentProperty, FontUtil.getFontTextAlignment(fontTextAlignment));
            button.FontFamily = FontUtil.getFontFamily(fontFamily, "宋体");
            button.FontWeight = FontUtil.getFontWeight(fontWeight);

            //图片素材信息
            button.Opacity = (double)opacity / 100;
            var storageImage = storageImageBll.get(currDControl.storageId);
            var absolutePath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            var firstImg = FileUtil.notExistsShowDefault(absolutePath + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.ButtonNotExists);


            // A transparent button has no background. Otherwise the resolved image is painted
            // stretched to fill the button.
            if (isTransparent)
            {
                button.Background = null;
            }
            else
            {
                FileUtil.readImage2Button(button, firstImg, width, Stretch.Fill);
            }
        }

        /// <summary>
        /// Opens the directory stored in the label's Tag.
        /// </summary>
        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var label = (Label)sender;
            var path = label.Tag?.ToString();
            FileUtil.openFile(path);
        }

        /// <summary>
        /// Checks width, height, left, top, clip and radius in that order. The first failure shows
        /// a message and returns, leaving the window open and nothing saved. Opacity, angle and
        /// font values are read through the FontUtil getters rather than checked here.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(width.Text))
            {
                MessageBox.Show(@"请填写宽度；");
                return;
            }
            if (!DataUtil.isInt(width.Text.ToString()))
            {
                MessageBox.Show(@"宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(height.Text.ToString()))
            {
                MessageBox.Show(@"请填写高度；");
                return;
            }
            if (!DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show(@"高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show(@"请填写左边距；");
                return;
            }
            if (!DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show(@"左边距请填写整数；");
                return;
            }
            if (string.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show(@"请填写上边距；");
                return;
            }
            if (!DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show(@"上边距请填写整数；");
                return;
            }

            // The clip is parsed only to check its syntax; a blank clip is accepted.
            if (!string.IsNullOrWhiteSpace(clip.Text))
            {
                try
                {
                    Geometry.Parse(clip.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show(@"按钮边界格式不正确；");
                    return;
                }
            }

            if (string.IsNullOrWhiteSpace(radius.Text))
            {
                MessageBox.Show(@"请填写圆角；");
                return;
            }

            if (!DataUtil.isInt(radius.Text.ToString()))
            {
                MessageBox.Show(@"圆角必须是整数；");
                return;
            }

            // 保存页面控件
            var opacity = FontUtil.getOpacityOfTextBox(this.opacity);
            var rotateAngle = FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
            var fontSize = FontUtil.getFontSizeOfComboBox(this.fontSize, 24);
            var fontLineHeight = FontUtil.getFontLineHeightOfComboBox(this.fontLineHeight, 24);
            var fontFamily = this.fontFamily.Text;
            var fontWeight = FontUtil.getFontWeightOfCheckBox(this.fontWeight);
            var fontColor = FontUtil.getFontColorOfButton(this.fontColor, "000000");
            var fontTextAlignment = FontUtil.getFontTextAlignmentOfComboBox(this.fontTextAlignment);

            // The record is reloaded by id, so fields not on this form keep their stored values
            // and only the form's fields are overwritten before update.
            var dbDControl = dControlBll.get(currDControl.id);
            dbDControl.isTransparent = isTransparent.IsChecked.Value;
            dbDControl.width = int.Parse(width.Text);
            dbDControl.height = int.Parse(height.Text);
            dbDControl.left = int.Parse(left.Text);
            dbDControl.top = int.Parse(top.Text);
            dbDControl.opacity = opacity;
            dbDControl.rotateAngle = rotateAngle;

            dbDControl.clip = clip.Text;
            dbDControl.isFlyScreen = isFlyScreen.IsChecked.Value;
            dbDControl.isDialogFlyScreen = isDialogFlyScreen.IsChecked.Value;
            dbDControl.radius = int.Parse(radius.Text);
            dbDControl.isLocked = isLocked.IsChecked.Value;

            dbDControl.content = content.Text;
            dbDControl.fontFamily = fontFamily;
            dbDControl.fontSize = fontSize;
            dbDControl.fontLineHeight = fontLineHeight;
            dbDControl.fontColor = fontColor;
            dbDControl.fontWeight = fontWeight;
            dbDControl.fontTextAlignment = fontTextAlignment;

            dbDControl.isManyTouch = isManyTouch.IsChecked.Value;
            dbDControl.bindKey = bindKey.IsChecked.Value;

            dControlBll.update(dbDControl);
            // Setting currDControl and Tag before Close matters: Close raises Closed, and
            // This_Close then renders these saved values onto the page.
            currDControl = dbDControl;
            currElement.Tag = currDControl;
            Close();   // 关闭属性设置窗口
        }

        /// <summary>
        /// 窗口关闭时执行事件
        /// </summary>
        private void This_Close(object sender, EventArgs e)
        {
            // 修改页面控件
            var button = (Button)currElement;
            // After a submit these are the saved values. After closing without a submit they are
            // the original ones, which undoes any preview changes.
            button.Content = currDControl.content;
            button.FontSize = FontUtil.getFontSize(currDControl.fontSize, 24);
            button.FontFamily = FontUtil.getFontFamily(currDControl.fontFamily, "宋体");
            button.Foreground = FontUtil.getFontColor(currDControl.fontColor, "000000");
            button.FontWeight = FontUtil.getFontWeight(currDControl.fontWeight);
            button.SetValue(TextBlock.TextAlignmentProperty, FontUtil.getFontTextAlignment(currDControl.fontTextAlignment));
            TextBlock.SetLineHeight(button, FontUtil.getFontLineHeight(currDControl.fontLineHeight, 36));
            button.Width = currDControl.width;
            button.Height = currDControl.height;

            // Uses the same margin formula as the preview, applied to the stored values.
            var margin_right = pageCfg.screenWidth - currDControl.left - currDControl.width;
            var margin_bottom = pageCfg.screenHeight - currDControl.top - currDControl.height;
            button.Margin = new Thickness(currDControl.left, currDControl.top, margin_right, margin_bottom);
            button.Opacity = (double)currDControl.opacity / 100;

            button.Clip = GeometryUtil.getClip(currDControl.clip, currDControl.radius, currDControl.width, currDControl.height);

            // This requires the button's render transform to already be a TransformGroup; the cast
            // throws otherwise.
            var transformGroup = (TransformGroup)button.RenderTransform;
            var rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            rotateTransform.Angle = currDControl.rotateAngle;

            //此控件所需素材
            var storageImage = storageImageBll.get(currDControl.storageId);
            var absolutePath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            var firstImg = FileUtil.notExistsShowDefault(absolutePath + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.ButtonNotExists);


            // Background is handled as in the preview, after which the editing border is refreshed
            // to match the record.
            if (currDControl.isTransparent)
            {
                button.Background = null;
            }
            else
            {
                FileUtil.readImage2Button(button, firstImg, currDControl.width, Stretch.Fill);
            }

            //修改正在编辑效果
            editing.updateEditingBorder(currDControl);
        }

        /// <summary>
        /// Uses the shared App.colorDialog, preset to pink. Cancel leaves the current color
        /// unchanged.
        /// </summary>
        private void fontColor_Click(object sender, RoutedEventArgs e)
        {
            var colorDialog = App.colorDialog; //声明一个颜色对话框对象
            colorDialog.AllowFullOpen = true;  //设置用户自定义颜色命令按钮是否可用
            colorDialog.FullOpen = true;       //设置数定义颜色部分是否可见
            colorDialog.ShowHelp = true;       //设置帮助按钮是否可见
            colorDialog.Color = System.Drawing.Color.Pink;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            var drawColor = colorDialog.Color;
            // Builds a hex string from the red, green and blue channels only, without alpha. The
            // swatch needs the '#' prefix for ColorConverter, while Tag keeps the bare form that
            // preview and submit read back.
            var hex = FontUtil.colorToHex(drawColor.R) + FontUtil.colorToHex(drawColor.G) + FontUtil.colorToHex(drawColor.B);
            fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + hex));    //设置Button的文字颜色用Foreground
            fontColor.Tag = hex;
        }
    }
}
