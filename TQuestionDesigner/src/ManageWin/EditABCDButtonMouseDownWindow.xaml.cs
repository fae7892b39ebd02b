/*
 * Sets the image an ABCD button shows while pressed. The image button's Tag holds the chosen
 * StorageImage or null, and the handlers work through it. Loading fills Tag from the control's
 * stored id, the picker and remove button change it, and the folder link reads it. Submit saves
 * its id, or 0 when empty, to the DControl record and the in-memory copy, then refreshes the
 * editing border.
 */
using Common;
using Common.Data;
using Model;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditABCDButtonMouseDownWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditABCDButtonMouseDownWindow : Window
    {

        readonly Bll.StorageImageBll storageImageBll = new Bll.StorageImageBll();
        readonly Bll.DControlBll dControlBll = new Bll.DControlBll();
        readonly FrameworkElement currElement = null;
        DControl currDControl = null;
        readonly Editing editing;

        /// <summary>
        /// Resolved path of the image shown on the button, or of the add-image icon when there is
        /// none.
        /// </summary>
        string storageIdOfMouseDownUrl = "";

        public EditABCDButtonMouseDownWindow(Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.editing = editing;
            this.currElement = currElement;
            currDControl = (DControl)currElement.Tag;
            loadPageData(currDControl);
        }

        private void loadPageData(DControl ctl)
        {
            StorageImage storageImageOfMouseDown = null;
            // An id of 0 or less means there is no pressed image, so no lookup is done and Tag
            // stays null.
            if (ctl.storageIdOfMouseDown > 0)
            {
                storageImageOfMouseDown = storageImageBll.get(ctl.storageIdOfMouseDown);
            }
            storageIdOfMouseDown.Tag = storageImageOfMouseDown;
            string iFullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            storageIdOfMouseDownUrl = FileUtil.notExistsShowDefault(iFullProjectPath + storageImageOfMouseDown?.url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);
            storageIdOfMouseDown.Background = new ImageBrush() { ImageSource = FileUtil.readImage(storageIdOfMouseDownUrl), Stretch = Stretch.Uniform };
            storageIdOfMouseDown.Click += btn_Click;

            removeBtn.Background = new ImageBrush()
            {
                ImageSource = Common.FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };
            removeBtn.Click += removeBtnClick;

            //设置 打开 文件所在目录
            url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
        }

        //设置 打开 文件所在目录
        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            StorageImage storageImageOfMouseDown = null;
            object tg = storageIdOfMouseDown.Tag;
            // With no image chosen there is no folder to open, so the click does nothing.
            if (tg == null) return;

            storageImageOfMouseDown = (StorageImage)tg;

            string iFullProjectPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // The folder comes from whatever image Tag holds now, so it follows a newly picked
            // image even before it is saved.
            string directory = FileUtil.getDirectory(iFullProjectPath + storageImageOfMouseDown.url);

            FileUtil.openFile(directory);

        }

        private void removeBtnClick(object sender, RoutedEventArgs e)
        {
            // Clearing Tag is what makes submit store 0; the record itself only changes on submit.
            storageIdOfMouseDown.Tag = null;
            storageIdOfMouseDown.Background = new ImageBrush() { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage), Stretch = Stretch.Uniform };
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // The button itself is passed to the selector, and submit reads whatever its Tag holds
            // once this modal dialog returns.
            new EditBackgroundImageSelectorWindow(storageIdOfMouseDown).ShowDialog();

        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {

            StorageImage storageImageOfMouseDown = null;
            object tg = storageIdOfMouseDown.Tag;
            if (tg != null)
            {
                storageImageOfMouseDown = (StorageImage)tg;
            }

            DControl dc = dControlBll.get(currDControl.id);

            // A null Tag is saved as 0, the same value that loading treats as no image.
            dc.storageIdOfMouseDown = storageImageOfMouseDown == null?0: storageImageOfMouseDown.id;

            dControlBll.update(dc);

            //更新 内存数据
            currDControl.storageIdOfMouseDown = dc.storageIdOfMouseDown;

            currElement.Tag = currDControl;

            //更新 选择边框
            editing.updateEditingBorder(currDControl);

            Close();
        }

    }
}
