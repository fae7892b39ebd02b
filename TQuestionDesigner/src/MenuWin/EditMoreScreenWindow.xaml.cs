/*
 * Edits a stored screen configuration in a dialog. loadPageData fills the fields from the record
 * and builds a popup page tree for the home page box and another for the screen-saver page box.
 * The chosen page id lives in each text box's Tag, which the submit handler reads. The tree lists
 * each node's children fifteen at a time, with a pager row whose buttons rebuild that node for
 * another page; the pager keeps its state in a PaginationDto held in its label's Tag. A mouse-down
 * on the main grid closes the popups, and submit checks the input, fills defaults and updates the
 * record.
 */
using Bll;
using Common;
using Common.util;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// EditMoreScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditMoreScreenWindow : Window
    {
        ScreenCfgBll screenCfgBll = new ScreenCfgBll();
        DPageBll dPageBll = new DPageBll();
        /// <summary>
        /// Stays null if no record matches the id, and in that case no fields or page pickers are
        /// set up.
        /// </summary>
        ScreenCfg screenCfg = null;
        CfgBll cfgBll = new CfgBll();
        public EditMoreScreenWindow(int id)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loadPageData(id);
            Submit_Button.Click += Submit_Button_Click;
        }
        private void loadPageData(int id)
        {

            screenCfg = screenCfgBll.get(id);
            // Returning here also skips building the pickers and attaching the grid's mouse-down
            // handler.
            if (screenCfg == null) return;

            diyName.Text = screenCfg.diyName;
            port.Text = screenCfg.port.ToString();

            // Each picker adds its own popup to mainGrid, so the grid ends up with one popup child
            // per picker.
            initTextbox_linkToPageId(mainGrid, indexPageId, screenCfg.indexPageId);
            initTextbox_linkToPageId(mainGrid, screenSaverPageId, screenCfg.screenSaverPageId);

            // One handler for the whole grid; it closes every popup child of the grid, so both
            // pickers close together.
            mainGrid.MouseDown += this_PreviewMouseDown;

            ip.Text = screenCfg.ip;
            noOperationBackToIndexPageTime.Text = screenCfg.noOperationBackToIndexPageTime.ToString();
            // This box is read from noOperationLoadScreenSaverPageTime, and submit writes it back
            // to the same property.
            noOperationBackToScreenSaverPageTime.Text = screenCfg.noOperationLoadScreenSaverPageTime.ToString();
            releaseScreenSaverPageSendMessageCode.Text = screenCfg.releaseScreenSaverPageSendMessageCode;

        }
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            #region 验证
            string currDiyName = diyName.Text;
            // The IP and port defaults are kept when their boxes are blank; the port default is
            // also kept when DataUtil.isInt rejects the text.
            string currIp = "127.0.0.1";
            int currPort = 6001;
            int currIndexPageId = 0;
            // The Tag is set either by initTextbox_linkToPageId or by a tree selection. The
            // placeholder root carries Tag 0, which counts as no page chosen.
            if (indexPageId.Tag != null)
            {
                currIndexPageId = (int)indexPageId.Tag;
            }
            // A home page is required. This check runs before the name check, so when both are
            // missing only the home-page message is shown.
            if (currIndexPageId <= 0)
            {
                MessageBox.Show("请选择首页");
                return;
            }
            // The screen-saver page is optional; 0 is saved when nothing is chosen.
            int currScreenSaverPageId = 0;
            if (screenSaverPageId.Tag != null)
            {
                currScreenSaverPageId = (int)screenSaverPageId.Tag;
            }
            if (string.IsNullOrWhiteSpace(currDiyName))
            {
                MessageBox.Show("请填写屏幕名称");
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(ip.Text))
                {
                    currIp = ip.Text;
                }
                if (!string.IsNullOrWhiteSpace(port.Text))
                {
                    if (DataUtil.isInt(port.Text))
                    {
                        currPort = int.Parse(port.Text);
                    }
                }
                int currNoOperationBackToIndexPageTime = 0;
                // A blank time field is saved as 0; any other text goes through DataUtil.ToInt.
                if (!string.IsNullOrWhiteSpace(noOperationBackToIndexPageTime.Text))
                {
                    currNoOperationBackToIndexPageTime = DataUtil.ToInt(noOperationBackToIndexPageTime.Text);
                }
                int currNoOperationBackToScreenSaverPageTime = 0;
                if (!string.IsNullOrWhiteSpace(noOperationBackToScreenSaverPageTime.Text))
                {
                    currNoOperationBackToScreenSaverPageTime = DataUtil.ToInt(noOperationBackToScreenSaverPageTime.Text);
                }

                #endregion
                // The record is read again by the id loaded earlier, and every edited field is
                // copied onto it before the update.
                ScreenCfg sc = screenCfgBll.get(screenCfg.id);
                sc.indexPageId = currIndexPageId;
                sc.screenSaverPageId = currScreenSaverPageId;
                sc.diyName = currDiyName;
                sc.ip = currIp;
                sc.port = currPort;
                sc.noOperationBackToIndexPageTime = currNoOperationBackToIndexPageTime;
                sc.noOperationLoadScreenSaverPageTime = currNoOperationBackToScreenSaverPageTime;
                sc.releaseScreenSaverPageSendMessageCode = releaseScreenSaverPageSendMessageCode.Text;
                screenCfgBll.update(sc);
                // True tells the caller of ShowDialog that the screen was saved. A failed check
                // leaves the dialog open.
                this.DialogResult = true;
                this.Close();
            }
        }
        /// <summary>
        /// Sets up one page picker. It shows the current page's name, or the placeholder with Tag 0
        /// when the id is not positive. It then builds a popup tree holding a placeholder root and
        /// page 1 with its descendants, and hooks the box so that a mouse-down toggles the popup.
        /// Example: an id of 7 loads page 7 and sets Tag to 7; if that page is not found, Text
        /// becomes null but Tag is still 7.
        /// </summary>
        private void initTextbox_linkToPageId(Grid grid, TextBox textBoxLinkToPageId, int currLinkToPageId)
        {
            if (currLinkToPageId > 0)
            {
                DPage dPage = dPageBll.get(currLinkToPageId);
                textBoxLinkToPageId.Text = dPage?.name;
                textBoxLinkToPageId.Tag = currLinkToPageId;
            }
            else
            {
                textBoxLinkToPageId.Text = "-- 请选择 --";
                textBoxLinkToPageId.Tag = 0;
            }

            // Page 1 is the top real node of every picker tree.
            DPage desktopPage = dPageBll.get(1);
            Popup popup = new Popup();
            popup.Name = "popup_" + textBoxLinkToPageId.Name;
            popup.AllowsTransparency = true;
            popup.IsOpen = false;
            popup.HorizontalAlignment = HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.Margin = new Thickness(0);
            // RelativePoint, with the offsets set when the popup opens, places it just under the
            // text box.
            popup.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
            grid.Children.Add(popup);

            TreeView treeView = new TreeView();
            treeView.Name = "treeview_" + textBoxLinkToPageId.Name;
            treeView.Width = textBoxLinkToPageId.Width;
            // The lambda captures this box and this popup, so a selection in this tree writes only
            // to its own box and closes only its own popup.
            treeView.SelectedItemChanged += (sender, e) => treeView_SelectedItemChanged(sender, textBoxLinkToPageId, popup);
            popup.Child = treeView;

            TreeViewItem root = new TreeViewItem();
            root.IsExpanded = true;
            root.Header = "-- 请选择 --";
            // Choosing this root writes Tag 0 back to the box, which clears the selection as far
            // as submit is concerned.
            root.Tag = 0;
            root.Padding = new Thickness(5);
            treeView.Items.Add(root);

            TreeViewItem treeViewItem = new TreeViewItem();
            treeViewItem.IsExpanded = true;
            treeViewItem.Header = desktopPage.name;
            treeViewItem.Tag = desktopPage.id;
            treeViewItem.Padding = new Thickness(5);
            // The page-1 node must have its Tag set first, because getTreeViewItemChildren reads
            // the parent id from the Tag.
            getTreeViewItemChildren(treeViewItem, 1);
            treeView.Items.Add(treeViewItem);
            textBoxLinkToPageId.PreviewMouseDown += (sender, e) => textBoxLinkToPageId_PreviewMouseDown(popup, treeView, textBoxLinkToPageId);
        }

        /// <summary>
        /// A second mouse-down on the box closes the open popup. Opening it anchors the popup at
        /// the box's left edge, one box height down.
        /// </summary>
        private void textBoxLinkToPageId_PreviewMouseDown(Popup popup, TreeView treeView, TextBox textBox)
        {
            var isOpen = popup.IsOpen;
            if (isOpen)
            {
                popup.IsOpen = false;
            }
            else
            {
                popup.PlacementTarget = textBox;
                double horizontalOffset = 0;
                double verticalOffset = textBox.Height;
                popup.VerticalOffset = verticalOffset;
                popup.HorizontalOffset = horizontalOffset;
                popup.Height = treeView.Height;
                popup.Width = treeView.Width;
                popup.IsOpen = true;
            }
        }

        /// <summary>
        /// Copies the selected node's header and Tag into the box and closes the popup.
        /// SelectedItem is the item as it was added, so selecting the pager row (a DockPanel) or
        /// having no selection gives null, and nothing changes.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, TextBox textBox, Popup popup)
        {
            TreeView treeView = sender as TreeView;
            TreeViewItem treeViewItem = treeView.SelectedItem as TreeViewItem;
            if (treeViewItem == null) return;
            textBox.Text = treeViewItem.Header.ToString();
            textBox.Tag = treeViewItem.Tag;
            popup.IsOpen = false;
        }

        /// <summary>
        /// Adds one page of currItem's children, fifteen per page, and loads each child's subtree
        /// from its first page. It then appends a pager row when the parent has more than one page.
        /// Example: if getPageCount returns 3 and currPage is 2, the child nodes are followed by a
        /// pager labelled "2/3".
        /// </summary>
        private TreeViewItem getTreeViewItemChildren(TreeViewItem currItem, int currPage)
        {
            int parentId = (int)currItem.Tag;
            int pageSize = 15;
            List<Model.DPage> pages = dPageBll.getNextPage(currPage, pageSize, parentId, 2);
            // A null result returns before any pager is added; callers ignore the return value.
            if (pages == null) return null;
            foreach (Model.DPage page in pages)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = page.name;
                item.Tag = page.id;
                item.Padding = new Thickness(5);
                item.IsExpanded = true;
                currItem.Items.Add(item);
                // Every child starts at its own first page, so the full tree (first pages only) is
                // built up front.
                getTreeViewItemChildren(item, 1);
            }
            int pageCount = dPageBll.getPageCount(pageSize, parentId);
            // A single page needs no pager, so the pager is added only when pageCount is above 1.
            if (pageCount > 1)
            {
                Model.dto.PaginationDto paginationDto = new Model.dto.PaginationDto();
                paginationDto.pageSize = pageSize;
                paginationDto.parentId = parentId;
                paginationDto.currPage = currPage;
                paginationDto.pageCount = pageCount;
                var pagination = createPagination(paginationDto);
                // The pager is always the node's last item, and its Parent is this TreeViewItem;
                // the button handlers rely on that.
                currItem.Items.Add(pagination);
            }
            return currItem;
        }

        /// <summary>
        /// Builds the pager row: home, previous, a current/total label, next and last. The label's
        /// Tag holds the PaginationDto that the buttons read and update. The handlers find the
        /// label by the name PageNum, so that name must not change.
        /// </summary>
        private DockPanel createPagination(Model.dto.PaginationDto paginationDto)
        {
            DockPanel dockPanel = new DockPanel();
            dockPanel.Name = "pagination";
            dockPanel.Margin = new Thickness(5, 0, 0, 0);

            Button homeButton = new Button();
            homeButton.Name = "HomeButton";
            homeButton.Content = "首页";
            homeButton.Height = 30;
            homeButton.Background = System.Windows.Media.Brushes.Transparent;
            homeButton.BorderThickness = new Thickness(0);
            homeButton.FontSize = 12;
            homeButton.Click += new RoutedEventHandler(homeButton_Click);
            dockPanel.Children.Add(homeButton);

            Button previousButton = new Button();
            previousButton.Name = "PreviousButton";
            previousButton.Content = "<";
            previousButton.Width = 20;
            previousButton.Height = 30;
            previousButton.Background = System.Windows.Media.Brushes.Transparent;
            previousButton.BorderThickness = new Thickness(0);
            previousButton.FontSize = 16;
            previousButton.Padding = new Thickness(5, 0, 5, 0);
            previousButton.Click += new RoutedEventHandler(previousButton_Click);
            dockPanel.Children.Add(previousButton);

            TextBlock pageNum = new TextBlock();
            pageNum.Name = "PageNum";
            pageNum.Text = paginationDto.currPage.ToString() + "/" + paginationDto.pageCount.ToString();
            pageNum.Padding = new Thickness(0);
            pageNum.Height = 30;
            pageNum.FontSize = 12;
            pageNum.TextAlignment = TextAlignment.Center;
            pageNum.LineHeight = 24;
            pageNum.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            pageNum.Margin = new Thickness(0, 0, 0, 0);
            pageNum.Tag = paginationDto;
            // Marking mouse and touch presses on the label as handled stops later handlers on
            // their route from acting on them.
            pageNum.PreviewMouseDown += new MouseButtonEventHandler(pageNum_PreviewMouseDown);
            pageNum.PreviewTouchDown+= new EventHandler<System.Windows.Input.TouchEventArgs>(pageNum_PreviewTouchDown);
            dockPanel.Children.Add(pageNum);

            Button nextButton = new Button();
            nextButton.Name = "NextButton";
            nextButton.Content = ">";
            nextButton.Width = 20;
            nextButton.Height = 30;
            nextButton.Background = System.Windows.Media.Brushes.Transparent;
            nextButton.BorderThickness = new Thickness(0);
            nextButton.FontSize = 16;
            nextButton.Padding = new Thickness(5, 0, 5, 0);
            nextButton.Click += new RoutedEventHandler(nextButton_Click);
            dockPanel.Children.Add(nextButton);

            Button lastButton = new Button();
            lastButton.Name = "LastButton";
            lastButton.Content = "尾页";
            lastButton.Height = 30;
            lastButton.Background = System.Windows.Media.Brushes.Transparent;
            lastButton.BorderThickness = new Thickness(0);
            lastButton.FontSize = 12;
            lastButton.Click += new RoutedEventHandler(lastButton_Click);
            dockPanel.Children.Add(lastButton);

            return dockPanel;
        }
        private void pageNum_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            e.Handled = true;
        }
        private void pageNum_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Every pager handler walks up from its button to the DockPanel and then to the owning
        /// TreeViewItem, and sets currPage in the shared DTO. It then clears the node's items,
        /// pager included, and rebuilds them, which creates a fresh pager for the new page.
        /// </summary>
        private void lastButton_Click(object sender, RoutedEventArgs e)
        {
            Button lastButton = (Button)sender;
            DockPanel dockPanel = (DockPanel)lastButton.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)dockPanel.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(dockPanel, "PageNum");
            Model.dto.PaginationDto paginationDto = (Model.dto.PaginationDto)pageNum.Tag;
            // The last page is asked for again, not taken from the stored pageCount, so it matches
            // the count at the time of the click.
            int pageCount = dPageBll.getPageCount(paginationDto.pageSize, paginationDto.parentId);
            int currPage = pageCount;
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;
            // Clearing removes the old pager too; the rebuild below adds a new one, with its own
            // DTO, when still needed.
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }

        private void homeButton_Click(object sender, RoutedEventArgs e)
        {
            Button homeButton = (Button)sender;
            DockPanel dockPanel = (DockPanel)homeButton.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)dockPanel.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(dockPanel, "PageNum");
            Model.dto.PaginationDto paginationDto = (Model.dto.PaginationDto)pageNum.Tag;
            int currPage = 1;
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }

        private void previousButton_Click(object sender, RoutedEventArgs e)
        {
            Button previousButton = (Button)sender;
            DockPanel dockPanel = (DockPanel)previousButton.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)dockPanel.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(dockPanel, "PageNum");
            Model.dto.PaginationDto paginationDto = (Model.dto.PaginationDto)pageNum.Tag;
            // Previous stops at page 1: on page 1 it just reloads page 1.
            int currPage = paginationDto.currPage - 1;
            if (currPage <= 0)
            {
                currPage = 1;
            }
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            Button nextButton = (Button)sender;
            DockPanel dockPanel = (DockPanel)nextButton.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)dockPanel.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(dockPanel, "PageNum");
            Model.dto.PaginationDto paginationDto = (Model.dto.PaginationDto)pageNum.Tag;
            // Next stops at the stored pageCount: with 3 pages, clicking on 3/3 reloads page 3.
            int currPage = paginationDto.currPage + 1;
            if (currPage > paginationDto.pageCount)
            {
                currPage = paginationDto.pageCount;
            }
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }

        /// <summary>
        /// Closes every popup of the grid on a mouse-down, unless the event's source is a TreeView,
        /// so a press that the source reports as a tree does not close it.
        /// </summary>
        private void this_PreviewMouseDown(object sender, RoutedEventArgs e)
        {
            Type type = e.Source.GetType();
            // Only the type name is compared, so only a source whose type is named exactly
            // TreeView is exempt.
            if (type.Name == "TreeView") return;
            Grid grid = (Grid)sender;
            foreach (FrameworkElement element in grid.Children)
            {
                if (element is Popup)
                {
                    Popup popup = (Popup)element;
                    popup.IsOpen = false;
                }
            }
        }
    }
}
