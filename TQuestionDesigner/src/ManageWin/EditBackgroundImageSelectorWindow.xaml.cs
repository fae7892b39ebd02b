/*
 * Shows the project's images as buttons, one page at a time, and passes the clicked image to the
 * caller's control. The constructor loads the first page. The More and image manager buttons call
 * loadNextPage again, and currPage is the state they share. A missing thumbnail file shows the
 * not-found picture, while a missing background file shows the add-image icon.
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
    /// Lists the project's images; the chosen one goes into the target's Tag and background.
    /// </summary>
    public partial class EditBackgroundImageSelectorWindow : Window
    {
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly Control target;                        //the caller's button
        /// <summary>
        /// Number of the last page loaded, 0 before any; loadNextPage raises it before fetching, so
        /// the first request asks for page 1.
        /// </summary>
        private int currPage = 0;
        private readonly int pageSize = 20;

        public EditBackgroundImageSelectorWindow(Control target)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.target = target;
            loadNextPage();
        }

        /// <summary>
        /// Adds the next page of images of the root folder; a short page hides the more button.
        /// </summary>
        private void loadNextPage()
        {
            currPage++;
            // Folder 1 is the root folder, the same id StorageManagerWindow stores its images
            // under.
            List<StorageImage> list = storageImageBll.getNextPage(currPage, pageSize, 1, "");
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            foreach (StorageImage storageImage in list)
            {
                string url = FileUtil.notExistsShowDefault(dir + storageImage.url, AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);
                Button button = new Button()
                {
                    Width = 100,
                    Height = 100,
                    Margin = new Thickness(10),
                    Tag = storageImage,
                    ToolTip = storageImage.origFilename,
                    Content = new Image() { Source = FileUtil.readImage2(url, 200), Stretch = Stretch.Uniform }
                };
                button.Click += imageButtonClick;
                imageListWrap.Children.Add(button);
            }
            // A page shorter than pageSize means there are no more rows. A full page keeps More
            // visible, so with exactly 20 images one more click fetches an empty page and only
            // then hides the button.
            moreButton.Visibility = list.Count < pageSize ? Visibility.Collapsed : Visibility.Visible;
        }

        private void moreButtonClick(object sender, RoutedEventArgs e)
        {
            loadNextPage();
        }

        private void imageButtonClick(object sender, RoutedEventArgs e)
        {
            // The Tag was set to the image when the button was built in loadNextPage.
            StorageImage storageImage = (StorageImage)((Button)sender).Tag;
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = FileUtil.notExistsShowDefault(dir + storageImage.url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);
            target.Tag = storageImage;
            target.Background = new ImageBrush() { ImageSource = FileUtil.readImage(url), Stretch = Stretch.Uniform };
            // Setting DialogResult closes the window opened with ShowDialog and returns true to
            // the caller.
            DialogResult = true;
        }

        /// <summary>
        /// Images uploaded or deleted in the media store show here after it closes.
        /// </summary>
        private void imageManagerClick(object sender, RoutedEventArgs e)
        {
            new StorageManagerWindow("imageItem").ShowDialog();
            imageListWrap.Children.Clear();
            // Clearing the tiles and resetting to page 0 makes the next call reload from page 1,
            // so images deleted in the store disappear and no image is listed twice.
            currPage = 0;
            loadNextPage();
        }
    }
}
