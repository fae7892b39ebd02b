/*
 * A dialog that edits the size, position, opacity, playback and lock settings of a 3D model
 * control on the design canvas. The constructor takes the control's record from the element's Tag
 * and fills the form from it and from the stored model record. Submitting checks each field in
 * turn and reloads the record by id. It writes the form values onto that record and saves it, then
 * hands it back to the element, its 3D view and the editor's border before closing.
 */
using Bll;
using Common.util;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditModel3DAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditModel3DAttrWindow : Window
    {
        readonly DControlBll dControlBll = new DControlBll();
        readonly StorageModel3DBll storageModel3DBll = new StorageModel3DBll();
        /// <summary>
        /// Starts as the element's Tag; after a save it is the reloaded record, which is also
        /// written back to the Tag.
        /// </summary>
        Model.DControl currDControl;
        readonly FrameworkElement currElement;
        readonly Editing editing;

        public EditModel3DAttrWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing=editing;
            this.currElement = currElement;
            // The element's Tag must hold a Model.DControl, or this cast throws before the form is
            // filled.
            this.currDControl = (Model.DControl)currElement.Tag;
            loadPageData(currDControl);
        }
        /// <summary>
        /// Passes the folder path that loadPageData put into the label's Tag; a null Tag gives null
        /// here.
        /// </summary>
        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label label = (Label)sender;
            String directory = label.Tag?.ToString();
            Common.FileUtil.openFile(directory);
        }
        //加载页面数据
        private void loadPageData(Model.DControl ctl)
        {
            Model.StorageModel3D storageModel3D = storageModel3DBll.get(ctl.storageId);
            string projectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // Joins the project folder with the stored relative url; if no storage record is
            // found, the url part is null and only the project path is left. The second argument
            // is a path under the application directory.
            string path = Common.FileUtil.notExistsShowDefault(projectPath + storageModel3D?.url, AppDomain.CurrentDomain.BaseDirectory+Common.Data.Params.Model3DNotExists);
            string filename = Common.FileUtil.getFilename(path);
            string directory = Common.FileUtil.getDirectory(path);
            // The label shows only the file name, while its Tag keeps the folder for the click
            // handler.
            this.url.Content = filename;
            this.url.Tag = directory;
            this.width.Text = ctl.width.ToString();
            this.height.Text = ctl.height.ToString();
            this.left.Text = ctl.left.ToString();
            this.top.Text = ctl.top.ToString();
            this.opacity.Text = ctl.opacity.ToString();
            this.idx.Content = ctl.idx.ToString();
            // The handler is attached on each call to this method; the constructor calls it once.
            this.url.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.url_PreviewMouseLeftButtonUp);
            this.autoplay.IsChecked = ctl.autoplay;
            this.loop.IsChecked=ctl.loop;
            this.turnPictureSpeed.Text = ctl.turnPictureSpeed.ToString();
            this.isLocked.IsChecked = ctl.isLocked;

            // Uses the field, not ctl; both are the same object when called from the constructor.
            ComboBoxUtil.initComboBox(light, currDControl.light);
        }
        //提交
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // One else-if chain, so only the first bad field is reported and nothing is saved
            // until every check passes.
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
                MessageBox.Show("请填写高度；");
            }
            else if (!Common.DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");
            }
            else if (string.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");
            }
            else if (!Common.DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");
            }
            else if (string.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");
            }
            else if (!Common.DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");
            }
            else if (string.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show("请填写透明度；");
            }
            else if (!Common.DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show("透明度请填写整数；");
            } else if (Convert.ToInt32( opacity.Text.ToString())<0 ||Convert.ToInt32( opacity.Text.ToString())>100)
            {
                MessageBox.Show("透明度为0-100内的整数；");
            }
            else if (string.IsNullOrWhiteSpace(turnPictureSpeed.Text.ToString()))
            {
                MessageBox.Show("请填写自动切换速度；");
            }
            else if (!Common.DataUtil.isInt(turnPictureSpeed.Text.ToString()))
            {
                MessageBox.Show("自动切换速度请填写整数；");
            }
            else
            {
                int turnPictureSpeed = int.Parse(this.turnPictureSpeed.Text.ToString());
                // Zero or negative speeds are not rejected but replaced; for example "0" or "-3"
                // is saved as 15.
                if (turnPictureSpeed <= 0)
                {
                    turnPictureSpeed = 15;
                }
                String light = ComboBoxUtil.getStringValue(this.light);
                // Reloads the stored record so fields this form does not edit keep their saved
                // values.
                Model.DControl  dbDControl = dControlBll.get(currDControl.id);
                dbDControl.width = int.Parse(width.Text);
                dbDControl.height = int.Parse(height.Text);
                dbDControl.left = int.Parse(left.Text);
                dbDControl.top = int.Parse(top.Text);
                dbDControl.opacity = int.Parse(opacity.Text);
                dbDControl.autoplay = autoplay.IsChecked.Value;
                dbDControl.loop = loop.IsChecked.Value;
                dbDControl.turnPictureSpeed = turnPictureSpeed;
                dbDControl.light = light;
                dbDControl.isLocked = isLocked.IsChecked.Value;
                dControlBll.update(dbDControl);
                currDControl = dbDControl;
                // The Tag now holds the saved record, so the next edit opens with these values.
                currElement.Tag = currDControl;
                // The element must be a Common.control.Model3D, or this cast throws after the
                // record has already been saved.
                Common.control.Model3D model3D = (Common.control.Model3D)currElement;
                model3D.updateElementAttr(currDControl);
                editing.updateEditingBorder(currDControl);
                this.Close();
            }
        }
    }
}
