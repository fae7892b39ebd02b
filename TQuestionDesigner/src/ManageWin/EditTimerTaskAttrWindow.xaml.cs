/*
 * Edits the size, position, corner radius, rotation and lock flag of a countdown timer element
 * whose Tag holds its DControl record. While the dialog is open, every left-button press inside it
 * reapplies the typed size, position, radius and angle to the TimerTask as a preview. Submit
 * checks the fields in a fixed order, saves them on a reloaded copy of the record and closes. The
 * Closed handler then rebuilds the element's geometry from currDControl and refreshes the editing
 * border. After a close without submit, this returns the element to its opening values.
 */
using Bll;
using Common;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// 编辑倒计时编辑框
    /// </summary>
    public partial class EditTimerTaskAttrWindow : Window
    {
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private DControl currDControl;
        private readonly FrameworkElement currElement;
        private readonly manage.Editing editing;
        /// <summary>
        /// Supplies screenWidth and screenHeight, which turn left, top, width and height into right
        /// and bottom margins.
        /// </summary>
        private  Cfg pageCfg = null;
        public EditTimerTaskAttrWindow(manage.Editing editing, FrameworkElement currElement,Model.Cfg pageCfg)
        {
            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            this.pageCfg = pageCfg;


            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;//设置窗口居中显示

            loadPageData(currDControl);
            this.Closed += new EventHandler(This_Close);
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void loadPageData(DControl ctl)
        {
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            // idx is shown as label content only; submit never writes it back.
            idx.Content = ctl.idx.ToString();
            rotateAngle.Text = ctl.rotateAngle.ToString();
            radius.Text = ctl.radius.ToString();
            isLocked.IsChecked = ctl.isLocked;
            // Hooked to the window's preview event, so it fires on any left-button press inside
            // the dialog, including one on the submit button. It runs before the control under the
            // mouse handles the press.
            this.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this_PreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// Converts each box with DataUtil.ToInt and derives the far margins from the page size;
        /// for example, screenWidth 1920, left 100 and width 300 give right = 1920 - 100 - 300 =
        /// 1520.
        /// </summary>
        private void this_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //更新资源位置和大小
            int width = DataUtil.ToInt(this.width.Text);
            int height = DataUtil.ToInt(this.height.Text);
            int left = DataUtil.ToInt(this.left.Text);
            int top = DataUtil.ToInt(this.top.Text);
            int radius = DataUtil.ToInt(this.radius.Text);
            int rotateAngle = DataUtil.ToInt(this.rotateAngle.Text);
            bool isLocked = this.isLocked.IsChecked.Value;
            int right = pageCfg.screenWidth - left - width;
            int bottom = pageCfg.screenHeight - top - height;

            Common.control.TimerTask timerTask = (Common.control.TimerTask)currElement;
            timerTask.Width = width;
            timerTask.Height = height;
            timerTask.Margin = new Thickness(left, top, right, bottom);
            // The preview clips with an empty clip path and the radius only; This_Close applies
            // the stored clip path again.
            timerTask.Clip = Common.util.GeometryUtil.getClip("", radius, width, height);
            //旋转角度
            TransformGroup transformGroup = new TransformGroup();
            //旋转控件
            RotateTransform rotateTransform = Common.util.TransformGroupUtil.GetRotateTransform(transformGroup);
            // The angle is set on the RotateTransform obtained for a fresh group, and that group
            // then replaces the element's RenderTransform on every preview.
            rotateTransform.Angle = rotateAngle;
            timerTask.RenderTransform = transformGroup;
            timerTask.RenderTransformOrigin = new Point(0.5, 0.5);//按中心旋转
        }
      
        /// <summary>
        /// Restores the element wholly from currDControl, including opacity and clip path, which
        /// the preview never touches. Submit replaces currDControl before calling Close, so the
        /// saved values override the preview.
        /// </summary>
        private void This_Close(object sender, EventArgs e)
        {
            //更新原来的元素
            currElement.Tag = currDControl;
            Common.control.TimerTask timerTask = (Common.control.TimerTask)currElement;
            //设置尺寸和位置
            timerTask.Width = currDControl.width;
            timerTask.Height = currDControl.height;
            int right = pageCfg.screenWidth - currDControl.left - currDControl.width;
            int bottom = pageCfg.screenHeight - currDControl.top - currDControl.height;
            // Uses the same right and bottom derivation as the preview. Opacity below is stored as
            // a percentage; for example, 80 becomes 0.8.
            timerTask.Margin = new Thickness(currDControl.left, currDControl.top, right, bottom);
            //透明度
            timerTask.Opacity = currDControl.opacity / 100.0;
            //裁剪路径
            timerTask.Clip = Common.util.GeometryUtil.getClip(currDControl.clip, currDControl.radius, currDControl.width, currDControl.height);
            //旋转角度
            TransformGroup transformGroup = (TransformGroup)timerTask.RenderTransform;
            //旋转控件
            RotateTransform rotateTransform = Common.util.TransformGroupUtil.GetRotateTransform(transformGroup);
            // Unlike the preview, this reuses the element's existing RenderTransform, which must
            // be a TransformGroup for the cast above to succeed.
            rotateTransform.Angle = currDControl.rotateAngle;
            timerTask.RenderTransform = transformGroup;
            timerTask.RenderTransformOrigin = new Point(0.5, 0.5);//按中心旋转
            //编辑标志
            editing.updateEditingBorder(currDControl);
        }
      
        /// <summary>
        /// Checks width, height, left, top and radius in that order, each for blank and then for
        /// integer, and shows only the first failure. The window stays open until every check
        /// passes.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(width.Text))
            {
                MessageBox.Show("请填写宽度；");
            }
            else if (!DataUtil.isInt(width.Text.ToString()))
            {
                MessageBox.Show("宽度必须是整数；");
            }
            else if (string.IsNullOrWhiteSpace(height.Text.ToString()))
            {
                MessageBox.Show("请填写高度；");
            }
            else if (!DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");
            }
            else if (string.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");
            }
            else if (!DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");
            }
            else if (string.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");
            }
            else if (!DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");
            }
            else if (string.IsNullOrWhiteSpace(radius.Text))
            {
                MessageBox.Show("请填写圆角；");
            }
            else if (!DataUtil.isInt(radius.Text.ToString()))
            {
                MessageBox.Show("圆角必须是整数；");
            }
            else
            {
                // The rotation is read through FontUtil and is not part of the checks above.
                int rotateAngle = Common.util.FontUtil.getRotateAngleOfTextBox(this.rotateAngle);
                DControl dControl = dControlBll.get(currDControl.id);
                dControl.width = int.Parse(width.Text);
                dControl.height = int.Parse(height.Text);
                dControl.left = int.Parse(left.Text);
                dControl.top = int.Parse(top.Text);
                dControl.radius = int.Parse(radius.Text);
                dControl.rotateAngle = rotateAngle;
                // The lock flag is saved only here; the preview does not apply it.
                dControl.isLocked = this.isLocked.IsChecked.Value;
                dControlBll.update(dControl);
                this.currDControl = dControl;
                // currDControl is replaced before Close so that the Closed handler restores the
                // element from the saved record.
                currElement.Tag = currDControl;
                this.Close();
            }
        }
    }
}
