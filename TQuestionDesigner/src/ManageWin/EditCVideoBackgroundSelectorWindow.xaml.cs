/*
 * Shows every video of the project at once, without paging, as a button with its cover image and
 * name. A click writes the StorageVideo into the target button's Tag, paints the same cover as its
 * background and closes the dialog. coverOf is the shared step that turns a video into a cover
 * path, used both for the tiles and for the chosen background.
 */
using Bll;
using Common;
using Common.Data;
using Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Lists the project's videos by their cover images; the chosen video goes into the target's
    /// Tag and its cover into the target's background.
    /// </summary>
    public partial class EditCVideoBackgroundSelectorWindow : Window
    {
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly Button target;

        public EditCVideoBackgroundSelectorWindow(Button target)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.target = target;
            // Builds one tile per video, each with its own cover lookup through coverOf.
            foreach (StorageVideo storageVideo in storageVideoBll.findAll())
            {
                StackPanel tile = new StackPanel() { Width = 100, Margin = new Thickness(10) };
                tile.Children.Add(new Image() { Height = 75, Source = FileUtil.readImage2(coverOf(storageVideo), 200), Stretch = Stretch.Uniform });
                tile.Children.Add(new TextBlock() { Text = storageVideo.origFilename, TextTrimming = TextTrimming.CharacterEllipsis });
                Button button = new Button() { Tag = storageVideo, ToolTip = storageVideo.origFilename, Content = tile };
                button.Click += videoButtonClick;
                videoListWrap.Children.Add(button);
            }
        }

        /// <summary>
        /// The full path of the video's cover image, or of the add-image icon when it has none.
        /// </summary>
        private string coverOf(StorageVideo storageVideo)
        {
            // A storageImageId of 0 or less means the video has no cover, so no lookup is made.
            StorageImage storageImage = storageVideo.storageImageId > 0 ? storageImageBll.get(storageVideo.storageImageId) : null;
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // With no cover, storageImage?.url is null and the concatenation yields the project
            // directory alone.
            return FileUtil.notExistsShowDefault(dir + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);
        }

        private void videoButtonClick(object sender, RoutedEventArgs e)
        {
            StorageVideo storageVideo = (StorageVideo)((Button)sender).Tag;
            target.Tag = storageVideo;
            // The cover is looked up again through coverOf instead of being taken from the clicked
            // tile.
            target.Background = new ImageBrush() { ImageSource = FileUtil.readImage(coverOf(storageVideo)), Stretch = Stretch.Uniform };
            // Closes the dialog with true once the target holds the video and its cover.
            DialogResult = true;
        }
    }
}
