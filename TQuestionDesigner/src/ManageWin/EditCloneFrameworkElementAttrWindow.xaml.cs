/*
 * Lets the user edit a clone control's stored record: its size, position, opacity, mirroring,
 * rotation and the control it copies. The constructor reads the DControl from the element's Tag,
 * and loadPageData fills the inputs. These include a text box that opens a popup tree of pages and
 * a combo box of that page's controls; choosing a page in the tree refills the combo box. The tree
 * loads child pages fifteen at a time, with pager buttons that clear and rebuild one node. On
 * submit the inputs are validated, saved through DControlBll, and pushed to the canvas element,
 * its rotation and the editing border before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Model;
using Common;
using Common.util;
using Common.control;
using Bll;
using Model.dto;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditCloneFrameworkElementAttrWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditCloneFrameworkElementAttrWindow : Window
    {
        //全局的DControlBll变量
        DControlBll dControlBll = new DControlBll();
        //全局的DControl对象
        DControl currDControl;
        /// <summary>
        /// The canvas element being edited. Its Tag holds the DControl, and on submit it is cast to
        /// CloneFrameworkElement, so only that element type can be passed in.
        /// </summary>
        FrameworkElement currElement;
        //调用本窗口的对象
        Editing editing;

        //全局的-视频
        StorageVideoBll storageVideoBll = new StorageVideoBll();

        //全局的PageCfg变量
        Cfg pageCfg = null;
        //全局的page的bll对象
        DPageBll dPageBll = new DPageBll();
        //全局的被克隆的DControl对象
        DControl cloneDControl = null;

        /// <summary>
        /// currElement.Tag must already hold a DControl because of the cast below. loadPageData
        /// runs only after InitializeComponent because it writes into the controls named in XAML.
        /// </summary>
        public EditCloneFrameworkElementAttrWindow(Editing editing, FrameworkElement currElement, Cfg pageCfg)
        {
            this.editing = editing;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            this.pageCfg = pageCfg;
            //初始化 组件控件
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            //加载数据绑定
            loadPageData();
        }

        //加载 页面组件属性 数据绑定
        private void loadPageData()
        {
            //获取要克隆的目标控件对象
            cloneDControl = dControlBll.get(currDControl.cloneDControlId);
            // This is 0 when the stored clone target does not resolve. With 0, the page box shows
            // its placeholder and the combo box is filled from page id 0.
            int cloneDControlPageId = cloneDControl == null ? 0 : cloneDControl.pageId;
            // The inputs are loaded from currDControl, the record held in the element's Tag, not
            // from a fresh read. Submit reads the row again by id before saving.
            width.Text = currDControl.width.ToString();
            height.Text = currDControl.height.ToString();
            left.Text = currDControl.left.ToString();
            top.Text = currDControl.top.ToString();
            opacity.Text = currDControl.opacity.ToString();
            // The index is only shown in a label and is never written back on submit.
            idx.Content = currDControl.idx.ToString();
            //初始化父页面自定义的 conbobox下拉的下拉树
            initTextbox_linkToPageId(mainGrid, pageId, cloneDControlPageId);
            // The page box, pageId from XAML, starts on the clone target's page, so the combo box
            // lists that same page's controls with the stored target preselected. Presses on the
            // grid close any open page popup through this_PreviewMouseDown.
            mainGrid.MouseDown += this_PreviewMouseDown;
            //初始化 页面 克隆目标控件的下拉数据
            initComboxSelected(cloneDControlId, cloneDControlPageId, currDControl.cloneDControlId);
            isMirror.IsChecked = currDControl.isMirror;
            rotateAngle.Text = currDControl.rotateAngle.ToString();
        }

        /// <summary>
        /// 初始化 页面 自定义的conbobox表单下拉数据；currVal为当前的值-用于初始化时 选中状态；
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="currVal"></param>
        private void initComboxSelected(ComboBox comboBox, int pageId, int currVal)
        {
            // The list is iterated without a null check, so the bll has to return an empty list
            // for a page with no controls.
            List<DControl> dcontrolList = dControlBll.getByPageId(pageId);
            // Clearing first matters because each page pick in the tree calls this method again on
            // the same combo box.
            comboBox.Items.Clear();
            //建议初始化好后再触发选择事件
            ComboBoxItem itemDefault = new ComboBoxItem();
            itemDefault.Content = "-- 请选择控件 --";
            // Tag 0 means nothing is chosen, and Submit refuses to save while the selected item's
            // Tag is 0.
            itemDefault.Tag = 0;
            // The placeholder is selected first, and a later item set IsSelected takes over the
            // single selection. Example: currVal 12 and controls 7 and 12 give the placeholder,
            // "name (7)" and "name (12)", with the last one selected. With currVal 0 the
            // placeholder stays selected unless a control has id 0.
            itemDefault.IsSelected = true;
            comboBox.Items.Add(itemDefault);
            //逐条遍历 循环初始化数据项
            foreach (DControl dc in dcontrolList)
            {
                //克隆的组件不能克隆 克隆的组件
                if (dc.type == "CloneFrameworkElement")
                {
                    // Clone controls are left out so a clone can't target another clone. If the
                    // current target has that type, only the placeholder ends up selected.
                    continue;
                }
                ComboBoxItem newItem = new ComboBoxItem();
                // The id is appended so controls with equal names can still be told apart.
                newItem.Content = dc.name + " (" + dc.id + ")";
                // Tag carries the id that Submit reads back through DataUtil.ToInt.
                newItem.Tag = dc.id;
                //如果传入的 当前值不为空 则 循环遍历的同时 初始化 当前选中状态
                if (dc.id == currVal)
                    newItem.IsSelected = true;
                comboBox.Items.Add(newItem);
            }
        }

        //设置按钮的点击事件
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            //验证宽度 不为空 是整数
            if (String.IsNullOrWhiteSpace(width.Text))
            {
                // Each check shows one message and returns, so the first bad field stops the save
                // and the window stays open for correction.
                MessageBox.Show("请填写宽度；");
                return;
            }
            // The integer check runs before the int.Parse calls further down, which would throw on
            // non-integer text.
            if (!DataUtil.isInt(width.Text.ToString()))
            {
                MessageBox.Show("宽度必须是整数；");
                return;
            }
            //验证高度 不为空 是整数
            if (String.IsNullOrWhiteSpace(height.Text.ToString()))
            {
                MessageBox.Show("请填写高度；");
                return;
            }
            if (!DataUtil.isInt(height.Text.ToString()))
            {
                MessageBox.Show("高度必须是整数；");
                return;
            }

            if (String.IsNullOrWhiteSpace(left.Text.ToString()))
            {
                MessageBox.Show("请填写左边距；");
                return;
            }
            if (!DataUtil.isInt(left.Text.ToString()))
            {
                MessageBox.Show("左边距请填写整数；");
                return;
            }
            if (String.IsNullOrWhiteSpace(top.Text.ToString()))
            {
                MessageBox.Show("请填写上边距；");
                return;
            }
            if (!DataUtil.isInt(top.Text.ToString()))
            {
                MessageBox.Show("上边距请填写整数；");
                return;
            }
            if (String.IsNullOrWhiteSpace(opacity.Text.ToString()))
            {
                MessageBox.Show("请填写透明度；");
                return;
            }
            if (!DataUtil.isInt(opacity.Text.ToString()))
            {
                MessageBox.Show("透明度请填写整数；");
                return;
            }
            // Opacity is an integer percentage: 0 and 100 pass, while -1 or 101 are rejected.
            int opacityVal = Convert.ToInt32(opacity.Text.ToString());
            if (opacityVal < 0 || opacityVal > 100)
            {
                MessageBox.Show("透明度为0-100内的整数；");
                return;
            }
            //克隆目标
            int cloneDControlIdVal = 0;
            // The selected item comes from initComboxSelected, where Tag is 0 for the placeholder
            // or a control id.
            ComboBoxItem cbitem = (ComboBoxItem)cloneDControlId.SelectedItem;

            // If there is no item or no Tag, cloneDControlIdVal stays 0 and is rejected just like
            // the placeholder.
            if (cbitem != null)
            {
                if (cbitem.Tag != null)
                {
                    //页面类型的ConboBox在初始化时有设置 选中的项目
                    cloneDControlIdVal = DataUtil.ToInt(cbitem.Tag.ToString());
                }
            }
            if (cloneDControlIdVal == 0)
            {
                MessageBox.Show("请选择克隆控件；");
                return;
            }

            //旋转角度
            int rotateAngleVal = DataUtil.ToInt(rotateAngle.Text);

            //获取dcontrol对象用于 数据处理绑定
            DControl dcontrol = dControlBll.get(currDControl.id);
            // The row is fetched again by id and only these fields are overwritten, so stored
            // fields this window doesn't show keep their saved values. The rotation text goes
            // through DataUtil.ToInt with no message of its own, unlike the fields above.
            dcontrol.width = int.Parse(width.Text);
            dcontrol.height = int.Parse(height.Text);
            dcontrol.left = int.Parse(left.Text);
            dcontrol.top = int.Parse(top.Text);
            dcontrol.opacity = int.Parse(opacity.Text);
            dcontrol.cloneDControlId = cloneDControlIdVal;
            // IsChecked is bool?, and the cast expects a value, as a two-state check box gives.
            dcontrol.isMirror = (bool)isMirror.IsChecked;
            dcontrol.rotateAngle = rotateAngleVal;
            //调用增删改方法
            dControlBll.update(dcontrol);
            //更新 当前属性设置页面的值
            currDControl = dcontrol;
            //更新canvas画布上 组件对应 属性中的屏幕对象
            currElement.Tag = currDControl;
            //更新 组件的 属性
            CloneFrameworkElement cfe = (CloneFrameworkElement)currElement;
            // This runs after the Tag is replaced, so the element and its Tag describe the same
            // saved record.
            cfe.updateElementAttr(dcontrol, true);

            //旋转属性
            TransformGroup transformGroup = (TransformGroup)cfe.RenderTransform;
            // RenderTransform must be a TransformGroup or the cast above throws. The rotate part
            // found in it is changed in place, so the canvas shows the new angle without a new
            // transform.
            RotateTransform rotateTransform = TransformGroupUtil.GetRotateTransform(transformGroup);
            // This reads the angle from currDControl, which was set to the saved record just
            // above.
            rotateTransform.Angle = currDControl.rotateAngle;
            //编辑组件 框架的位置
            editing.updateEditingBorder(dcontrol);
            //关闭窗口
            this.Close();
        }

        #region 文本框模拟的下拉菜单
        //页面ID文本框控件设置下拉树 带分页
        private void initTextbox_linkToPageId(Grid grid, TextBox textBoxLinkToPageId, int currLinkToPageId)
        {
            //页面的textbox帶默認值
            if (currLinkToPageId > 0)
            {
                // get is only called for a positive id. A page that can't be found leaves the text
                // empty, but the Tag still keeps the id.
                DPage currDPage = dPageBll.get(currLinkToPageId);
                textBoxLinkToPageId.Text = currDPage != null ? currDPage.name : null;
                textBoxLinkToPageId.Tag = currLinkToPageId;
            }
            else
            {
                //页面的textbox帶默認值
                textBoxLinkToPageId.Text = "-- 请选择页面 --";
                // Tag carries the page id, not Text, and 0 means no page is chosen.
                textBoxLinkToPageId.Tag = 0;
            }

            //构造页面的下拉树目录
            DPage retDpage = dPageBll.get(1);

            //popup子控件的位置
            Popup popup = new Popup();
            // The popup is named after the text box and added to the grid's Children, which is
            // where this_PreviewMouseDown looks for popups to close.
            popup.Name = "popup_" + textBoxLinkToPageId.Name;
            popup.AllowsTransparency = true;
            popup.IsOpen = false;
            popup.HorizontalAlignment = HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.Margin = new Thickness(0.0);
            //实例化枚举类型对比設置菜单与文本框直接的位置
            popup.Placement = PlacementMode.RelativePoint;
            // The popup stays closed until the text box is pressed.
            grid.Children.Add(popup);
            //构造容器控件
            TreeView treeView = new TreeView();
            treeView.Name = "treeview_" + textBoxLinkToPageId.Name;
            // The tree takes the text box's width, and the popup copies this width each time it
            // opens.
            treeView.Width = textBoxLinkToPageId.Width;
            //条目被 点击时 选中选项 适配 textbox 触发各种操作
            treeView.SelectedItemChanged += (sender, e) => treeView_SelectedItemChanged(sender, textBoxLinkToPageId, popup);
            //添加 控件对象到 列表中 用于布局
            popup.Child = treeView;
            //构造tree的根节点
            TreeViewItem rootTreeViewItem = new TreeViewItem();
            //是否展开等级
            rootTreeViewItem.IsExpanded = true;
            //展示的控件的文本
            rootTreeViewItem.Header = "-- 页面 --";
            //设置默认值节点
            rootTreeViewItem.Tag = 0;
            //设置内容的 边距
            rootTreeViewItem.Padding = new Thickness(5);
            // Choosing this root sets the page back to 0.
            treeView.Items.Add(rootTreeViewItem);
            //构造 第一级 节点
            TreeViewItem treeViewItem = new TreeViewItem();
            treeViewItem.IsExpanded = true;
            // The first level is the page with id 1, and its name is read with no null check, so
            // that page has to exist.
            treeViewItem.Header = retDpage.name;
            treeViewItem.Tag = retDpage.id;
            treeViewItem.Padding = new Thickness(5);
            //为 节点设置数据并且生成 树条目
            getTreeViewItemChildren(treeViewItem, 1);
            // Children are loaded before the node is added. getTreeViewItemChildren recurses, so
            // the first page of children under every node is built now, not on expand.
            treeView.Items.Add(treeViewItem);
            /*添加鼠标点击事件*/
            textBoxLinkToPageId.PreviewMouseDown += (sender, e) => textBoxLinkToPageId_PreviewMouseDown(popup, treeView, textBoxLinkToPageId);
        }
        //点击页面文本框 展开或收起下拉树
        private void textBoxLinkToPageId_PreviewMouseDown(Popup popup, TreeView treeView, TextBox textBox)
        {
            // A second press on the text box closes the open popup instead of reopening it.
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
                return;
            }

            // Placement is RelativePoint to the text box, so a vertical offset equal to its Height
            // puts the tree just below it.
            popup.PlacementTarget = textBox;
            popup.VerticalOffset = textBox.Height;
            popup.HorizontalOffset = 0.0;
            popup.Height = treeView.Height;
            popup.Width = treeView.Width;
            popup.IsOpen = true;
        }
        /// <summary>
        /// Picking a page copies its name and id into the text box. It then refills the combo box
        /// for that page with 0, so only the placeholder is selected and the old clone choice is
        /// dropped.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, TextBox textBox, Popup popup)
        {
            TreeView treeView = sender as TreeView;
            // SelectedItem is the item itself. The pager row is a DockPanel, so selecting it gives
            // null here and nothing changes.
            TreeViewItem treeViewItem = treeView.SelectedItem as TreeViewItem;
            if (treeViewItem == null)
                return;
            //为 pageId 设置 下拉后选择的值
            textBox.Text = treeViewItem.Header.ToString();
            textBox.Tag = treeViewItem.Tag;
            popup.IsOpen = false;

            //改变了pageId的值 对应的联动DControlId也要跟着改变 切换
            // Page ids come from the TreeViewItem Tag. The root "-- 页面 --" node has Tag 0, so
            // choosing it empties the control list except for the placeholder.
            int pageId = DataUtil.ToInt(textBox.Tag.ToString());
            //初始化 页面 克隆目标控件的下拉数据
            initComboxSelected(cloneDControlId, pageId, 0);
        }
        /// <summary>
        /// Adds up to pageSize child pages of currItem's page, each with its own children, and then
        /// a pager when there is more than one page.
        /// </summary>
        private TreeViewItem getTreeViewItemChildren(TreeViewItem currItem, int currPage)
        {
            // Every page node's Tag holds an int id, so this reads the parent page id.
            int selfId = (int)currItem.Tag;
            int pageSize = 15;
            // currPage is 1-based here. A null result ends this branch with nothing added.
            List<DPage> dpageList = dPageBll.getNextPage(currPage, pageSize, selfId, 2);
            if (dpageList == null)
            {
                return null;
            }

            foreach (DPage dp in dpageList)
            {
                TreeViewItem treeViewItem = new TreeViewItem();
                treeViewItem.Header = dp.name;
                treeViewItem.Tag = dp.id;
                treeViewItem.Padding = new Thickness(5);
                treeViewItem.IsExpanded = true;
                // The recursive call below always asks for page 1, so deeper levels start on their
                // first page whatever page the parent shows.
                currItem.Items.Add(treeViewItem);
                //递归查询子节点
                getTreeViewItemChildren(treeViewItem, 1);
            }

            //获取总数
            int totalCount = dPageBll.getPageCount(pageSize, selfId);

            //只有在查询出来的内容数量大于1时才会显示  上一页 下一页 结束等的按钮
            if (totalCount > 1)
            {
                // The count is used as a number of pages: it is shown as the denominator and the
                // last button jumps to it. For example, 2 pages give "1/2", and a single page gets
                // no pager.
                PaginationDto paginationDto = new PaginationDto();
                paginationDto.pageSize = pageSize;
                paginationDto.parentId = selfId;
                paginationDto.currPage = currPage;
                paginationDto.pageCount = totalCount;

                //为 treeview 构造下一页 上一页 末页的dockpanel布局
                DockPanel pagination = createPagination(paginationDto);
                //添加 分页组件显示节点
                currItem.Items.Add(pagination);
            }

            // Callers in this window ignore the return value; the result is the items added to
            // currItem.
            return currItem;
        }
        //生成下一页的按钮 dockpanel布局
        private DockPanel createPagination(PaginationDto paginationDto)
        {
            // The panel becomes an item of the tree node. The button handlers climb from a button
            // to this panel and then to the node through Parent.
            DockPanel dockPanel = new DockPanel();
            dockPanel.Name = "pagination";
            dockPanel.Margin = new Thickness(5, 0, 0, 0);

            Button homeButton = new Button();
            homeButton.Name = "HomeButton";
            homeButton.Content = "首页";
            homeButton.Height = 30;
            homeButton.Background = Brushes.Transparent;
            homeButton.BorderThickness = new Thickness(0d);
            homeButton.FontSize = 12;
            //事件触发
            homeButton.Click += new RoutedEventHandler(homeButton_Click);
            dockPanel.Children.Add(homeButton);


            Button previousButton = new Button();
            previousButton.Name = "PreviousButton";
            previousButton.Content = "<";
            previousButton.Width = 20;
            previousButton.Height = 30;
            previousButton.Background = Brushes.Transparent;
            previousButton.BorderThickness = new Thickness(0d);
            previousButton.FontSize = 16;
            previousButton.Padding = new Thickness(5, 0, 5, 0);
            //事件触发
            previousButton.Click += new RoutedEventHandler(previousButton_Click);
            dockPanel.Children.Add(previousButton);

            TextBlock pageNum = new TextBlock();
            pageNum.Name = "PageNum";
            // Example: page 2 of 3 shows "2/3".
            pageNum.Text = paginationDto.currPage + "/" + paginationDto.pageCount;
            pageNum.Padding = new Thickness(0);
            pageNum.Height = 30;
            pageNum.FontSize = 12;
            pageNum.TextAlignment = TextAlignment.Center;
            pageNum.LineHeight = 24;
            pageNum.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            pageNum.Margin = new Thickness(0);

            // The dto is kept in the text block's Tag so each node's pager has its own page state.
            // The buttons find this block by the name PageNum.
            pageNum.Tag = paginationDto;
            // Presses on the page number are marked handled, so on their own they do nothing
            // further along the route.
            pageNum.PreviewMouseDown += new MouseButtonEventHandler(pageNum_PreviewMouseDown);
            pageNum.PreviewTouchDown += pageNum_PreviewTouchDown;
            dockPanel.Children.Add(pageNum);

            Button nextButton = new Button();
            nextButton.Name = "NextButton";
            nextButton.Content = ">";
            nextButton.Width = 20;
            nextButton.Height = 30;
            nextButton.Background = Brushes.Transparent;
            nextButton.BorderThickness = new Thickness(0d);
            nextButton.FontSize = 16;
            nextButton.Padding = new Thickness(5, 0, 5, 0);
            //事件触发
            nextButton.Click += new RoutedEventHandler(nextButton_Click);
            dockPanel.Children.Add(nextButton);

            Button lastButton = new Button();
            lastButton.Name = "LastButton";
            lastButton.Content = "尾页";
            lastButton.Height = 30;
            lastButton.Background = Brushes.Transparent;
            lastButton.BorderThickness = new Thickness(0d);
            lastButton.FontSize = 12;
            //事件触发
            lastButton.Click += new RoutedEventHandler(lastButton_Click);
            dockPanel.Children.Add(lastButton);

            return dockPanel;
        }
        void pageNum_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            e.Handled = true;
        }
        void pageNum_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        //区分 分页 末页 上一页 下一页 首页 等按钮 改变为对应的 currPage的值
        void lastButton_Click(object sender, RoutedEventArgs e)
        {
            // This depends on the layout built by createPagination: the button sits in the dock
            // panel, and the dock panel is an item of the page's TreeViewItem.
            Button button = (Button)sender;
            DockPanel parent = (DockPanel)button.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)parent.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(parent, "PageNum");
            PaginationDto paginationDto = (PaginationDto)pageNum.Tag;
            // The page count is queried again instead of taken from the dto, so the last page
            // reflects children added since the pager was built. The next button clamps to the
            // stored count instead.
            int pageCount = dPageBll.getPageCount(paginationDto.pageSize, paginationDto.parentId);
            //获取末页的页码
            int currPage = pageCount;
            // After the Items.Clear below, getTreeViewItemChildren builds this page's children and
            // a new pager with a new dto from currPage.
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;

            //清空 树条目的中内容 然后重新 按页 查询并且 绑定子节点
            treeViewItem.Items.Clear();
            // The page list is rebuilt with the requested page number.
            getTreeViewItemChildren(treeViewItem, currPage);
        }
        void homeButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            DockPanel parent = (DockPanel)button.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)parent.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(parent, "PageNum");
            PaginationDto paginationDto = (PaginationDto)pageNum.Tag;
            //获取首页的页码
            int currPage = 1;
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;

            //清空 树条目的中内容 然后重新 按页 查询并且 绑定子节点
            treeViewItem.Items.Clear();
            // This is the same rebuild as the last button, always from page 1.
            getTreeViewItemChildren(treeViewItem, currPage);
        }
        void previousButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            DockPanel parent = (DockPanel)button.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)parent.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(parent, "PageNum");
            PaginationDto paginationDto = (PaginationDto)pageNum.Tag;
            //获取上一页的页码
            int currPage = paginationDto.currPage - 1;
            // Clamping at 1 means that on page 1 the previous button just reloads page 1.
            if (currPage <= 0)
                currPage = 1;
            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;

            //清空 树条目的中内容 然后重新 按页 查询并且 绑定子节点
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }
        void nextButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            DockPanel parent = (DockPanel)button.Parent;
            TreeViewItem treeViewItem = (TreeViewItem)parent.Parent;
            TextBlock pageNum = FrameworkElementUtil.GetChildObject<TextBlock>(parent, "PageNum");
            PaginationDto paginationDto = (PaginationDto)pageNum.Tag;
            //获取下一页的页码
            int currPage = paginationDto.currPage + 1;
            // Clamping at the stored count means that on page 3 of 3 the next button reloads page
            // 3.
            if (currPage > paginationDto.pageCount)
                currPage = paginationDto.pageCount;

            paginationDto.currPage = currPage;
            pageNum.Tag = paginationDto;

            //清空 树条目的中内容 然后重新 按页 查询并且 绑定子节点
            treeViewItem.Items.Clear();
            getTreeViewItemChildren(treeViewItem, currPage);
        }
        #endregion

        /// <summary>
        /// This is wired to the grid's MouseDown despite its name. A press whose Source type is
        /// named TreeView returns early, so the open tree stays up; any other press closes the
        /// popups.
        /// </summary>
        private void this_PreviewMouseDown(object sender, RoutedEventArgs e)
        {
            //影藏
            Type sourceType = e.Source.GetType();
            if (sourceType.Name == "TreeView")
                return;
            //点击空白 隐藏 textbox的下拉 treeview 组件
            Grid grid = (Grid)sender;
            // Only the grid's direct children are checked, which is where initTextbox_linkToPageId
            // adds its popup.
            foreach (FrameworkElement fe in grid.Children)
            {
                if (fe is Popup)
                {
                    Popup popup = (Popup)fe;
                    popup.IsOpen = false;
                }
            }
        }
    }
}
