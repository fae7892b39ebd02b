/*
 * Shows the current project's pages as a tree and, when a tree item is chosen, draws that page's
 * stored controls on a white grid the size of the configured screen. Each DControl is turned into
 * an element by its type in createElement, given its size, place and stacking by place, selected
 * through the shared Editing on any mouse press, and given a context menu of edit windows picked
 * by its Name. Menu actions that add, copy or delete write through the Bll objects and then
 * rebuild the surface from storage with showPage; adding a child page rebuilds the tree with
 * reload. The fields currDPage and editing are shared by all the handlers: currDPage must be set
 * before showPage runs, and showPage replaces editing with one bound to the new grid.
 */
using Bll;
using Common;
using Common.control;
using Common.Data;
using Common.util;
using Model;
using Model.dto;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TQuestionDesigner.control;
using TQuestionDesigner.ManageWin;
using TQuestionDesigner.MenuWin;
using TQuestionDesigner.util;

namespace TQuestionDesigner.manage
{
    /// <summary>
    /// The page tree of the current project and the page surface: the chosen page's elements, each
    /// with a context menu of the windows that edit it.
    /// </summary>
    public partial class PageSurface : UserControl
    {
        private readonly DPageBll dPageBll = new DPageBll();
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly StorageModel3DBll storageModel3DBll = new StorageModel3DBll();
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();

        /// <summary>
        /// Names backed by a Button (ControlUtil) that EditButtonAttrWindow edits; OnOffButton,
        /// UserHeadimg and UserSubmitButton are Buttons with windows of their own.
        /// </summary>
        private static readonly string[] buttonNames = { "Image", "Button", "BackButton", "HomeButton", "NextPageButton",
            "PreviousPageButton", "HomePageButton", "LastPageButton", "SearchButton", "PhotoButton", "QuestionSubmitButton",
            "NextQuestionButton", "Headimg", "CertPrintButton", "ResultsRankingHeadimg", "Qrcode", "QuestionImage", "GotoProjectButton" };

        /// <summary>
        /// Names backed by a TextBox (ControlUtil), all edited by EditCommonTextAttrWindow.
        /// </summary>
        private static readonly string[] textBoxNames = { "TextBlock", "Pv", "PageNum", "SearchTextBox", "CBookPageNum",
            "CFramePageNum", "TextBox", "QuestionTitleTextBlock", "CurrQuestionIndexTextBlock", "TotalQuestionTextBlock",
            "QuestionTypeTextBlock", "AnalysisTextBlock", "ScoreAnimationTextBlock", "TotalAnswerRightTextBlock",
            "TotalAnswerWrongTextBlock", "TotalAnswerScoreTextBlock", "RealnameTextBlock", "CountdownTextBlock",
            "CertTitleTextBlock", "ResultsRankingRealnameTextBlock", "ResultsRankingScoreTextBlock",
            "PeopleOfScoreRangeTextBlock", "PercentOfScoreRangeTextBlock", "TotalPeopleTextBlock", "CountdownLink" };

        /// <summary>
        /// The page chosen in the tree. It is null after reload until an item is selected; showPage
        /// and the add-control items read its id, and they only run after a selection has set it.
        /// </summary>
        private DPage currDPage = null;
        /// <summary>
        /// A new one is made by each showPage for that page's grid. The lambdas below read this
        /// field when they fire, not when they are built, so they always get the Editing of the
        /// page now shown.
        /// </summary>
        private Editing editing = null;

        public PageSurface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the page tree of the current project; the page is shown once one is chosen.
        /// </summary>
        public void reload()
        {
            // Clearing the tree, the frame and the chosen page together means that after a reload
            // nothing is drawn until an item is chosen again.
            pageTree.Items.Clear();
            mainFrame.Content = null;
            currDPage = null;
            // Parent id 0 is taken as the root, so its children become the top-level items.
            addPages(pageTree.Items, 0);
        }

