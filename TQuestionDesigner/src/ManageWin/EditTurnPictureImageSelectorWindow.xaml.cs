/*
 * Shows all of the project's images at once as check boxes, each with a thumbnail and its name. On
 * submit the checked images are appended to the list the caller passed in, and the dialog closes
 * with true. Closing it any other way leaves that list untouched.
 */
using Bll;
using Common;
using Common.Data;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Lists the project's images; the checked ones are added to the list the caller gave.
    /// </summary>
    public partial class EditTurnPictureImageSelectorWindow : Window
    {
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        /// <summary>
        /// Owned by the caller and filled in place; this window only appends to it and never clears
        /// it.
        /// </summary>
        private readonly List<StorageImage> selectorImgList;

        public EditTurnPictureImageSelectorWindow(List<StorageImage> selectorImgList)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.selectorImgList = selectorImgList;
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            foreach (StorageImage storageImage in storageImageBll.findAll())
            {
                // A missing file shows the not-found picture in its place.
                string url = FileUtil.notExistsShowDefault(dir + storageImage.url, AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);
                StackPanel tile = new StackPanel { Width = 100 };
                tile.Children.Add(new Image { Height = 75, Source = FileUtil.readImage2(url, 200), Stretch = Stretch.Uniform });
                tile.Children.Add(new TextBlock { Text = storageImage.origFilename, TextTrimming = TextTrimming.CharacterEllipsis });
                // The check box's Tag carries the image that Submit_Button_Click reads back.
                imageListWrap.Children.Add(new CheckBox { Tag = storageImage, ToolTip = storageImage.origFilename, Content = tile, Margin = new Thickness(10) });
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // The images are added in the order they are listed.
            foreach (CheckBox checkBox in imageListWrap.Children)
            {
                // These check boxes are created two-state, so IsChecked holds true or false and
                // .Value is read directly.
                if (checkBox.IsChecked.Value)
                {
                    selectorImgList.Add((StorageImage)checkBox.Tag);
                }
            }
            DialogResult = true;
        }
    }
}
