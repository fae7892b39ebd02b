/*
 * Edits the size, position, opacity and rotation of a TipGif element whose DControl sits in its
 * Tag. When opened, it looks up the control's stored image to show its file name and actual pixel
 * size, falling back to a bundled default image path if the file is missing. Submit checks every
 * field in a fixed order and stops at the first bad one. It then reloads the control from the
 * store by id, overwrites only the six edited fields and saves. Finally it pushes the result to
 * the Tag, the TipGif itself and the editing border.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Model;
using TQuestionDesigner.manage;
using Bll;
using Common.control;
using Common.Data;
using System.Windows.Input;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Interaction logic for EditTipGifAttrWindow.xaml
    /// </summary>
    public partial class EditTipGifAttrWindow : Window
    {
        private DControlBll dControlBll = new DControlBll();
        private StorageImageBll storageImageBll = new StorageImageBll();
        
        private readonly Editing editing;
        private readonly FrameworkElement currElement;
        private DControl currDControl = null;

        public EditTipGifAttrWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            // The Tag must hold a DControl. The constructor reads it once and keeps the reference.
            currDControl = (DControl)currElement.Tag;
            init(currDControl);
        }

        private void init(DControl ctl)
        {
            // The returned storage is used with ?. below, so a missing record is tolerated.
            StorageImage storage = storageImageBll.get(ctl.storageId);

            string fullProject = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // If the project path plus the stored url does not point to an existing file, the
            // default "answer right" image path is shown instead.
            string realPath = FileUtil.notExistsShowDefault(fullProject + storage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.AnswerRightImageNotExists);
            string filename = FileUtil.getFilename(realPath);
            string directory = FileUtil.getDirectory(realPath);

            // The label shows only the file name. Its Tag keeps the directory so that a click can
            // open that folder.
            url.Content = filename;
            url.Tag = directory;
            width.Text = ctl.width.ToString();
            height.Text = ctl.height.ToString();
            left.Text = ctl.left.ToString();
            top.Text = ctl.top.ToString();
            opacity.Text = ctl.opacity.ToString();
            idx.Content = ctl.idx.ToString();
            rotateAngle.Text = ctl.rotateAngle.ToString();
            // With no storage record, both sides become null strings, and concatenating them with
            // '*' yields just "*".
            actualWidthHeight.Content = storage?.actualWidth.ToString() + '*' + storage?.actualHeight.ToString();

            url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
        }

        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label label = (Label)sender;
            // Reads back the directory that init placed in the label's Tag.
            string directory = label.Tag?.ToString();
            FileUtil.openFile(directory);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Each field is checked for emptiness and then for being an integer, in screen order.
            // The first failure shows its message and returns, so nothing is saved.
            if (string.IsNullOrWhiteSpace(width.Text)) {
                MessageBox.Show("请填写宽度；");
                return;
            }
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
            int opacityNumber = Convert.ToInt32(opacity.Text.ToString());
            // Both ends are allowed: 0 and 100 pass, while -1 or 101 is rejected.
            if (opacityNumber < 0 || opacityNumber > 100) {
                MessageBox.Show("透明度为0-100内的整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(rotateAngle.Text))
            {
                MessageBox.Show("请填写旋转角度；");
                return;
            }
            if (!DataUtil.isInt(rotateAngle.Text.ToString()))
            {
                MessageBox.Show("旋转角度必须是整数；");
                return;
            }

            int rotateAngleNumber = Convert.ToInt32(rotateAngle.Text.ToString());
            // Inclusive range: 360 passes and 361 is rejected.
            if (rotateAngleNumber < 0 || rotateAngleNumber > 360)
            {
                MessageBox.Show("旋转角度为0-360内的整数；");
                return;
            }

            // The record is fetched fresh by id, so any field this form does not edit keeps its
            // stored value rather than the window's cached copy.
            DControl dbDControl = dControlBll.get(currDControl.id);
            dbDControl.width = int.Parse(width.Text);
            dbDControl.height = int.Parse(height.Text);
            dbDControl.left = int.Parse(left.Text);
            dbDControl.top = int.Parse(top.Text);
            dbDControl.opacity = int.Parse(opacity.Text);
            dbDControl.rotateAngle = int.Parse(rotateAngle.Text);
            dControlBll.update(dbDControl);

            // The window's copy and the element's Tag now both point to the freshly saved object.
            currDControl = dbDControl;
            currElement.Tag = currDControl;

            // The element must be a TipGif. Passing true applies the new attributes to the element
            // on screen.
            TipGif tipGif = (TipGif)currElement;
            tipGif.updateElementAttr(currDControl,true);

            // Moves or resizes the selection border to match the new size and position.
            editing.updateEditingBorder(currDControl);

            this.Close();
        }

    }
}