        /// <summary>
        /// Builds one TreeViewItem per child of parentId and then recurses with that child's id, so
        /// the tree follows the parentId links to any depth. Each item carries its DPage in Tag for
        /// the selection handler and starts expanded.
        /// </summary>
        private void addPages(ItemCollection items, int parentId)
        {
            foreach (DPage dPage in PageUtil.getChildren(parentId))
            {
                TreeViewItem item = new TreeViewItem { Header = dPage.name, Tag = dPage, IsExpanded = true, ContextMenu = new ContextMenu() };
                // The exam window gets the page re-read by id when the item is clicked, not the
                // DPage object held in Tag.
                addMenuItem(item.ContextMenu, "考试", () => new EditPageExamWindow(dPageBll.get(dPage.id)));
                MenuItem newPageItem = new MenuItem { Header = "新建子页面" };
                newPageItem.Click += (sender, e) =>
                {
                    // InputBox gives "" on cancel as well.
                    string name = Microsoft.VisualBasic.Interaction.InputBox("页面名称", "新建子页面", "");
                    // A blank or whitespace-only name, which is also what a cancelled InputBox
                    // gives, adds nothing.
                    if (string.IsNullOrWhiteSpace(name)) return;
                    dPageBll.insert(new DPage { name = name, parentId = dPage.id });
                    // The whole tree is rebuilt so the new child appears under its parent.
                    reload();
                };
                item.ContextMenu.Items.Add(newPageItem);
                items.Add(item);
                // The item is added before its children are filled in, so the recursion fills the
                // item's own Items collection.
                addPages(item.Items, dPage.id);
            }
        }

        private void pageTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = pageTree.SelectedItem as TreeViewItem;
            // The event also fires when no item is selected; nothing is drawn in that case.
            if (item == null) return;
            currDPage = (DPage)item.Tag;
            showPage();
        }

        /// <summary>
        /// Draws the current page: a grid of the screen's size holding one element per DControl of
        /// a kind that ControlUtil manages.
        /// </summary>
        private void showPage()
        {
            Cfg cfg = App.localStorage.cfg;
            // Grid coordinates are screen pixels because the grid has the configured screen size;
            // ClipToBounds cuts off any part of an element that lies outside the screen.
            Grid pageGrid = new Grid { Width = cfg.screenWidth, Height = cfg.screenHeight, Background = Brushes.White, ClipToBounds = true };
            // The Editing must exist before the mouse handlers below are attached, since they call
            // it.
            editing = new Editing(pageGrid);
            pageGrid.ContextMenu = createPageMenu(pageGrid);
            foreach (DControl dc in dControlBll.getByPageId(currDPage.id))
            {
                FrameworkElement fe = createElement(dc, cfg);
                // A type that createElement does not know gets no element and is left out of the
                // surface, though it stays in storage.
                if (fe == null) continue;
                // place must run before the handler and menu: select casts fe.Tag to DControl and
                // createContextMenu chooses windows by fe.Name, and place sets both.
                place(fe, dc, cfg);
                // Any mouse button selects, so the context menu opens on the selected element.
                fe.PreviewMouseDown += (sender, e) => editing.select(fe);
                fe.ContextMenu = createContextMenu(fe, cfg);
                pageGrid.Children.Add(fe);
            }
            // The new grid replaces the previous page's grid as a whole.
            mainFrame.Content = pageGrid;
        }

        /// <summary>
        /// 添加控件 with one item per element name ControlUtil manages; the chosen one is inserted on
        /// the current page where the menu was opened, after the page's last element.
        /// </summary>
        private ContextMenu createPageMenu(Grid pageGrid)
        {
            // The point is kept in a local shared by every item's click lambda; it is updated each
            // time the menu opens, so a click uses the spot that was right-clicked.
            Point at = new Point();
            pageGrid.ContextMenuOpening += (sender, e) => at = Mouse.GetPosition(pageGrid);
            MenuItem addItem = new MenuItem { Header = "添加控件" };
            foreach (string name in ControlUtil.elementNames)
            {
                MenuItem item = new MenuItem { Header = name };
                item.Click += (sender, e) =>
                {
                    List<DControl> dControls = dControlBll.getByPageId(currDPage.id);
                    // The new control goes after the last one the page lists: if that one has idx
                    // 7 the new one gets 8; on an empty page it gets 0.
                    int idx = dControls.Count == 0 ? 0 : dControls[dControls.Count - 1].idx + 1;
                    // Type and name are both the chosen element name; the control starts 200 by
                    // 100 at the clicked point and fully opaque, since place divides opacity by
                    // 100.
                    dControlBll.insert(new DControl { pageId = currDPage.id, type = name, name = name, left = (int)at.X, top = (int)at.Y, width = 200, height = 100, opacity = 100, idx = idx });
                    // Redrawing from storage shows the new element; the previous selection is gone
                    // because showPage makes a new Editing.
                    showPage();
                };
                addItem.Items.Add(item);
            }
            ContextMenu menu = new ContextMenu();
            menu.Items.Add(addItem);
            return menu;
        }

