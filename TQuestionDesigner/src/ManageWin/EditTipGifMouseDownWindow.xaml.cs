/*
 * Picks the image a TipGif shows when pressed, stored in the control's storageIdOfMouseDown. A
 * preview TipGif is built from the current image, or from a default "answer wrong" image path when
 * there is none or the file is missing. The selected StorageImage is held in the preview's Tag.
 * Clicking the preview opens a selector window on it, and the remove button clears it. Submit
 * saves that image's id, or 0 if none, to the stored control and copies it into the element's
 * control.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Common;
using Model;
using TQuestionDesigner.manage;
using Bll;
using Common.control;
using System.Windows.Input;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Interaction logic for EditTipGifMouseDownWindow.xaml
    /// </summary>
    public partial class EditTipGifMouseDownWindow : System.Windows.Window
    {
        private readonly Editing editing;
        private readonly FrameworkElement currElement = null;
        private DControl currDControl = null;
        private StorageImageBll storageImageBll = new StorageImageBll();
        private DControlBll dControlBll = new DControlBll();
        /// <summary>
        /// Full path of the image loaded into the preview, either the stored file or the default.
        /// </summary>
        private string storageIdOfMouseDownUrl = "";
        /// <summary>
        /// Preview element whose Tag is the single place the chosen StorageImage is kept between
        /// clicks and submit.
        /// </summary>
        private TipGif tipGif = null;
        public EditTipGifMouseDownWindow(Editing editing, FrameworkElement currElement)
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
            StorageImage storage = null;
            // Zero or a negative id means no image, so storage stays null and the default path is
            // used.
            if (ctl.storageIdOfMouseDown > 0)
            {
                storage = storageImageBll.get(ctl.storageIdOfMouseDown);
            }

            string fullProject = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            storageIdOfMouseDownUrl = Common.FileUtil.notExistsShowDefault(fullProject + storage?.url, AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.AnswerWrongImageNotExists);
            tipGif = new TipGif(storageIdOfMouseDownUrl,storageIdOfMouseDownUrl,true);
            tipGif.Width = 300;
            tipGif.Height = 200;
            // A null Tag here means no image is chosen, which Submit saves as 0.
            tipGif.Tag = storage;
            tipGif.BorderThickness = new Thickness(1.0);
            tipGif.BorderBrush = Brushes.Black;
            imgCanvas.Children.Add(tipGif);

            // Clicking the preview opens the selector, which gets this same TipGif instance.
            tipGif.PreviewMouseLeftButtonUp += btn_Click;

            //* #### 删除按钮
            removeBtn.Background = new ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };
            removeBtn.Click += removeBtnClick;

            url.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;
        }

        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StorageImage storagePic = null;
            Object pictureTagObj = tipGif.Tag;
            // Nothing to open when no image is chosen.
            if (pictureTagObj == null) return;

            storagePic = (StorageImage)pictureTagObj;
            string fullProject = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string directory = FileUtil.getDirectory(fullProject + storagePic.url);
            FileUtil.openFile(directory);
        }

        private void removeBtnClick(object sender, RoutedEventArgs e)
        {
            // Clearing the Tag is what makes Submit store 0.
            tipGif.Tag = null;
            tipGif.clean();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            EditTipGifSelectorWindow selectorWin = new EditTipGifSelectorWindow(tipGif);
            selectorWin.ShowDialog();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            StorageImage storagePic = null;

            Object pictureTagObj = tipGif.Tag;
            if (pictureTagObj != null)
            {
                storagePic = (StorageImage)pictureTagObj;
            }

            DControl dbDControl = dControlBll.get(currDControl.id);
            // Example: a chosen image with id 12 stores 12, while no image stores 0.
            dbDControl.storageIdOfMouseDown = storagePic == null ? 0 : storagePic.id;
            dControlBll.update(dbDControl);

            // These fields are copied onto the existing object, keeping the reference already held
            // by the element.
            currDControl.storageIdOfMouseDown = dbDControl.storageIdOfMouseDown;
            currDControl.isMouseDown = dbDControl.isMouseDown;
            currElement.Tag = currDControl;
            editing.updateEditingBorder(currDControl);

            this.Close();
        }

    }
}
