/*
 * Edits the size, position and opacity of one ABCD button on the design surface. The edited
 * element's Tag holds its DControl record, and the form is filled from it, including the button
 * image's file name. On submit the fields are checked in order and the record is reloaded by id
 * and saved. The same values are then applied to the live ABCDButton and to the editing border
 * before the window closes.
 */
using Common;
using Common.Data;
using Model;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditABCDButtonAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditABCDButtonAttrWindow : Window
    {

        readonly Bll.DControlBll dControlBll = new Bll.DControlBll();
        readonly Bll.StorageImageBll storageImageBll = new Bll.StorageImageBll();

        private DControl currDControl;
        readonly FrameworkElement currElement;
        /// <summary>
        /// Editing session whose selection border is refreshed after a save so it matches the new
        /// size and position.
        /// </summary>
        readonly Editing editing;

        public EditABCDButtonAttrWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            currDControl = (DControl)currElement.Tag;
            init(currDControl);
        }

        private void init(DControl ctl) {
            StorageImage iStorageImage = storageImageBll.get(ctl.storageId);
            string iFullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            // String concatenation treats a null url as empty, so a missing image record leaves
            // just the project path. The second argument is the default image under the
            // application folder.
            string image = FileUtil.notExistsShowDefault(iFullProjectPath + iStorageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.AButtonNotExists);
            string filename = FileUtil.getFilename(image);
            string directory = FileUtil.getDirectory(image);
            url.Content = filename;
            // The label shows only the file name, while its Tag keeps the folder that the click
            // handler opens.
            url.Tag = directory;

            width.Text = ctl.width+"";
            height.Text = ctl.height+"";
            left.Text = ctl.left+"";
            top.Text = ctl.top+"";
            opacity.Text = ctl.opacity+"";
            idx.Content = ctl.idx+"";
            url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
        }

        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label lbl = (Label)sender;
            string directory = lbl.Tag?.ToString();
            FileUtil.openFile(directory);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in field order, and only the first failing one shows a message. The
            // window stays open so the user can correct the value.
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
            else if (string.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show("请填写透明度；");
            }
            else if (!DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show("透明度请填写整数；");
            }
            else
            {
                int opacityPercent = Convert.ToInt32(opacity.Text.ToString());
                // Opacity is entered as a whole percentage. For example, 75 passes this check and
                // is later applied as 75 / 100.00 = 0.75.
                if (opacityPercent<0 || opacityPercent>100)
                {
                    MessageBox.Show("透明度为0-100内的整数；");
                }
                else {
                    // The record is re-read by id, so fields not on this form keep their stored
                    // values when update writes it back.
                    DControl dc = dControlBll.get(currDControl.id);
                    dc.width = int.Parse(width.Text);
                    dc.height = int.Parse(height.Text);
                    dc.left = int.Parse(left.Text);
                    dc.top = int.Parse(top.Text);
                    dc.opacity = int.Parse(opacity.Text);
                    dControlBll.update(dc);

                    currDControl = dc;
                    // Tag is pointed at the saved record so later editors read the new values.
                    currElement.Tag = currDControl;

                    // The edited element must be an ABCDButton; the cast throws for any other
                    // element type.
                    Common.control.ABCDButton abcd = (Common.control.ABCDButton)currElement;
                    abcd.Width = currDControl.width;
                    abcd.Height = currDControl.height;
                    // left and top become the left and top margins, while right and bottom stay 0.
                    abcd.Margin = new Thickness(currDControl.left, currDControl.top, 0, 0);
                    abcd.Opacity = currDControl.opacity / 100.00;

                    //更新 选择边框
                    editing.updateEditingBorder(dc);
                    Close();
                }
            }
        }
    }
}