        /// <summary>
        /// The element of the DControl's type, its media resolved to full paths; null for a type
        /// that ControlUtil does not manage.
        /// </summary>
        private FrameworkElement createElement(DControl dc, Cfg cfg)
        {
            string type = dc.type;
            // The three own-window buttons are built like buttonNames here; only their default
            // image and context menu differ.
            if (Array.IndexOf(buttonNames, type) >= 0 || type == "OnOffButton" || type == "UserHeadimg" || type == "UserSubmitButton")
            {
                Button button = new Button { Content = dc.content, BorderThickness = new Thickness(0) };
                setFont(button, dc);
                // With BlockLineHeight the line height that setFont sets is used as fixed spacing
                // between the lines of the button's text.
                TextBlock.SetLineStackingStrategy(button, LineStackingStrategy.BlockLineHeight);
                if (!dc.isTransparent)
                {
                    // A missing image falls back to ButtonNotExists for buttonNames and to
                    // ImageNotExists for OnOffButton, UserHeadimg and UserSubmitButton.
                    string defaultImage = Array.IndexOf(buttonNames, type) >= 0 ? Params.ButtonNotExists : Params.ImageNotExists;
                    // The stored image, or its default, becomes the button's face, stretched to
                    // fill.
                    FileUtil.readImage2Button(button, imagePath(dc.storageId, defaultImage), dc.width, Stretch.Fill);
                }
                else
                {
                    // A transparent button draws no image and no background, only its content
                    // text.
                    button.Background = null;
                }
                return button;
            }
            if (Array.IndexOf(textBoxNames, type) >= 0)
            {
                TextBox textBox = new TextBox { Text = dc.content };
                setFont(textBox, dc);
                // What is typed on the surface is kept as the element's content.
                textBox.LostFocus += (sender, e) =>
                {
                    // Tag is set by place after this method returns; it is read only when focus
                    // leaves, by which time it is set.
                    DControl dControl = (DControl)textBox.Tag;
                    dControl.content = textBox.Text;
                    dControlBll.update(dControl);
                };
                return textBox;
            }
            switch (type)
            {
                case "AButton": case "BButton": case "CButton": case "DButton":
                case "EButton": case "FButton": case "GButton": case "HButton":
                    // The normal image comes from storageId and the pressed image from
                    // storageIdOfMouseDown, each a stored url joined to the project path.
                    return new ABCDButton(dc, projectPath() + storageImageBll.get(dc.storageId)?.url, projectPath() + storageImageBll.get(dc.storageIdOfMouseDown)?.url, true);
                case "ItemAToggleButton": case "ItemBToggleButton": case "ItemCToggleButton": case "ItemDToggleButton":
                case "ItemEToggleButton": case "ItemFToggleButton": case "ItemGToggleButton": case "ItemHToggleButton":
                    return new ItemToggleButton(dc, true);
                case "SexRadio":
                    return new SexRadio(dc, true);
                case "Marque":
                    return new Marque(dc, images(dc), true, cfg);
                case "MarqueVertical":
                    return new MarqueVertical(dc, images(dc), true, cfg);
                case "Wall3D":
                    return new Wall3D(dc, images(dc), true, cfg);
                case "CloneFrameworkElement":
                    return new CloneFrameworkElement(dc, true, cfg);
                case "TimerTask":
                    return new TimerTask(dc, true);
                case "PhotoArea":
                    return new PhotoArea(dc, true, cfg);
                case "TipGif":
                    // The two images get different defaults: AnswerRightImageNotExists for
                    // storageId and AnswerWrongImageNotExists for storageIdOfMouseDown.
                    return new TipGif(imagePath(dc.storageId, Params.AnswerRightImageNotExists), imagePath(dc.storageIdOfMouseDown, Params.AnswerWrongImageNotExists), true);
                case "Model3D":
                    return new Model3D(dc, projectPath() + storageModel3DBll.get(dc.storageId)?.url, true, cfg);
                case "ResultsRanking":
                    return new ResultsRanking(dc, true);
                case "CList":
                    // A plain frame: only its link window edits a CList.
                    return frame(new CList(), dc);
                case "Word":
                    return frame(new CDocument(), dc);
                case "TurnPicture":
                    return frame(new TurnPicture(), dc);
                case "MarqueLayer":
                    return frame(new MarqueLayer(), dc);
                case "Video":
                    return frame(new CVideo(), dc);
                case "VideoForm":
                    return frame(new CVideoForm(), dc);
                case "CFrame":
                    return frame(new CFrame(), dc);
                case "Gif":
                    return frame(new Gif(), dc);
                case "CCalendar":
                    return frame(new CCalendar(), dc);
                case "CAudio":
                    return frame(new CAudio(), dc);
                case "StarAround":
                    return frame(new StarAround(), dc);
                case "CPassTime":
                    return frame(new CPassTime(), dc);
                case "CVideoSlider":
                    return frame(new CVideoSlider(), dc);
                case "CBook":
                    return frame(new CBook(), dc);
                case "ComboBox":
                    // The combo box lists only the element's name, already selected, so it shows
                    // which element it is.
                    return new ComboBox { ItemsSource = new[] { dc.name }, SelectedIndex = 0 };
                default:
                    // A null result makes showPage skip the control.
                    return null;
            }
        }

