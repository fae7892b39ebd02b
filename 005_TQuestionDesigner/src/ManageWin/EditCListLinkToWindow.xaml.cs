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
        /// <summary>
        /// mainFrame is accepted but not used here. currElement.Tag must hold the Model.DControl
        /// being edited, or the cast below throws.
        /// </summary>
        public EditCListLinkToWindow(TransitionPresenter mainFrame, FrameworkElement currElement) {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            this.currDControl = (Model.DControl)currElement.Tag;

            this.loadPageData();
            this.Submit_Button.Click += this.Submit_Button_Click;
        }
        /// <summary>
        /// This builds one tab per screen configuration, with the same four inputs in each, filled
        /// from that screen's saved event row if there is one. The tab control is added to mainGrid
        /// at the end, and the submit handler looks for it there.
        /// </summary>
        private void loadPageData() {
            List<Model.ScreenCfg> listScreenCfg = screenCfgBll.findAll();
            TabControl tabControlTmp1 = new TabControl();
            tabControlTmp1.Width = 900;
            tabControlTmp1.Height = 500;
            tabControlTmp1.TabStripPlacement = Dock.Top;
            tabControlTmp1.BorderThickness = new Thickness(0, 1, 0, 0);
            tabControlTmp1.Padding = new Thickness(0, 0, 0, 0);
            tabControlTmp1.HorizontalAlignment = HorizontalAlignment.Left;
            tabControlTmp1.VerticalAlignment = VerticalAlignment.Top;
            for (int i = 0; i < listScreenCfg.Count; i++) {
                Model.ScreenCfg sc = listScreenCfg[i];
                Model.DControlEvent dce = dControlEventBll.getByScreenCfgIdRelatedParam(currDControl.id, sc.id, 0);
                TabItem tabItemCfgTmp1 = new TabItem();
                tabItemCfgTmp1.Header = sc.diyName;
                tabItemCfgTmp1.Tag = sc.id;
                tabItemCfgTmp1.Padding = new Thickness(15, 5, 15, 5); // 头部的 padding
                Grid gridCfgTmp1 = new Grid();
                gridCfgTmp1.Background = Brushes.White;
                tabItemCfgTmp1.Content = gridCfgTmp1;
                #region 下面是放到 gridCfgTmp1 里面
                Label labelLinkToPageTmp1 = new Label();
                labelLinkToPageTmp1.Content = "请选择页面：";
                labelLinkToPageTmp1.Margin = new Thickness(127, 51, 0, 0);
                labelLinkToPageTmp1.Width = 110;
                labelLinkToPageTmp1.Height = 30;
                labelLinkToPageTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                labelLinkToPageTmp1.VerticalAlignment = VerticalAlignment.Top;
                gridCfgTmp1.Children.Add(labelLinkToPageTmp1);
                ComboBox comboBoxLinkToPageTmp1 = new ComboBox();
                comboBoxLinkToPageTmp1.Name = "linkToPageId" + sc.id;
                comboBoxLinkToPageTmp1.Margin = new Thickness(135, 80, 0, 0);
                comboBoxLinkToPageTmp1.Width = 250;
                comboBoxLinkToPageTmp1.Height = 30;
                comboBoxLinkToPageTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                comboBoxLinkToPageTmp1.VerticalAlignment = VerticalAlignment.Top;
                comboBoxLinkToPageTmp1.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfgTmp1.Children.Add(comboBoxLinkToPageTmp1);

                Label labelShowInWhichCFrameTmp1 = new Label();
                labelShowInWhichCFrameTmp1.Content = "显示到此窗口：";
                labelShowInWhichCFrameTmp1.Margin = new Thickness(135, 142, 0, 0);
                labelShowInWhichCFrameTmp1.Width = 140;
                labelShowInWhichCFrameTmp1.Height = 30;
                labelShowInWhichCFrameTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                labelShowInWhichCFrameTmp1.VerticalAlignment = VerticalAlignment.Top;
                gridCfgTmp1.Children.Add(labelShowInWhichCFrameTmp1);
                ComboBox comboBoxShowInWhichCFrameTmp1 = new ComboBox();
                comboBoxShowInWhichCFrameTmp1.Name = "showInWhichCFrame" + sc.id;
                comboBoxShowInWhichCFrameTmp1.Margin = new Thickness(135, 176, 0, 0);
                comboBoxShowInWhichCFrameTmp1.MinWidth = 200;
                comboBoxShowInWhichCFrameTmp1.Height = 30;
                comboBoxShowInWhichCFrameTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                comboBoxShowInWhichCFrameTmp1.VerticalAlignment = VerticalAlignment.Top;
                comboBoxShowInWhichCFrameTmp1.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfgTmp1.Children.Add(comboBoxShowInWhichCFrameTmp1);

                CheckBox checkBoxIsDialogTmp1 = new CheckBox();
                checkBoxIsDialogTmp1.Name = "isDialogLink" + sc.id;
                checkBoxIsDialogTmp1.Margin = new Thickness(420, 90, 0, 0);
                checkBoxIsDialogTmp1.Content = "弹窗";
                checkBoxIsDialogTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                checkBoxIsDialogTmp1.VerticalAlignment = VerticalAlignment.Top;
                gridCfgTmp1.Children.Add(checkBoxIsDialogTmp1);

                Label labelMessageCodeTmp1 = new Label();
                labelMessageCodeTmp1.Content = "对内发送消息：";
                labelMessageCodeTmp1.Margin = new Thickness(135, 233, 0, 0);
                labelMessageCodeTmp1.Width = 140;
                labelMessageCodeTmp1.Height = 30;
                labelMessageCodeTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                labelMessageCodeTmp1.VerticalAlignment = VerticalAlignment.Top;
                gridCfgTmp1.Children.Add(labelMessageCodeTmp1);
                TextBox textBoxMessageCodeTmp1 = new TextBox();
                textBoxMessageCodeTmp1.Name = "messageCode" + sc.id;
                textBoxMessageCodeTmp1.Margin = new Thickness(135, 267, 0, 0);
                textBoxMessageCodeTmp1.MinWidth = 200;
                textBoxMessageCodeTmp1.Height = 30;
                textBoxMessageCodeTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                textBoxMessageCodeTmp1.VerticalAlignment = VerticalAlignment.Top;
                textBoxMessageCodeTmp1.VerticalContentAlignment = VerticalAlignment.Center;
                gridCfgTmp1.Children.Add(textBoxMessageCodeTmp1);
                Label labelMessageCodeCommentTmp1 = new Label();
                labelMessageCodeCommentTmp1.Content = "注：给另一个电脑上的展馆答题发送UDP消息；";
                labelMessageCodeCommentTmp1.Margin = new Thickness(135, 297, 0, 0);
                labelMessageCodeCommentTmp1.Height = 30;
                labelMessageCodeCommentTmp1.Foreground = FontUtil.getFontColor("FF838282"); // 字体颜色,灰色;
                labelMessageCodeCommentTmp1.HorizontalAlignment = HorizontalAlignment.Left;
                labelMessageCodeCommentTmp1.VerticalAlignment = VerticalAlignment.Top;
                gridCfgTmp1.Children.Add(labelMessageCodeCommentTmp1);
                #endregion

                // With no saved row, the defaults are 0 for "-- 请选择 --", 0 for "-- 默认 --", not a
                // popup, and an empty message code. These are the same values submit writes when
                // nothing is picked.
                int currLinkToPageId = dce == null ? 0 : dce.linkToPageId;
                int currShowInWhichCFrame = dce == null ? 0 : dce.showInWhichCFrame;
                bool currIsDialogLink = dce == null ? false : dce.isDialogLink;
                string currMessageCode = dce == null ? "" : dce.messageCode;

                this.initCombox_linkToPageId(comboBoxLinkToPageTmp1, currLinkToPageId);
                this.initCombox_showInWhichCFrame(comboBoxShowInWhichCFrameTmp1, currShowInWhichCFrame);
                checkBoxIsDialogTmp1.IsChecked = currIsDialogLink;
                textBoxMessageCodeTmp1.Text = currMessageCode;

                tabControlTmp1.Items.Add(tabItemCfgTmp1);
            }
            mainGrid.Children.Add(tabControlTmp1);
        }
        // 读取各屏幕配置的输入并保存，然后关闭窗口。
        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            foreach (FrameworkElement fe in mainGrid.Children) {
                if (!(fe is TabControl))
                    continue;
                TabControl tabControlTmp1 = (TabControl)fe;
                // Each tab is one screen configuration, and its Tag carries that configuration's
                // id. That id rebuilds the control names used below, so a tab and its fields are
                // matched only through this suffix.
                foreach (TabItem tabItemCfgTmp1 in tabControlTmp1.Items) {
                    int screenCfgId = Convert.ToInt32(tabItemCfgTmp1.Tag);
                    int linktoPageId = 0;
                    int showInWhichCFrame = 0;
                    bool isDialogLink = false;
                    string messageCode = "";
                    Grid gridCfgTmp1 = (Grid)tabItemCfgTmp1.Content;
                    foreach (FrameworkElement feItemCfgChild in gridCfgTmp1.Children) {
                        // The field names are built as a prefix plus the screen id, the same way
                        // loadPageData names them. If either side changes its prefix, that field
                        // keeps its default of 0, false or empty, and the default is saved without
                        // any error.
                        if (feItemCfgChild.Name == "linkToPageId" + screenCfgId) {
                            ComboBox comboBoxLinkToPageTmp1 = (ComboBox)feItemCfgChild;
                            ComboBoxItem selItem = (ComboBoxItem)comboBoxLinkToPageTmp1.SelectedItem;
                            if (selItem != null) {
                                // The Tag is set as an int in the init methods. The unboxing cast
                                // needs it to stay an int and not a string or long.
                                linktoPageId = (int)selItem.Tag;
                            }
                        }
                        if (feItemCfgChild.Name == "showInWhichCFrame" + screenCfgId) {
                            ComboBox comboBoxShowInWhichCFrameTmp1 = (ComboBox)feItemCfgChild;
                            ComboBoxItem selItem = (ComboBoxItem)comboBoxShowInWhichCFrameTmp1.SelectedItem;
                            if (selItem != null) {
                                showInWhichCFrame = (int)selItem.Tag;
                            }
                        }
                        if (feItemCfgChild.Name == "isDialogLink" + screenCfgId) {
                            CheckBox checkBoxIsDialogTmp1 = (CheckBox)feItemCfgChild;
                            // IsChecked is set from a plain bool when the tab is built, and this
                            // checkbox is not three-state, so Value is not null here.
                            isDialogLink = checkBoxIsDialogTmp1.IsChecked.Value;
                        }
                        if (feItemCfgChild.Name == "messageCode" + screenCfgId) {
                            TextBox textBoxMessageCodeTmp1 = (TextBox)feItemCfgChild;
                            messageCode = textBoxMessageCodeTmp1.Text;
                        }
                    }
                    // 数据库操作
                    Model.DControlEvent dce = dControlEventBll.getByScreenCfgIdRelatedParam(currDControl.id, screenCfgId, 0);
                    if (dce != null) {
                        dce.linkToPageId = linktoPageId;
                        dce.showInWhichCFrame = showInWhichCFrame;
                        dce.isDialogLink = isDialogLink;
                        dce.messageCode = messageCode;
                        dControlEventBll.update(dce);
                    } else {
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
            this.Close();
        }
        // 初始化链接到页面的下拉框
        private void initCombox_linkToPageId(ComboBox comboBoxLinkToPage, int currLinkToPageId) {

            // The only page offered is the control's data source page, so the list holds just the
            // placeholder and, if that page exists, that one page. A saved id that points to any
            // other page matches no item, so nothing is selected, and saving then writes 0.
            Model.DPage targetPage = dPageBll.get(currDControl.dataSourcePageId); // 目的页面
            ComboBoxItem itemTmp1_3 = new ComboBoxItem();
            itemTmp1_3.Content = "-- 请选择 --";
            // A Tag of 0 means no target page. Submit stores it unchanged, so 0 is the "unlinked"
            // value in the database.
            itemTmp1_3.Tag = 0;
            if (currLinkToPageId == 0) {
                itemTmp1_3.IsSelected = true;
            }
            comboBoxLinkToPage.Items.Add(itemTmp1_3); // 先初始化为空的
            if (targetPage != null) {
                ComboBoxItem itemTmp2_3 = new ComboBoxItem();
                itemTmp2_3.Content = targetPage.name;
                itemTmp2_3.Tag = targetPage.id;
                if (targetPage.id == currLinkToPageId) {
                    itemTmp2_3.IsSelected = true;
                }
                comboBoxLinkToPage.Items.Add(itemTmp2_3);
            }
        }
        // 初始化ComboBox:显示到此窗口，控件结合网页里面第一级别的 CFrame 来。
        private void initCombox_showInWhichCFrame(ComboBox comboBoxShowInWhichCFrame, int currShowInWhichCFrame) {
            List<Model.DControl> cframeList = dControlBll.getAllCFrame(); // 获取已经保存的 CFrame

            { // 跳转到的网页,默认在当前网页中显示,给一个默认选项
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
                // The Tag must be the CFrame's primary key, because it is saved as
                // showInWhichCFrame and later compared against that key.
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
