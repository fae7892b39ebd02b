/*
 * Edits the link settings of one designer control, with one tab per screen configuration: the
 * target page, the frame it is shown in, a dialog flag and a message code. The constructor takes
 * the control's data object from the element's Tag, and loadPageData builds the tabs in code,
 * filling each from the stored DControlEvent. The input controls in each tab are named with a
 * prefix plus the screen config id. On submit, the handler walks the tabs, finds those controls
 * again by that name, and updates or inserts one DControlEvent per screen config before closing
 * the window.
 */
using Bll;
using Common.Transitions;
using Common.util;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin {
    /// <summary>
    /// EditCListLinkToWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditCListLinkToWindow : Window {
        private readonly DPageBll dPageBll = new DPageBll();
        private readonly DControlBll dControlBll = new DControlBll();
        private readonly ScreenCfgBll screenCfgBll = new ScreenCfgBll();
        private readonly DControlEventBll dControlEventBll = new DControlEventBll();
        private readonly FrameworkElement currElement;        // 当前组件的 element
        private readonly Model.DControl currDControl;           // 当前组件的数据对象
        public EditCListLinkToWindow(TransitionPresenter mainFrame, FrameworkElement currElement) {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            // The element's Tag must hold a Model.DControl. Its id keys every event lookup and
            // save below, so it is read before loadPageData runs.
            this.currDControl = (Model.DControl)currElement.Tag;

            // The tabs are built before the submit handler is wired. The handler only reads
            // controls that already exist inside mainGrid.
            this.loadPageData();
            this.Submit_Button.Click += this.Submit_Button_Click;
        }
        private void loadPageData() {
            // One tab is created per screen config returned. An empty list gives a TabControl with
            // no tabs, and submitting then saves nothing.
            List<Model.ScreenCfg> listScreenCfg = screenCfgBll.findAll();
            TabControl tabControl = new TabControl();
            tabControl.Width = 900;
            tabControl.Height = 500;
            tabControl.TabStripPlacement = Dock.Top;
            tabControl.BorderThickness = new Thickness(0, 1, 0, 0);
            tabControl.Padding = new Thickness(0, 0, 0, 0);
            tabControl.HorizontalAlignment = HorizontalAlignment.Left;
            tabControl.VerticalAlignment = VerticalAlignment.Top;
            for (int i = 0; i < listScreenCfg.Count; i++) {
                Model.ScreenCfg sc = listScreenCfg[i];
                // Looks up the existing event for this control and screen config with related
                // param 0. Submit uses the same three arguments, so the prefilled values and the
                // saved values refer to the same record.
                Model.DControlEvent dce = dControlEventBll.getByScreenCfgIdRelatedParam(currDControl.id, sc.id, 0);
                TabItem tabItemCfg = new TabItem();
                tabItemCfg.Header = sc.diyName;
                // The screen config id stored here is read back on submit with Convert.ToInt32 and
                // used to rebuild the control names.
                tabItemCfg.Tag = sc.id;
                tabItemCfg.Padding = new Thickness(15, 5, 15, 5); // 头部的 padding
                Grid gridCfg = new Grid();
                gridCfg.Background = Brushes.White;
                tabItemCfg.Content = gridCfg;
                #region 下面是放到 gridCfg 里面
                Label labelLinkToPage = new Label();
                labelLinkToPage.Content = "请选择页面：";
                labelLinkToPage.Margin = new Thickness(127, 51, 0, 0);
                labelLinkToPage.Width = 110;
                labelLinkToPage.Height = 30;
                labelLinkToPage.HorizontalAlignment = HorizontalAlignment.Left;
                labelLinkToPage.VerticalAlignment = VerticalAlignment.Top;
                gridCfg.Children.Add(labelLinkToPage);
                ComboBox comboBoxLinkToPage = new ComboBox();
                // The name is prefix plus id; for screen config 7 it is "linkToPageId7". Submit
                // matches children by this exact string, so any change to a prefix must also be
                // made in Submit_Button_Click.
                comboBoxLinkToPage.Name = "linkToPageId" + sc.id;
                comboBoxLinkToPage.Margin = new Thickness(135, 80, 0, 0);
                comboBoxLinkToPage.Width = 250;
                comboBoxLinkToPage.Height = 30;
                comboBoxLinkToPage.HorizontalAlignment = HorizontalAlignment.Left;
                comboBoxLinkToPage.VerticalAlignment = VerticalAlignment.Top;
                comboBoxLinkToPage.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfg.Children.Add(comboBoxLinkToPage);

                Label labelShowInWhichCFrame = new Label();
                labelShowInWhichCFrame.Content = "显示到此窗口：";
                labelShowInWhichCFrame.Margin = new Thickness(135, 142, 0, 0);
                labelShowInWhichCFrame.Width = 140;
                labelShowInWhichCFrame.Height = 30;
                labelShowInWhichCFrame.HorizontalAlignment = HorizontalAlignment.Left;
                labelShowInWhichCFrame.VerticalAlignment = VerticalAlignment.Top;
                gridCfg.Children.Add(labelShowInWhichCFrame);
                ComboBox comboBoxShowInWhichCFrame = new ComboBox();
                comboBoxShowInWhichCFrame.Name = "showInWhichCFrame" + sc.id;
                comboBoxShowInWhichCFrame.Margin = new Thickness(135, 176, 0, 0);
                comboBoxShowInWhichCFrame.MinWidth = 200;
                comboBoxShowInWhichCFrame.Height = 30;
                comboBoxShowInWhichCFrame.HorizontalAlignment = HorizontalAlignment.Left;
                comboBoxShowInWhichCFrame.VerticalAlignment = VerticalAlignment.Top;
                comboBoxShowInWhichCFrame.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfg.Children.Add(comboBoxShowInWhichCFrame);

                CheckBox checkBoxIsDialog = new CheckBox();
                checkBoxIsDialog.Name = "isDialogLink" + sc.id;
                checkBoxIsDialog.Margin = new Thickness(420, 90, 0, 0);
                checkBoxIsDialog.Content = "弹窗";
                checkBoxIsDialog.HorizontalAlignment = HorizontalAlignment.Left;
                checkBoxIsDialog.VerticalAlignment = VerticalAlignment.Top;
                gridCfg.Children.Add(checkBoxIsDialog);

                Label labelMessageCode = new Label();
                labelMessageCode.Content = "对内发送消息：";
                labelMessageCode.Margin = new Thickness(135, 233, 0, 0);
                labelMessageCode.Width = 140;
                labelMessageCode.Height = 30;
                labelMessageCode.HorizontalAlignment = HorizontalAlignment.Left;
                labelMessageCode.VerticalAlignment = VerticalAlignment.Top;
                gridCfg.Children.Add(labelMessageCode);
                TextBox textBoxMessageCode = new TextBox();
                textBoxMessageCode.Name = "messageCode" + sc.id;
                textBoxMessageCode.Margin = new Thickness(135, 267, 0, 0);
                textBoxMessageCode.MinWidth = 200;
                textBoxMessageCode.Height = 30;
                textBoxMessageCode.HorizontalAlignment = HorizontalAlignment.Left;
                textBoxMessageCode.VerticalAlignment = VerticalAlignment.Top;
                textBoxMessageCode.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfg.Children.Add(textBoxMessageCode);
                Label labelMessageCodeComment = new Label();
                labelMessageCodeComment.Content = "注：给另一个电脑上的展馆答题发送UDP消息；";
                labelMessageCodeComment.Margin = new Thickness(135, 297, 0, 0);
                labelMessageCodeComment.Height = 30;
                labelMessageCodeComment.Foreground = FontUtil.getFontColor("FF838282"); // 字体颜色,灰色;
                labelMessageCodeComment.HorizontalAlignment = HorizontalAlignment.Left;
                labelMessageCodeComment.VerticalAlignment = VerticalAlignment.Top;
                gridCfg.Children.Add(labelMessageCodeComment);
                #endregion

                // With no stored event, the defaults 0, 0, false and "" select the "-- 请选择 --" and
                // "-- 默认 --" items and leave the box unchecked and the text empty.
                int currLinkToPageId = dce == null ? 0 : dce.linkToPageId;
                int currShowInWhichCFrame = dce == null ? 0 : dce.showInWhichCFrame;
                bool currIsDialogLink = dce == null ? false : dce.isDialogLink;
                string currMessageCode = dce == null ? "" : dce.messageCode;

                this.initCombox_linkToPageId(comboBoxLinkToPage, currLinkToPageId);
                this.initCombox_showInWhichCFrame(comboBoxShowInWhichCFrame, currShowInWhichCFrame);
                checkBoxIsDialog.IsChecked = currIsDialogLink;
                textBoxMessageCode.Text = currMessageCode;

                tabControl.Items.Add(tabItemCfg);
            }
            mainGrid.Children.Add(tabControl);
        }
        // 读取各屏幕配置的输入并保存，然后关闭窗口。
        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            // Only TabControl children of mainGrid are processed. Any other element declared in
            // the XAML is skipped.
            foreach (FrameworkElement fe in mainGrid.Children) {
                if (!(fe is TabControl))
                    continue;
                TabControl tabControl = (TabControl)fe;
                foreach (TabItem tabItemCfg in tabControl.Items) {
                    int screenCfgId = Convert.ToInt32(tabItemCfg.Tag);
                    // These defaults are saved whenever a combo box has no selected item, for
                    // example when the stored value matched none of the loaded options.
                    int linktoPageId = 0;
                    int showInWhichCFrame = 0;
                    bool isDialogLink = false;
                    string messageCode = "";
                    Grid gridCfg = (Grid)tabItemCfg.Content;
                    foreach (FrameworkElement feItemCfgChild in gridCfg.Children) {
                        if (feItemCfgChild.Name == "linkToPageId" + screenCfgId) {
                            ComboBox comboBoxLinkToPage = (ComboBox)feItemCfgChild;
                            ComboBoxItem selItem = (ComboBoxItem)comboBoxLinkToPage.SelectedItem;
                            if (selItem != null) {
                                // The Tag was set as an int in the init methods, so the unboxing
                                // cast succeeds. The placeholder item yields 0.
                                linktoPageId = (int)selItem.Tag;
                            }
                        }
                        if (feItemCfgChild.Name == "showInWhichCFrame" + screenCfgId) {
                            ComboBox comboBoxShowInWhichCFrame = (ComboBox)feItemCfgChild;
                            ComboBoxItem selItem = (ComboBoxItem)comboBoxShowInWhichCFrame.SelectedItem;
                            if (selItem != null) {
                                showInWhichCFrame = (int)selItem.Tag;
                            }
                        }
                        if (feItemCfgChild.Name == "isDialogLink" + screenCfgId) {
                            CheckBox checkBoxIsDialog = (CheckBox)feItemCfgChild;
                            // IsChecked was set from a bool at load and the box is two-state by
                            // default, so .Value is expected to hold true or false here.
                            isDialogLink = checkBoxIsDialog.IsChecked.Value;
                        }
                        if (feItemCfgChild.Name == "messageCode" + screenCfgId) {
                            TextBox textBoxMessageCode = (TextBox)feItemCfgChild;
                            messageCode = textBoxMessageCode.Text;
                        }
                    }
                    // 数据库操作
                    Model.DControlEvent dce = dControlEventBll.getByScreenCfgIdRelatedParam(currDControl.id, screenCfgId, 0);
                    // An existing record has all four settings overwritten; its ids are left as
                    // they are.
                    if (dce != null) {
                        dce.linkToPageId = linktoPageId;
                        dce.showInWhichCFrame = showInWhichCFrame;
                        dce.isDialogLink = isDialogLink;
                        dce.messageCode = messageCode;
                        dControlEventBll.update(dce);
                    } else {
                        // A new record carries the control id and the screen config id, which is
                        // what the lookup at load and submit matches on.
                        dce = new Model.DControlEvent();
                        dce.dControlId = currDControl.id;
                        dce.screenCfgId = screenCfgId;
                        dce.linkToPageId = linktoPageId;
                        dce.showInWhichCFrame = showInWhichCFrame;
                        dce.isDialogLink = isDialogLink;
                        dce.messageCode = messageCode;
                        dControlEventBll.insert(dce);
                    }
                }

            }
            // The window closes only after all tabs are saved. If a save throws, the tabs already
            // processed stay saved and the window remains open.
            this.Close();
        }
        // 初始化链接到页面的下拉框
        private void initCombox_linkToPageId(ComboBox comboBoxLinkToPage, int currLinkToPageId) {

            // The only page offered is the control's dataSourcePageId. If that page is not found,
            // just the placeholder appears. If a stored linkToPageId of, say, 5 differs from the
            // target page's id of 9, no item is selected, and submit saves 0.
            Model.DPage targetPage = dPageBll.get(currDControl.dataSourcePageId); // 目的页面
            ComboBoxItem placeholderItem = new ComboBoxItem();
            placeholderItem.Content = "-- 请选择 --";
            // Tag 0 stands for no link, matching the default used when no event exists.
            placeholderItem.Tag = 0;
            if (currLinkToPageId == 0) {
                placeholderItem.IsSelected = true;
            }
            comboBoxLinkToPage.Items.Add(placeholderItem); // 先初始化为空的
            if (targetPage != null) {
                ComboBoxItem pageItem = new ComboBoxItem();
                pageItem.Content = targetPage.name;
                pageItem.Tag = targetPage.id;
                // Sets the page item selected when it matches the stored link. Selection is done
                // through IsSelected on each item before it is added, not through SelectedIndex.
                if (targetPage.id == currLinkToPageId) {
                    pageItem.IsSelected = true;
                }
                comboBoxLinkToPage.Items.Add(pageItem);
            }
        }
        // 初始化ComboBox:显示到此窗口，控件结合网页里面第一级别的 CFrame 来。
        private void initCombox_showInWhichCFrame(ComboBox comboBoxShowInWhichCFrame, int currShowInWhichCFrame) {
            // Every saved CFrame is listed, not only those belonging to the target page.
            List<Model.DControl> cframeList = dControlBll.getAllCFrame(); // 获取已经保存的 CFrame

            { // 跳转到的网页,默认在当前网页中显示,给一个默认选项
                // The default option is stored as 0, which is also the value used when no event
                // exists.
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "-- 默认 --";
                item.Tag = 0;
                if (currShowInWhichCFrame == 0) {
                    item.IsSelected = true;
                }
                comboBoxShowInWhichCFrame.Items.Add(item);
            }
            { // 目标网页中，在主窗口打开，给个默认选项
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "主窗口";
                // The main window option is stored as -1. The value space is therefore 0 for
                // default, -1 for the main window, and a CFrame id otherwise.
                item.Tag = -1;
                if (currShowInWhichCFrame == -1) {
                    item.IsSelected = true;
                }
                comboBoxShowInWhichCFrame.Items.Add(item);
            }

            // id 需要是与CFrame主键一样
            for (int j = 0; j < cframeList.Count; j++) {
                Model.DControl dControl = cframeList[j];
                ComboBoxItem item = new ComboBoxItem();
                item.Content = dControl.content;
                // The CFrame's own id becomes the stored showInWhichCFrame value. Submit reads it
                // back from this Tag.
                item.Tag = dControl.id;
                // 如果有目标CFrame，就好选中
                if (dControl.id == currShowInWhichCFrame) {
                    item.IsSelected = true;
                }
                comboBoxShowInWhichCFrame.Items.Add(item);
            }
        }
    }
}