        /// <summary>
        /// A plain frame for a kind that has no look of its own here: a border with the element's
        /// name.
        /// </summary>
        private UserControl frame(UserControl control, DControl dc)
        {
            // A Transparent background, unlike a null one, makes the whole frame hit-testable, so
            // a click anywhere inside it selects the element and opens its menu.
            control.Background = Brushes.Transparent;
            control.BorderBrush = Brushes.Gray;
            control.BorderThickness = new Thickness(1);
            // The element's name is the only content, so frames of the same kind can be told apart
            // on the surface.
            control.Content = dc.name;
            return control;
        }

        private string projectPath()
        {
            // Stored urls are relative to the current project's folder; this gives the folder to
            // put in front of them.
            return FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
        }

        /// <summary>
        /// The full path of a stored image, or the default image when it has none or its file is
        /// missing.
        /// </summary>
        private string imagePath(int storageImageId, string defaultImage)
        {
            // A stored image is resolved against the project folder, its default against the
            // application's base directory.
            return FileUtil.notExistsShowDefault(projectPath() + storageImageBll.get(storageImageId)?.url, AppDomain.CurrentDomain.BaseDirectory + defaultImage);
        }

        /// <summary>
        /// The element's carousel images with full paths, as EditMarqueWindow shows them.
        /// </summary>
        private List<TurnPictureImagesDto> images(DControl dc)
        {
            List<TurnPictureImagesDto> list = turnPictureImagesBll.getByDControlId(dc.id);
            foreach (TurnPictureImagesDto dto in list)
            {
                // Each url is made absolute before TurnPictureUtil sees the list.
                dto.url = projectPath() + dto.url;
            }
            return TurnPictureUtil.setUrlToDefualtSysimg(list);
        }

        private void setFont(Control control, DControl dc)
        {
            // The second arguments, 24, 宋体, 000000 and 36, are the fallbacks handed to FontUtil
            // with each stored value.
            control.FontSize = FontUtil.getFontSize(dc.fontSize, 24);
            control.FontFamily = FontUtil.getFontFamily(dc.fontFamily, "宋体");
            control.Foreground = FontUtil.getFontColor(dc.fontColor, "000000");
            control.FontWeight = FontUtil.getFontWeight(dc.fontWeight);
            // Control has no TextAlignment of its own, so the TextBlock attached property is set;
            // it is inherited by the text shown inside the control.
            control.SetValue(TextBlock.TextAlignmentProperty, FontUtil.getFontTextAlignment(dc.fontTextAlignment));
            TextBlock.SetLineHeight(control, FontUtil.getFontLineHeight(dc.fontLineHeight, 36));
        }

