/*
 * Lets the user pick or upload a GIF from the project's image store and assign it to the element
 * passed in, which is cast to TipGif on submit. The constructor loads the first page of folder 1
 * and builds the folder tree. Clicking a folder resets the paging fields and calls init again, and
 * scrolling to the bottom loads further pages. Each page is fetched synchronously, but its tiles
 * are queued on the dispatcher at Background priority, so they appear after the fetch returns.
 * Selection state lives in each tile's ImageListTag, and the chosen record is kept in
 * storageImage, which Submit reads.
 */
using Common.control;
using Common.util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Ink;
using Common;
using System.Diagnostics;
using Common.Data;
using Model;
using Bll;
using System.Windows.Markup;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditTipGifSelectorWindow.xaml 的交互逻辑
    /// </summary>

    public partial class EditTipGifSelectorWindow : Window
    {
        private readonly StorageImageBll storageImageBll = new StorageImageBll();           //图片操作业务操作类
        private readonly DControlBll dControlBll = new DControlBll();                       //控件操作业务操作类
        private readonly StorageImageFolderBll storageImageFolderBll = new StorageImageFolderBll();     //图片目录树接口
        private readonly FrameworkElement currElement;                                      //当前要重设图片的元素，如重设图片按钮是从标签图的右键菜单中点击进来的，这个元素就是这个标签图实例

        /// <summary>
        /// Record of the currently selected tile. It is null until a tile is clicked or a file is
        /// uploaded, and Submit refuses to go on while its ext is not .gif.
        /// </summary>
        private Model.StorageImage storageImage = null;

        /// <summary>
        /// Incremented before each fetch, so starting at 0 means the first request asks for page 1;
        /// the folder click handler sets it back to 0.
        /// </summary>
        private int currPage = 0;                               //图片搜索的页码
        private readonly int pageSize = 10;                      //每页图片数
        /// <summary>
        /// Starts at 1, the same id StorageImage_InitFolder uses as the tree root, so the first
        /// list shown belongs to that root folder. Uploads are stored under this id, and queued
        /// tiles are compared against it.
        /// </summary>
        private int folderId = 1;                               //目录ID
        /// <summary>
        /// Set once a fetch returns no records; from then on it blocks both init and scroll loading
        /// until a folder click clears it.
        /// </summary>
        private bool isLastPage = false;                        //是否已是最后一页
        private bool isLoading = false;                         //是否在加载中

        public EditTipGifSelectorWindow(FrameworkElement currElement)        //重设图片，此时设置currElement
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            // init must run after InitializeComponent because it uses imageListWrap and
            // imageListScrollViewer from the XAML.
            init();
            StorageImage_InitFolder();
        }

        /// <summary>
        /// The guard also covers the Clear call, so while isLastPage is true the old tiles stay on
        /// screen; the folder click handler resets isLastPage before calling this.
        /// </summary>
        private void init()                                     //作初始化用处（打开★所有★图片界面的时候调用一次，点击搜索目录树的时候调用）
        {
            if (!isLoading && !isLastPage)                      //如果上一次的刷新正好刷完，滚动条的事件判断不是最后一页，就会再调用一次，这会导致刷出重复的，为了解决这个问题，添加判断是否已在加载中
            {
                isLoading = true;
                imageListWrap.Children.Clear();
                initImageList();
                isLoading = false;
            }
            // init runs again on every folder click, so the handler is taken off before it is added.
            imageListScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(imageListScrollViewerChanged);
            imageListScrollViewer.ScrollChanged += new ScrollChangedEventHandler(imageListScrollViewerChanged);
        }

        /// <summary>
        /// Loads the next page once VerticalOffset reaches ScrollableHeight, e.g. ScrollableHeight
        /// 420 and the thumb dragged to 420 requests one more page of 10. While the tiles fit
        /// without scrolling, ScrollableHeight is 0, so a ScrollChanged raised by an extent or size
        /// change also meets the condition and loads another page.
        /// </summary>
        private void imageListScrollViewerChanged(object sender, ScrollChangedEventArgs e)      //当滚动到最下端时自动加载下一页，用这样的办法实现分页，不给用户重新选择的机会，一直往下滚就能一直搜索到结果
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;
            double offset = scrollViewer.VerticalOffset;
            double canScrollOffset = imageListScrollViewer.ScrollableHeight;
            if (offset >= canScrollOffset)                                                      //滚动到了最下端
            {
                if (!isLoading && !isLastPage)                                                  //如果上一次的刷新正好刷完，滚动条的事件判断不是最后一页，就会再调用一次，这会导致刷出重复的，为了解决这个问题，添加判断是否已在加载中
                {
                    isLoading = true;
                    initImageList();
                    isLoading = false;
                }
            }
        }

        /// <summary>
        /// Advances currPage, then fetches that page of folderId with pageSize and an empty last
        /// argument. The tiles are not built here: each record is queued to ImageListWrapControlAdd
        /// through BeginInvoke, so they are added after this method and its caller return, when
        /// isLoading is already false again.
        /// </summary>
        private void initImageList()                            //初始化图片列表（内部方法不要重复调用，会有多线程问题）
        {
            currPage++;
            List<Model.StorageImage> list = storageImageBll.getNextPage(currPage, pageSize, folderId, "");
            if (list == null || list.Count == 0)
            {
                isLastPage = true;                              //设置已到最末页
            }
            foreach (Model.StorageImage storageImage in list)
            {
                imageListWrap.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action<Model.StorageImage>(ImageListWrapControlAdd), storageImage);       //每张图片会运行一次ImageListWrapControlAdd方法
            }
        }

        private void ImageListWrapControlAdd(Model.StorageImage storageImage)
        {
            // A tile still queued from a folder that is no longer shown is dropped.
            if (storageImage.folderId != folderId) return;
            // The tile is built only when the queued item runs, so its image file is read at that
            // point too.
            Canvas item = initOneImage(storageImage);
            imageListWrap.Children.Add(item);       //这里实际是添加了一个标签图元素。
        }

        /// <summary>
        /// Builds one 100×100 tile with the image in the top 75 pixels, a semi-transparent black
        /// strip showing the stored pixel size, the original file name in the bottom 25 pixels, and
        /// a hidden select button in the top-left corner. The ImageListTag on Tag carries the
        /// record and the selected flag that the selection and hover handlers read.
        /// </summary>
        private Canvas initOneImage(Model.StorageImage storageImage)                //初始化一张image的图片
        {
            ImageListTag imageListTag = new ImageListTag();
            imageListTag.isSelected = false;
            imageListTag.storageImage = storageImage;
            // The Name "imageCanvas" is how selectButtonClick tells a tile click from a button
            // click, so it must stay unchanged.
            Canvas imageCanvas = new Canvas() { Name = "imageCanvas" };  //这个是先将所有的标签图存为一个实例canvas，再添加到imageListWrap上。内容canvas包裹了一个image
            imageCanvas.Width = 100;
            imageCanvas.Height = 100;
            imageCanvas.Margin = new Thickness(10);                     //图片与图片之间的空隙。
            imageCanvas.Tag = imageListTag;
            // The stored url is appended to the full project path; notExistsShowDefault is also
            // given an image path under the application base directory.
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            string url = FileUtil.notExistsShowDefault(dir + storageImage.url, System.AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);
            Image image = new Image()
            {
                Name = "image",
                Width = 100,
                Height = 75,
                Source = FileUtil.readImage2(url, 200),
                Stretch = Stretch.Uniform
            };
            Canvas bottomCanvas = new Canvas()                                          //图片尺寸信息的背景
            {
                Name = "bg",
                Background = Brushes.Black,
                Width = 100,
                Height = 24,
                Opacity = 0.6
            };
            // Bottom 25 places the 24-pixel strip just above the 25-pixel name label, so it
            // overlays the lower part of the 75-pixel image.
            bottomCanvas.SetValue(Canvas.BottomProperty, 25d);
            bottomCanvas.SetValue(Canvas.LeftProperty, 0d);
            Label widthHeightLabel = new Label()
            {
                Width = 100,
                Height = 24,
                Content = storageImage.actualWidth.ToString() + "×" + storageImage.actualHeight.ToString(),
                Foreground = Brushes.White
            };
            widthHeightLabel.SetValue(Canvas.LeftProperty, 0d);
            widthHeightLabel.SetValue(Canvas.TopProperty, 0d);
            bottomCanvas.Children.Add(widthHeightLabel);
            Button deleteButton = new Button()                                          //删除按钮
            {
                Width = 16,
                Height = 16,
                BorderThickness = new Thickness(0),
                Background = new ImageBrush()
                {
                    ImageSource = FileUtil.readImage(System.AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                    Stretch = Stretch.UniformToFill
                }
            };
            deleteButton.SetValue(Canvas.RightProperty, -8d);
            deleteButton.SetValue(Canvas.TopProperty, -8d);
            Label nameLabel = new Label()
            {
                Width = 100,
                Height = 25,
                Content = storageImage.origFilename
            };
            nameLabel.SetValue(Canvas.LeftProperty, 0d);
            nameLabel.SetValue(Canvas.BottomProperty, 0d);
            nameLabel.ToolTip = nameLabel.Content;
            // The Name "selectButton" is looked up by selectButtonClick and by
            // FrameworkElementUtil.getByName in the selection and hover handlers.
            Button selectButton = new Button()                                          //选择此图片按钮的布局
            {
                Name = "selectButton",
                Tag = storageImage.id,
                Width = 24,
                Height = 24,
                BorderThickness = new Thickness(0),
            };
            selectButton.SetValue(Canvas.LeftProperty, 7d);
            selectButton.SetValue(Canvas.TopProperty, 7d);
            selectButton.Background = new ImageBrush()
            {
                ImageSource = new BitmapImage(new Uri("Resources/ico_media_select.png", UriKind.Relative)),
                Stretch = Stretch.UniformToFill
            };
            // Hidden rather than Collapsed, so the button keeps its place; hovering shows it, and
            // selecting keeps it shown with the active icon.
            selectButton.Visibility = Visibility.Hidden;
            imageCanvas.MouseEnter += new MouseEventHandler(imageCanvasMouseEnter);     //注册显示选择按钮的事件
            imageCanvas.MouseLeave += new MouseEventHandler(imageCanvasMouseLeave);
            // The tile's own mouse-down and the button's Click both lead to selectButtonClick, so
            // a click anywhere on the tile selects it.
            imageCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(selectButtonClick);
            selectButton.Click += new RoutedEventHandler(selectButtonClick);
            imageCanvas.Children.Add(image);
            imageCanvas.Children.Add(bottomCanvas);
            imageCanvas.Children.Add(nameLabel);
            imageCanvas.Children.Add(selectButton);

            return imageCanvas;
        }

        /// <summary>
        /// Resolves the tile from whichever element raised the event: either the canvas itself, or
        /// the button, whose visual parent is the canvas.
        /// </summary>
        private void selectButtonClick(object sender, RoutedEventArgs e)
        {
            Canvas imageCanvas = null;
            FrameworkElement element = (FrameworkElement)sender;
            if (element.Name == "imageCanvas")
            {
                imageCanvas = (Canvas)element;
            }
            else if (element.Name == "selectButton")
            {
                imageCanvas = (Canvas)VisualTreeHelper.GetParent(element);
            }
            selectButton(imageCanvas);
        }

        /// <summary>
        /// Every tile is cleared first and this one is marked afterwards, so at most one tile is
        /// selected at a time. Its record then becomes storageImage for Submit.
        /// </summary>
        private void selectButton(Canvas imageCanvas)               //选择此图片按钮事件（点击的时候会运行一次这个方法）
        {
            unselectedAllImage();                                   //首先去掉所有动画
            selectCurrImage(imageCanvas);
            ImageListTag tag = (ImageListTag)imageCanvas.Tag;       //这个是Canvas结构：imageCanvas>imageListTag
            storageImage = tag.storageImage;                        //读储存在Canvas的数据
        }

        /// <summary>
        /// Each child of the wrap panel is cast to Canvas with an ImageListTag, which holds while
        /// only tiles from initOneImage are added. Only tiles flagged as selected are reset to the
        /// hidden button with the inactive icon.
        /// </summary>
        private void unselectedAllImage()                           //去掉所有选择动画
        {
            foreach (Canvas child in imageListWrap.Children)
            {
                ImageListTag tag = (ImageListTag)child.Tag;
                if (tag.isSelected)
                {
                    Button button = (Button)FrameworkElementUtil.getByName(child, "selectButton");
                    if (button != null)
                    {
                        button.Visibility = Visibility.Hidden;
                        button.Background = new ImageBrush()
                        {
                            ImageSource = new BitmapImage(new Uri("Resources/ico_media_select.png", UriKind.Relative)),
                            Stretch = Stretch.UniformToFill
                        };
                    }
                    tag.isSelected = false;
                    child.Tag = tag;
                }
            }
        }

        /// <summary>
        /// Swaps in the active icon and keeps the button visible. Setting isSelected makes the
        /// hover handlers leave this tile's button alone.
        /// </summary>
        private void selectCurrImage(Canvas imageCanvas)            //对当前子画布进行操作加上选择按钮，如果移开就会销毁掉
        {
            Button button = (Button)FrameworkElementUtil.getByName(imageCanvas, "selectButton");
            if (button != null)
            {
                button.Visibility = Visibility.Visible;
                button.Background = new ImageBrush()
                {
                    ImageSource = new BitmapImage(new Uri("Resources/ico_media_select_active.png", UriKind.Relative)),
                    Stretch = Stretch.UniformToFill
                };
            }
            ImageListTag tag = (ImageListTag)imageCanvas.Tag;
            tag.isSelected = true;
            imageCanvas.Tag = tag;
        }

        /// <summary>
        /// Shows the inactive button while the pointer is over an unselected tile; the leave
        /// handler hides it again, except on the selected tile.
        /// </summary>
        private void imageCanvasMouseEnter(object sender, MouseEventArgs e)
        {
            Canvas imageCanvas = (Canvas)sender;
            ImageListTag tag = (ImageListTag)imageCanvas.Tag;
            if (imageCanvas != null && !tag.isSelected)
            {
                FrameworkElement frameworkElement = FrameworkElementUtil.getByName(imageCanvas, "selectButton");
                if (frameworkElement != null)
                {
                    frameworkElement.Visibility = Visibility.Visible;
                }
            }
        }

        private void imageCanvasMouseLeave(object sender, MouseEventArgs e)
        {
            Canvas imageCanvas = (Canvas)sender;
            ImageListTag tag = (ImageListTag)imageCanvas.Tag;
            if (imageCanvas != null && !tag.isSelected)
            {
                FrameworkElement frameworkElement = FrameworkElementUtil.getByName(imageCanvas, "selectButton");
                if (frameworkElement != null)
                {
                    frameworkElement.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Lets the user pick one .gif file and uploads it into the current project. It is recorded
        /// under the current folderId, with its dimensions read through System.Drawing. Its tile is
        /// then put at the front of the list already selected, so Submit can be pressed straight
        /// away.
        /// </summary>
        private void Open_Dialogue_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "GIF图片|*.gif;";
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = dlg.FileName;
                if (filename != "" || filename != null)
                {
                    // The image is opened only to read Width and Height; Dispose releases the file
                    // that Image.FromFile keeps open.
                    System.Drawing.Image image = System.Drawing.Image.FromFile(filename);   //首先本地选择文件
                    string url = UploadUtil.uploadImage(filename, App.localStorage.currentProject.name);   //上传图片，如果移动文件失败，会在缓存文件夹里删除（不需要再来一次删除操作）
                    StorageImage uploadedImage = storageImageBll.insert(filename, url, image.Width, image.Height, folderId); //保存到数据库
                    image.Dispose();                                                          //释放本地文件
                    Canvas imageCanvas = initOneImage(uploadedImage);
                    // Inserted at index 0 so the new upload appears first, ahead of the pages
                    // already loaded.
                    imageListWrap.Children.Insert(0, imageCanvas);
                    selectButton(imageCanvas);                                                //隐含选择对应图片
                }
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // The extension is compared case-insensitively, so ".GIF" passes. With no selection,
            // ext is null and the same message is shown.
            var ext = storageImage?.ext?.ToLower();
            if (".gif" != ext)
            {
                MessageBox.Show("请选择gif文件");
                return;
            }
            string dir = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // The file path is resolved the same way as in initOneImage, but with a different
            // fallback image.
            string url = FileUtil.notExistsShowDefault(dir + storageImage?.url, System.AppDomain.CurrentDomain.BaseDirectory + Params.AnswerWrongImageNotExists);
            // The constructor accepts any FrameworkElement, but this cast requires it to be a
            // TipGif.
            TipGif tipGif = (TipGif)currElement;
            tipGif.updateElement(url, true);
            // The element keeps the chosen record on its Tag after its image is updated.
            currElement.Tag = storageImage;
            this.Close();
        }

        private void imageManagerClick(object sender, RoutedEventArgs e)
        {
            // Opens the storage manager as a modal dialog, so this window is blocked until it
            // closes.
            StorageManagerWindow window = new StorageManagerWindow("imageItem");
            window.ShowDialog();
        }

        private void folderTreeColumn_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops the window from being moved as boundary feedback
            // when a touch pan of the folder tree reaches its end.
            e.Handled = true;
        }

        /// <summary>
        /// Loads folder 1 as the expanded root, fills its subtree recursively, and attaches the
        /// click handler. If folder 1 is not found, it returns before the handler is attached.
        /// Calling it a second time would add a second MouseLeftButtonUp handler.
        /// </summary>
        private void StorageImage_InitFolder()                          //初始化图片目录树，只有第一次需要调用一次
        {
            Model.StorageImageFolder folder = storageImageFolderBll.get(1);
            if (folder == null)
                return;
            TreeViewItem currItem = new TreeViewItem();
            currItem.IsExpanded = true;
            currItem.Header = folder.name;
            currItem.Tag = folder.id;
            currItem.Padding = new Thickness(5);
            StorageImage_GetTreeViewItemChildren(currItem);
            folderTreeColumn.MouseLeftButtonUp += new MouseButtonEventHandler((object sender, MouseButtonEventArgs e) => StorageImage_TreeView_MouseLeftButtonUp(sender, e));
            folderTreeColumn.Items.Clear();
            folderTreeColumn.Items.Add(currItem);
        }

        /// <summary>
        /// Depth-first: each child is added to its parent before its own children are fetched, with
        /// one getByParentId call per folder. A null list ends that branch.
        /// </summary>
        private TreeViewItem StorageImage_GetTreeViewItemChildren(TreeViewItem currItem)                //迭代方法
        {
            int folderId = (int)currItem.Tag;
            List<Model.StorageImageFolder> list = storageImageFolderBll.getByParentId(folderId);
            if (list == null)
                return null;

            foreach (Model.StorageImageFolder child in list)
            {
                TreeViewItem childItem = new TreeViewItem();
                childItem.Header = child.name;
                childItem.Tag = child.id;
                childItem.Padding = new Thickness(5);
                currItem.Items.Add(childItem);                  //将这个加入上级
                StorageImage_GetTreeViewItemChildren(childItem); //调用自身查找下级是否存在
            }
            return currItem;
        }

        private void StorageImage_TreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The handler sits on the whole tree, so e.Source is checked by type name; clicks that
            // land on anything else are marked handled and ignored.
            if (e.Source.GetType().Name != "TreeViewItem")      //只处理点击在TreeViewItem上的事件
            {
                e.Handled = true;
            }
            else
            {
                try
                {
                    TreeViewItem tvi = (TreeViewItem)e.Source;
                    object tag = tvi.Tag;
                    if (tag != null)
                    {
                        // Paging state is reset before init so its guard passes and the new folder
                        // starts at page 1. For example, after folder 1 was scrolled to its last
                        // page, clicking folder 5 sets currPage 0, isLastPage false and folderId
                        // 5; init then clears the wrap panel and fetches page 1 of folder 5.
                        isLoading = false;
                        isLastPage = false;
                        currPage = 0;
                        // Tag holds the int id set when the tree was built, and it is parsed back
                        // from its string form.
                        folderId = int.Parse(tag.ToString());
                        init();
                    }
                    else
                    {
                        MessageBox.Show("没有tag:" + tvi.Header.ToString());
                    }
                }
                catch (ArgumentNullException)
                {
                    MessageBox.Show("页面不能为空");
                }
                catch (ArgumentException)
                {
                    MessageBox.Show("页面地址异常");
                }
                catch (UriFormatException)
                {
                    MessageBox.Show("页面地址格式化异常");
                }
                catch (Exception ex)
                {
                    // A FormatException from int.Parse is not an ArgumentException, so it lands
                    // here, together with any other error raised from init.
                    MessageBox.Show("找不到此页面" + ex.Message.ToString() + ex.StackTrace);
                }
            }
        }
    }
}
