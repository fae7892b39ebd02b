/*
 * A WPF dialog for editing the geometry and flags of an on/off button on a page. It fills its
 * fields from the DControl record in the element's Tag. On submit it checks every numeric field,
 * saves a freshly loaded copy of the record, applies the saved values directly to the page button,
 * refreshes the editing border and closes. There is no live preview and no close handler, so
 * closing without submitting leaves both the button and the record unchanged.
 */
using Bll;
using Common;
using Common.Data;
using Common.util;
using Model;
using System;
using System.Drawing;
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
    public partial class EditOnOffButtonAttrWindow : Window
    {
        /// <summary>
        /// Replaced by the saved record on submit, and it is the source of the values applied to
        /// the button.
        /// </summary>
        private DControl currDControl;
        private readonly FrameworkElement currElement;
        private readonly Editing editing;
        private readonly DControlBll dControlBll = new DControlBll();

        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private Cfg pageCfg = null;

        /// <summary>
        /// 编辑页面控件
        /// </summary>
        /// <param name="editing">编辑功能实体类</param>
        /// <param name="currElement">当前要编辑的控件</param>
        /// <param name="pageCfg">当前页面控件基本信息</param>
        public EditOnOffButtonAttrWindow(Editing editing, FrameworkElement currElement, Cfg pageCfg)
        {
            this.editing = editing;
            this.currElement = currElement;
            // The Tag must hold a DControl, or this cast throws.
            currDControl = (DControl)currElement.Tag;
            this.pageCfg = pageCfg;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData(currDControl);
        }

        private void loadPageData(DControl ctl)
        {
            var storageImage = storageImageBll.get(ctl.storageId);
            var absolutePath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            // Same path resolution as the plain button dialog, but the fallback is the general
            // missing-image file.
            var url = FileUtil.notExistsShowDefault(absolutePath + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);


            var filename = FileUtil.getFilename(url); var dir = FileUtil.getDirectory(url);
            FileUtil.getImageInfo(dir + @"\" + filename);
            this.url.Content = filename;
            // The label shows the file name, while Tag keeps the directory for the click handler.
            this.url.Tag = dir;
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            // isClickShow is edited only in this dialog.
            isClickShow.IsChecked = ctl.isClickShow;
            opacity.Text = ctl.opacity.ToString();
            idx.Content = ctl.idx.ToString();
            rotateAngle.Text = ctl.rotateAngle.ToString();

            clip.Text = ctl.clip;
            radius.Text = ctl.radius.ToString();
            isLocked.IsChecked = ctl.isLocked;
            // Shows the stored pixel size as "width*height". With no storage record it reads "*".
            actualWidthHeight.Content = $"{storageImage?.actualWidth}*{storageImage?.actualHeight}";

            this.url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
        }

        /// <summary>
        /// Opens the directory kept in the label's Tag.
        /// </summary>
        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var label = (Label)sender;
            var path = label.Tag?.ToString();
            FileUtil.openFile(path);
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure with a message, keeping the
        /// window open. Unlike the plain button dialog, it also checks opacity and angle.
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

            if (string.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show(@"请填写透明度；");
                return;
            }
            if (!DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show(@"透明度请填写整数；");
                return;
            }
            var opacityInt = Convert.ToInt32(opacity.Text.ToString());
            // Both ends are inclusive: 0 and 100 pass, while -1 and 101 are rejected.
            if (opacityInt < 0 || opacityInt > 100)
            {
                MessageBox.Show(@"透明度为0-100内的整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(rotateAngle.Text))
            {
                MessageBox.Show(@"请填写旋转角度；");
                return;
            }

            if (!DataUtil.isInt(rotateAngle.Text.ToString()))
            {
                MessageBox.Show(@"旋转角度必须是整数；");
                return;
            }

            var rotateAngleInt = Convert.ToInt32(rotateAngle.Text.ToString());
            // Both ends are inclusive: 0 and 360 pass, while 361 is rejected.
            if (rotateAngleInt < 0 || rotateAngleInt > 360)
            {
                MessageBox.Show(@"旋转角度为0-360内的整数；");
                return;
            }

            if (!string.IsNullOrWhiteSpace(clip.Text))
            {
                try
                {
                    // Parsed only to check its syntax; a blank clip is allowed.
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
            var dbDControl = dControlBll.get(currDControl.id);
            // The record is reloaded by id, so its other fields keep their stored values and only
            // the ones edited here are overwritten.
            dbDControl.width = int.Parse(width.Text);
            dbDControl.height = int.Parse(height.Text);
            dbDControl.left = int.Parse(left.Text);
            dbDControl.top = int.Parse(top.Text);
            dbDControl.isClickShow = this.isClickShow.IsChecked.Value;
            dbDControl.opacity = int.Parse(this.opacity.Text);
            dbDControl.rotateAngle = int.Parse(this.rotateAngle.Text);

            dbDControl.clip = clip.Text;
            dbDControl.radius = int.Parse(radius.Text);
            dbDControl.isLocked = isLocked.IsChecked.Value;
            dControlBll.update(dbDControl);
            currDControl = dbDControl;
            // The Tag is replaced so later edits of this element start from the saved record.
            currElement.Tag = currDControl;


            var button = (Button)currElement;
            button.Width = currDControl.width;
            button.Height = currDControl.height;

            // For example, screenHeight 1080, top 50 and height 200 give a bottom margin of 830.
            var margin_right = pageCfg.screenWidth - currDControl.left - currDControl.width;
            var margin_bottom = pageCfg.screenHeight - currDControl.top - currDControl.height;
            button.Margin = new Thickness(currDControl.left, currDControl.top, margin_right, margin_bottom);
            button.Opacity = (double)currDControl.opacity / 100;

            // Clip text takes precedence over radius. With no clip, radius 10 and size 200×100
            // give a 200×100 rectangle with 10-pixel corners. With neither, the clip is removed.
            if (!string.IsNullOrWhiteSpace(currDControl.clip))
            {
                button.Clip = GeometryUtil.string2Geometry(currDControl.clip);
            }
            else if (currDControl.radius > 0)
            {
                button.Clip = new RectangleGeometry(new Rect(0, 0, currDControl.width, currDControl.height),
                    currDControl.radius, currDControl.radius);
            }
            else
            {
                button.Clip = null;
            }

            // This requires the button's render transform to already be a TransformGroup; the cast
            // throws otherwise.
            var transformGroup = (TransformGroup)button.RenderTransform;
            var rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            rotateTransform.Angle = currDControl.rotateAngle;

            //修改正在编辑效果
            editing.updateEditingBorder(currDControl);

            // 关闭编辑窗口
            Window.GetWindow(this)?.Close();
        }
    }
}