        /// <summary>
        /// Name and Tag, and the place the windows give an element: size, margins within the
        /// screen, opacity, rotation about the centre, clip, and idx as the stacking order.
        /// </summary>
        private void place(FrameworkElement fe, DControl dc, Cfg cfg)
        {
            // The type doubles as Name, which createContextMenu uses to choose the edit windows.
            fe.Name = dc.type;
            fe.Tag = dc;
            fe.HorizontalAlignment = HorizontalAlignment.Left;
            fe.VerticalAlignment = VerticalAlignment.Top;
            fe.Width = dc.width;
            fe.Height = dc.height;
            // The right and bottom margins fill the rest of the screen: on a 1920 by 1080 screen a
            // control at left 100, top 50, 200 by 100 gets margins 100, 50, 1620 and 930.
            fe.Margin = new Thickness(dc.left, dc.top, cfg.screenWidth - dc.left - dc.width, cfg.screenHeight - dc.top - dc.height);
            // Stored opacity runs from 0 to 100 and WPF's from 0 to 1, so 75 becomes 0.75.
            fe.Opacity = dc.opacity / 100d;
            TransformGroup transformGroup = new TransformGroup();
            // Only the rotate transform inside the group is set, from the stored angle in degrees.
            TransformGroupUtil.GetRotateTransform(transformGroup).Angle = dc.rotateAngle;
            fe.RenderTransform = transformGroup;
            // The origin is relative to the element's size, so 0.5, 0.5 turns it about its centre.
            fe.RenderTransformOrigin = new Point(0.5, 0.5);
            // A carousel's radius rounds its images, not the element, and its windows set no clip.
            if (!(fe is Marque || fe is MarqueVertical))
            {
                fe.Clip = GeometryUtil.getClip(dc.clip, dc.radius, dc.width, dc.height);
            }
            // idx is the stacking order: a control with a higher idx is drawn over one with a
            // lower idx.
            Panel.SetZIndex(fe, dc.idx);
        }

