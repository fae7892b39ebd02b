/*
 * Manages the project's media store in four tabs. The constructor selects the requested tab, then
 * fills all four: images page by page, files and videos in full, and the 3D model folder tree.
 * Image, file and video tiles share initOneTile, whose button asks, runs the caller's delete
 * action and drops the tile. Uploads copy the picked file into the project through UploadUtil,
 * insert a row and put the new tile first. 3D models are listed per selected folder, and folder,
 * move and delete work goes to separate dialogs given the tree or the model panel.
 */
using Bll;
using Common;
using Common.Data;
using Common.util;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TQuestionDesigner.FolderWin;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// The project's media store: images, files (sounds), videos (upload, delete) and 3D models in folders.
    /// </summary>
    public partial class StorageManagerWindow : Window
    {
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly StorageFileBll storageFileBll = new StorageFileBll();
        private readonly StorageVideoBll storageVideoBll = new StorageVideoBll();
        private readonly StorageModel3DBll storageModel3DBll = new StorageModel3DBll();
        private readonly StorageModel3DFolderBll storageModel3DFolderBll = new StorageModel3DFolderBll();
        /// <summary>
        /// Number of the last image page loaded, 0 before any; loadNextImagePage raises it before
        /// fetching, so the first page is 1.
        /// </summary>
        private int currPage = 0;
        private readonly int pageSize = 20;
        /// <summary>
        /// Only the image, file and video code reads this field; the 3D model code uses the
        /// selected folder instead.
        /// </summary>
        private readonly int folderId = 1;                      //images, files and videos go to the root folder

        /// <param name="item">name of the tab to open on: "imageItem", "fileItem", "videoItem" or "model3DItem"</param>
        public StorageManagerWindow(string item)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // An unknown name, or a control that is not a TabItem, leaves the default tab
            // selected.
            if (FindName(item) is TabItem tabItem)
            {
                tabItem.IsSelected = true;
            }
            // Every tab is filled here, whichever tab was asked for.
            loadNextImagePage();
            foreach (StorageFile storageFile in storageFileBll.findAll())
                fileListWrap.Children.Insert(0, initOneTile(storageFile.origFilename, () => storageFileBll.delete(storageFile)));
            foreach (StorageVideo storageVideo in storageVideoBll.findAll())
                videoListWrap.Children.Insert(0, initOneTile(storageVideo.origFilename, () => storageVideoBll.delete(storageVideo)));
            initFolderTree();
        }

        #region 图片
        private void loadNextImagePage()
        {
            currPage++;
            // Fetches up to pageSize images of the root folder; a short page hides the More
            // button.
            List<StorageImage> list = storageImageBll.getNextPage(currPage, pageSize, folderId, "");
            foreach (StorageImage storageImage in list)
            {
                imageListWrap.Children.Add(initOneImage(storageImage));
            }
            moreImageButton.Visibility = list.Count < pageSize ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// A tile with the image's thumbnail above its name.
        /// </summary>
        private Canvas initOneImage(StorageImage storageImage)
        {
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = FileUtil.notExistsShowDefault(dir + storageImage.url, AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);
            // The tile is built first and the thumbnail inserted at index 0, so it is drawn
            // beneath the name and the delete button, since a Canvas draws its children in order.
            Canvas imageCanvas = initOneTile(storageImage.origFilename, () => storageImageBll.delete(storageImage));
            imageCanvas.Children.Insert(0, new Image() { Width = 100, Height = 75, Source = FileUtil.readImage2(url, 200), Stretch = Stretch.Uniform });
            return imageCanvas;
        }

        /// <summary>
        /// A tile: the name and a delete button in the corner, which asks, deletes through delete and drops the tile.
        /// </summary>
        private Canvas initOneTile(string name, Action delete)
        {
            Canvas canvas = new Canvas() { Width = 100, Height = 100, Margin = new Thickness(10) };
            Label nameLabel = new Label() { Width = 100, Height = 25, Content = name, ToolTip = name };
            // The label is pinned to the bottom, leaving the top 75 of the tile's 100 pixels for
            // the thumbnail.
            nameLabel.SetValue(Canvas.BottomProperty, 0d);
            canvas.Children.Add(nameLabel);
            Button deleteButton = new Button()
            {
                Width = 16,
                Height = 16,
                BorderThickness = new Thickness(0),
                Background = new ImageBrush()
                {
                    ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                    Stretch = Stretch.UniformToFill
                }
            };
            // Offsets of -8 on a 16-pixel button put its centre on the tile's top-right corner.
            deleteButton.SetValue(Canvas.RightProperty, -8d);
            deleteButton.SetValue(Canvas.TopProperty, -8d);
            deleteButton.Click += (sender, e) =>
            {
                if (MessageBox.Show("确定要删除 " + name + " 吗？", "删除", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // The row is deleted before the tile is removed. The tile's parent is
                    // whichever panel holds it, so one handler serves images, files and videos.
                    delete();
                    ((Panel)canvas.Parent).Children.Remove(canvas);
                }
            };
            canvas.Children.Add(deleteButton);
            return canvas;
        }

        private void More_Image_Click(object sender, RoutedEventArgs e)
        {
            loadNextImagePage();
        }

        private void Upload_Image_Click(object sender, RoutedEventArgs e)
        {
            string filename = chooseFile("图片|*.jpg;*.jpeg;*.png;*.gif;*.bmp");
            if (filename != null)
            {
                // Opened only to read the pixel size stored with the row, and disposed once the
                // row is inserted.
                System.Drawing.Image image = System.Drawing.Image.FromFile(filename);
                string url = UploadUtil.uploadImage(filename, App.localStorage.currentProject.name);
                StorageImage storageImage = storageImageBll.insert(filename, url, image.Width, image.Height, folderId);
                image.Dispose();
                // The new image goes first, ahead of the pages already loaded; currPage does not
                // change.
                imageListWrap.Children.Insert(0, initOneImage(storageImage));
            }
        }

        /// <summary>
        /// The file the user picks through the filter, null when cancelled.
        /// </summary>
        private string chooseFile(string filter)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = filter;
            // Returns null when the dialog is cancelled, and every upload handler checks for that
            // before copying.
            return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.FileName : null;
        }
        #endregion

        #region 文件和视频
        private void Upload_File_Click(object sender, RoutedEventArgs e)
        {
            string filename = chooseFile("声音|*.mp3;*.wav;*.wma|所有文件|*.*");
            if (filename != null)
            {
                // The path UploadUtil returns is what the row stores as its url.
                string url = UploadUtil.upload(filename, App.localStorage.currentProject.name, "file");
                StorageFile storageFile = storageFileBll.insert(filename, url, folderId);
                fileListWrap.Children.Insert(0, initOneTile(storageFile.origFilename, () => storageFileBll.delete(storageFile)));
            }
        }

        private void Upload_Video_Click(object sender, RoutedEventArgs e)
        {
            string filename = chooseFile("视频|*.mp4;*.avi;*.wmv;*.mov;*.mkv;*.flv");
            if (filename != null)
            {
                string url = UploadUtil.upload(filename, App.localStorage.currentProject.name, "video");
                StorageVideo storageVideo = storageVideoBll.insert(filename, url, folderId);
                videoListWrap.Children.Insert(0, initOneTile(storageVideo.origFilename, () => storageVideoBll.delete(storageVideo)));
            }
        }
        #endregion

        #region 3D模型
        /// <summary>
        /// The folder tree from the root folder 1; each item's Tag is its folder id, as the FolderWin windows read it.
        /// </summary>
        private void initFolderTree()
        {
            // Folder 1 is the root. When it does not exist the tree stays empty, no folder can be
            // selected, and the folder commands only show their message.
            StorageModel3DFolder folder = storageModel3DFolderBll.get(1);
            if (folder == null)
                return;
            TreeViewItem rootItem = new TreeViewItem() { Header = folder.name, Tag = folder.id, IsExpanded = true, Padding = new Thickness(5) };
            addChildren(rootItem);
            folderTreeColumn.Items.Add(rootItem);
        }

        private void addChildren(TreeViewItem currItem)
        {
            // A null child list is treated as no children.
            List<StorageModel3DFolder> list = storageModel3DFolderBll.getByParentId((int)currItem.Tag);
            if (list == null)
                return;
            foreach (StorageModel3DFolder child in list)
            {
                TreeViewItem childItem = new TreeViewItem() { Header = child.name, Tag = child.id, Padding = new Thickness(5) };
                currItem.Items.Add(childItem);
                // The recursion loads the whole tree at construction, depth first, with one query
                // per folder.
                addChildren(childItem);
            }
        }

        /// <summary>
        /// The selected folder's id, 0 when none is selected.
        /// </summary>
        private int selectedFolderId()
        {
            TreeViewItem item = folderTreeColumn.SelectedItem as TreeViewItem;
            // Every item's Tag is the int folder id set in initFolderTree or addChildren.
            return item == null ? 0 : (int)item.Tag;
        }

        private void folderTreeColumn_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            loadModel3DList();
        }

        /// <summary>
        /// A tile per model of the selected folder: a check box that marks it for moving or deleting.
        /// </summary>
        private void loadModel3DList()
        {
            // Cleared first, so deselecting or choosing an empty folder shows no leftover tiles.
            storageListWrap.Children.Clear();
            // This local hides the field folderId, which stays 1.
            int folderId = selectedFolderId();
            if (folderId == 0)
                return;
            foreach (StorageModel3D model in storageModel3DBll.getByFolderId(folderId))
            {
                // The model goes in the canvas's Tag, and the check box must stay its first child,
                // because getCheckedModels reads both by position.
                Canvas canvas = new Canvas() { Width = 150, Height = 30, Margin = new Thickness(5), Tag = model };
                canvas.Children.Add(new CheckBox() { Width = 150, Content = model.origFilename, ToolTip = model.origFilename });
                storageListWrap.Children.Add(canvas);
            }
        }

        private void New_Folder_Click(object sender, RoutedEventArgs e)
        {
            if (selectedFolderId() == 0)
            {
                MessageBox.Show("请选择文件夹");
                return;
            }
            new StorageModel3DNewFolderWindow(folderTreeColumn, selectedFolderId()).ShowDialog();
        }

        private void Rename_Folder_Click(object sender, RoutedEventArgs e)
        {
            if (selectedFolderId() == 0)
            {
                MessageBox.Show("请选择文件夹");
                return;
            }
            new StorageModel3DRenameFolderWindow(folderTreeColumn, selectedFolderId()).ShowDialog();
        }

        private void Delete_Folder_Click(object sender, RoutedEventArgs e)
        {
            if (selectedFolderId() == 0)
            {
                MessageBox.Show("请选择文件夹");
                return;
            }
            // Folder 1 is the tree's root; it can be renamed but not deleted.
            if (selectedFolderId() == 1)
            {
                MessageBox.Show("根目录不能删除");
                return;
            }
            new StorageModel3DDeleteFolderWindow(folderTreeColumn, selectedFolderId()).ShowDialog();
            // Reloaded after the dialog closes, so the model list matches whatever folder is
            // selected then.
            loadModel3DList();
        }

        /// <summary>
        /// Copies a model file into the project and stores it in the selected folder, the root when none is selected.
        /// </summary>
        private void Upload_Model3D_Click(object sender, RoutedEventArgs e)
        {
            string filename = chooseFile("3D模型|*.obj");
            if (filename != null)
            {
                string url = UploadUtil.upload(filename, App.localStorage.currentProject.name, "model3D");
                // With no folder selected, the model goes to root folder 1.
                storageModel3DBll.insert(filename, url, selectedFolderId() == 0 ? 1 : selectedFolderId());
                // When nothing is selected this reload shows nothing, so a model stored in the
                // root appears only once the root is selected.
                loadModel3DList();
            }
        }

        private void Move_Model3D_Click(object sender, RoutedEventArgs e)
        {
            List<StorageModel3D> list = new List<StorageModel3D>();
            List<Canvas> canvasList = new List<Canvas>();
            // Returns here when no model is checked; getCheckedModels has already shown the
            // message.
            if (!getCheckedModels(list, canvasList))
                return;
            // The models and their tiles go in as parallel lists, index for index, along with the
            // panel that holds the tiles.
            new StorageModel3DMoveToFolderWindow(storageListWrap, list, canvasList).ShowDialog();
        }

        private void Delete_Model3D_Click(object sender, RoutedEventArgs e)
        {
            List<StorageModel3D> list = new List<StorageModel3D>();
            List<Canvas> canvasList = new List<Canvas>();
            if (!getCheckedModels(list, canvasList))
                return;
            new DeleteModel3DWindow(storageListWrap, list, canvasList).ShowDialog();
        }

        /// <summary>
        /// Fills the lists with the checked models and their tiles; false (with a message) when none is checked.
        /// </summary>
        private bool getCheckedModels(List<StorageModel3D> list, List<Canvas> canvasList)
        {
            foreach (Canvas canvas in storageListWrap.Children)
            {
                // Comparing with == true also treats a null IsChecked as unchecked.
                if (((CheckBox)canvas.Children[0]).IsChecked == true)
                {
                    list.Add((StorageModel3D)canvas.Tag);
                    canvasList.Add(canvas);
                }
            }
            // Both lists stay empty in this case, so the callers stop before opening a dialog.
            if (list.Count == 0)
            {
                MessageBox.Show("请选择模型");
                return false;
            }
            return true;
        }
        #endregion
    }
}
