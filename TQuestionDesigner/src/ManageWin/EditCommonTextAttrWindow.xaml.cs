/*
 * Edits the size, position, rotation, opacity and lock flag of a text box on the design canvas,
 * using the DControl record held in the box's Tag. The constructor copies that record into the
 * input fields and hooks a window-wide mouse-down handler, which applies the current field values
 * to the text box as a live preview. Submit checks the fields, writes them to a copy of the record
 * freshly read from the database, and puts that copy into both the field and the element's Tag
 * before closing. On every close, submitted or cancelled, the text box is redrawn from whichever
 * record the field then holds, and the editor is asked to refresh its selection border.
 */
using Bll;
using Common;
using Common.Data;
using Common.util;
using Model;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditCommonTextAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditCommonTextAttrWindow : Window
    {
        DControlBll dControlBll = new DControlBll();
        StorageVideoBll storageVideoBll = new StorageVideoBll();

        //当前要修改的控制器;
        private Model.DControl currDControl;

        //当前操作的UI元素;
        private readonly FrameworkElement currElement;

        private readonly manage.Editing editing;

        //页面配置;
        Cfg pageCfg = null;
        /// <summary>
        /// currElement must be a TextBox whose Tag is a DControl; the casts in this class depend on
        /// that.
        /// </summary>
        public EditCommonTextAttrWindow(manage.Editing editing, FrameworkElement currElement, Cfg pageCfg)
        {
            this.editing = editing;
            this.currElement = currElement;
            // This holds the last saved state. The Closed handler restores the text box from it,
            // so preview changes are undone unless Submit replaces it.
            currDControl = (DControl)currElement.Tag;
            this.pageCfg = pageCfg;
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // InitializeComponent has to run first so that the named input fields exist before
            // they are filled.
            loadPageData(currDControl);
            Closed += This_Close;
        }

        private void loadPageData(Model.DControl ctl)
        {
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            rotateAngle.Text = ctl.rotateAngle.ToString();
            opacity.Text = ctl.opacity.ToString();
            idx.Content = ctl.idx.ToString();
            isLocked.IsChecked = ctl.isLocked;

            //先点击容器再观看背景变化，两个值如果一样本来就不用点击容器来绑定
            this.PreviewMouseLeftButtonDown += this_PreviewMouseLeftButtonDown;
        }

        //实时预览修改;
        private void this_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The fields are read at the moment of each click, so the preview shows whatever has
            // been typed so far.
            int leftVal = Common.DataUtil.ToInt(left.Text);
            int topVal = Common.DataUtil.ToInt(top.Text);
            int rotateAngleVal = Common.DataUtil.ToInt(rotateAngle.Text);
            int opacityVal = Common.util.FontUtil.getOpacityOfTextBox(opacity);
            Boolean isLockedVal = (Boolean)isLocked.IsChecked;


            //修改值
            //字体;
            TextBox textBox = (TextBox)currElement;
            textBox.Width = Common.DataUtil.ToInt(width.Text);
            textBox.Height = Common.DataUtil.ToInt(height.Text);
            // Position is given as the top-left margin, and the right and bottom margins are
            // always zero. Opacity is kept as a whole-number percentage, so 80 becomes 0.8.
            textBox.Margin = new Thickness(leftVal, topVal, 0, 0);
            //transparent;
            textBox.Opacity = (Double)opacityVal / 100;
            //角度;
            TransformGroup transformGroup = new TransformGroup();
            // Each preview puts a new TransformGroup in place of the current render transform and
            // sets the angle on the RotateTransform obtained from it.
            RotateTransform rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            rotateTransform.Angle = rotateAngleVal;
            textBox.RenderTransform = transformGroup;
            // The box rotates about its centre, not about its top-left corner.
            textBox.RenderTransformOrigin = new Point(0.5, 0.5);
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first problem, which shows one message
        /// and leaves the window open. The rotation angle is not checked here.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(width.Text))
            {
                MessageBox.Show("请填写宽度；");
            }
            else if (!Common.DataUtil.isInt(width.Text.ToString()))
            {
                MessageBox.Show("宽度必须是整数；");
            }
            else if (string.IsNullOrWhiteSpace(height.Text.ToString()))
            {
                MessageBox.Show("请填写高度；");//高度不能为空；
            }
            else if (!Common.DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");//高度必须为数字；
            }
            else if (string.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");//左边距不能为空；
            }
            else if (!Common.DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");//左边距必须为数字；
            }
            else if (string.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");//上边距不能为空；
            }
            else if (!Common.DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");//上边距必须为数字；
            }
            else if (string.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show("请填写透明度；");//透明度不能为空；
            }
            else if (!Common.DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show("透明度请填写整数；");//透明度必须为数字；
            }
            else
            {
                //透明度;
                int opacityVal = Common.util.FontUtil.getOpacityOfTextBox(opacity);
                //旋转角度;
                int rotateAngleVal = Common.DataUtil.ToInt(rotateAngle.Text);

                // The record is read again by id, so that only the fields edited here overwrite
                // what is stored.
                Model.DControl dbDControl = dControlBll.get(currDControl.id);
                dbDControl.width = int.Parse(width.Text);
                dbDControl.height = int.Parse(height.Text);
                dbDControl.left = int.Parse(left.Text);
                dbDControl.top = int.Parse(top.Text);
                dbDControl.opacity = opacityVal;
                dbDControl.rotateAngle = rotateAngleVal;
                dbDControl.isLocked = (Boolean)isLocked.IsChecked;
                dControlBll.update(dbDControl);

                //修改当前控制器的引用，确保只改变了需要修改的
                this.currDControl = dbDControl;
                // Replacing both the field and the Tag means the Closed handler and later editors
                // see the saved values.
                currElement.Tag = currDControl;

                this.Close();
            }
        }

        /// <summary>
        /// This runs on every close, including cancel. Without a submit, currDControl is still the
        /// record loaded at open, so the preview is rolled back.
        /// </summary>
        private void This_Close(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)currElement;
            textBox.Width = currDControl.width;
            textBox.Height = currDControl.height;
            textBox.Margin = new Thickness(currDControl.left, currDControl.top, 0, 0);
            //transparent;
            textBox.Opacity = (Double)currDControl.opacity / 100;
            //角度;
            TransformGroup transformGroup = (TransformGroup)textBox.RenderTransform;
            // The existing render transform is cast to a TransformGroup and its rotation is
            // changed in place.
            RotateTransform rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            rotateTransform.Angle = currDControl.rotateAngle;

            // The editing border follows the final size, position and angle.
            editing.updateEditingBorder(currDControl);
        }
    }
}