        /// <summary>
        /// The windows that edit the element, chosen by its Name, then messages, copy and delete.
        /// </summary>
        private ContextMenu createContextMenu(FrameworkElement fe, Cfg cfg)
        {
            ContextMenu menu = new ContextMenu();
            string name = fe.Name;
            // The two name lists and the switch below are checked one after another, so a name can
            // get items from both; GotoProjectButton gets 属性 and 跳转项目, TextBox gets 属性 and 内容.
            if (Array.IndexOf(buttonNames, name) >= 0)
            {
                addMenuItem(menu, "属性", () => new EditButtonAttrWindow(editing, fe, cfg));
            }
            if (Array.IndexOf(textBoxNames, name) >= 0)
            {
                addMenuItem(menu, "属性", () => new EditCommonTextAttrWindow(editing, fe, cfg));
            }
            switch (name)
            {
                case "GotoProjectButton":
                    addMenuItem(menu, "跳转项目", () => new EditGotoProjectButtonLinkToWindow(mainFrame, fe));
                    break;
                case "ResultsRankingHeadimg": case "ResultsRankingRealnameTextBlock": case "ResultsRankingScoreTextBlock":
                    addMenuItem(menu, "数据源", () => new EditResultsRankingHeadimgDataSourceWindow(mainFrame, fe));
                    break;
                case "PeopleOfScoreRangeTextBlock": case "PercentOfScoreRangeTextBlock":
                    addMenuItem(menu, "数据源", () => new EditPeopleOfScoreRangeDataSourceWindow(mainFrame, fe));
                    break;
                case "TextBox":
                    addMenuItem(menu, "内容", () => new EditTextBoxWindow(mainFrame, fe));
                    break;
                case "CountdownLink":
                    addMenuItem(menu, "内容", () => new EditCountdownLinkWindow(mainFrame, fe));
                    break;
                case "OnOffButton":
                    addMenuItem(menu, "属性", () => new EditOnOffButtonAttrWindow(editing, fe, cfg));
                    break;
                case "UserHeadimg":
                    addMenuItem(menu, "属性", () => new EditUserHeadimgAttrWindow(editing, fe));
                    break;
                case "UserSubmitButton":
                    addMenuItem(menu, "属性", () => new EditUserSubmitButtonAttrWindow(editing, fe));
                    break;
                case "AButton": case "BButton": case "CButton": case "DButton":
                case "EButton": case "FButton": case "GButton": case "HButton":
                    addMenuItem(menu, "属性", () => new EditABCDButtonAttrWindow(editing, fe));
                    addMenuItem(menu, "按下图片", () => new EditABCDButtonMouseDownWindow(editing, fe));
                    break;
                case "ItemAToggleButton": case "ItemBToggleButton": case "ItemCToggleButton": case "ItemDToggleButton":
                case "ItemEToggleButton": case "ItemFToggleButton": case "ItemGToggleButton": case "ItemHToggleButton":
                    addMenuItem(menu, "属性", () => new EditItemToggleButtonAttrWindow(editing, fe));
                    addMenuItem(menu, "内容", () => new EditItemToggleButtonWindow(mainFrame, fe));
                    break;
                case "SexRadio":
                    addMenuItem(menu, "属性", () => new EditSexRadioAttrWindow(editing, fe));
                    addMenuItem(menu, "内容", () => new EditSexRadioWindow(mainFrame, fe));
                    break;
                case "Marque":
                    addMenuItem(menu, "属性", () => new EditMarqueAttrWindow(editing, fe));
                    addMenuItem(menu, "图片", () => new EditMarqueWindow(editing, fe));
                    break;
                case "MarqueVertical":
                    addMenuItem(menu, "属性", () => new EditMarqueVerticalAttrWindow(editing, fe));
                    break;
                case "Wall3D":
                    addMenuItem(menu, "属性", () => new EditWall3DAttrWindow(editing, fe));
                    break;
                case "CloneFrameworkElement":
                    addMenuItem(menu, "属性", () => new EditCloneFrameworkElementAttrWindow(editing, fe, cfg));
                    break;
                case "TimerTask":
                    addMenuItem(menu, "属性", () => new EditTimerTaskAttrWindow(editing, fe, cfg));
                    addMenuItem(menu, "定时任务", () => new EditTimerTaskWindow(mainFrame, fe));
                    break;
                case "PhotoArea":
                    addMenuItem(menu, "属性", () => new EditPhotoAreaAttrWindow(editing, fe));
                    addMenuItem(menu, "摄像头", () => new EditPhotoAreaWindow(editing, fe));
                    break;
                case "TipGif":
                    addMenuItem(menu, "属性", () => new EditTipGifAttrWindow(editing, fe));
                    addMenuItem(menu, "按下图片", () => new EditTipGifMouseDownWindow(editing, fe));
                    break;
                case "Model3D":
                    addMenuItem(menu, "属性", () => new EditModel3DAttrWindow(editing, fe));
                    break;
                case "ResultsRanking":
                    addMenuItem(menu, "属性", () => new EditResultsRankingAttrWindow(editing, fe));
                    addMenuItem(menu, "模板", () => new EditResultsRankingWindow(mainFrame, fe));
                    addMenuItem(menu, "数据源", () => new EditResultsRankingDataSourceWindow(mainFrame, fe));
                    break;
                case "CList":
                    addMenuItem(menu, "链接", () => new EditCListLinkToWindow(mainFrame, fe));
                    break;
            }
            // Every element gets 消息, whatever its kind, built with the DControl held in Tag.
            addMenuItem(menu, "消息", () => new SendMessageOutListWindow((DControl)fe.Tag, 0));

            MenuItem copyItem = new MenuItem { Header = "复制" };
            copyItem.Click += (sender, e) =>
            {
                // The copy is made in storage by the element's id; it appears only because
                // showPage reloads the page from there.
                dControlBll.copyFrom(((DControl)fe.Tag).id);
                showPage();
            };
            menu.Items.Add(copyItem);
            MenuItem deleteItem = new MenuItem { Header = "删除" };
            deleteItem.Click += (sender, e) =>
            {
                // Any answer but Yes leaves the control in place.
                if (MessageBox.Show("确定删除此控件？", "删除", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                dControlBll.delete(((DControl)fe.Tag).id);
                showPage();
            };
            menu.Items.Add(deleteItem);
            return menu;
        }

        /// <summary>
        /// A menu item that opens the window create makes, as a dialog.
        /// </summary>
        private void addMenuItem(ContextMenu menu, string header, Func<Window> create)
        {
            MenuItem item = new MenuItem { Header = header };
            // create runs on each click, so every opening gets a new window; ShowDialog keeps the
            // surface blocked until that window closes.
            item.Click += (sender, e) => create().ShowDialog();
            menu.Items.Add(item);
        }
    }
}
