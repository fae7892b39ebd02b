/*
 * Lets the user edit the text and font of a toggle-button element whose Tag holds its DControl
 * record, covering font size, family, weight and colour. Changes in the dialog are pushed straight
 * to the on-screen ItemToggleButton as previews. Only the submit handler saves anything: it
 * reloads the record by id, writes the chosen values and saves them through DControlBll. On every
 * close the Closed handler puts currDControl back on the element's Tag and passes it to
 * updateElemnet. After a submit that is the saved record; after a plain close it is the record the
 * window opened with.
 */
using Bll;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// 编辑开关按钮
    /// </summary>
    public partial class EditItemToggleButtonWindow : Window
    {
        private readonly DPageBll dPageBll = new DPageBll();
        private readonly DControlBll dControlBll = new DControlBll();
        /// <summary>
        /// The element being edited. Every handler casts it to ItemToggleButton, so the caller must
        /// pass that control type with a DControl in its Tag.
        /// </summary>
        private readonly FrameworkElement currElement;
        /// <summary>
        /// Starts as the element's own record and is replaced by the freshly saved one on submit.
        /// The Closed handler reapplies whichever record it holds at that moment.
        /// </summary>
        private DControl currDControl;
        public EditItemToggleButtonWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;//设置窗口居中显示
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            loadPageData();
            this.Closed += new EventHandler(This_Close);
        }


        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void loadPageData()
        {
            // The family list is filled before its Text is set below, so the stored name has items
            // to match against.
            initFontFamily();//初始化字体列表
            this.content.Text = currDControl.content;
            // Shown with the pixel suffix 像素, which the size handler and submit both strip off
            // again; for example, 24 is shown as "24像素".
            this.fontSize.Text = currDControl.fontSize.ToString() + "像素";
            this.fontFamily.Text = currDControl.fontFamily;
            //fontColor
            if (string.IsNullOrWhiteSpace(currDControl.fontColor))
            {
                // An empty stored colour is shown as black. The Tag holds the six-digit hex
                // without '#', which is the form submit saves back.
                this.fontColor.Tag = "000000";
                this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                this.fontColor.Tag = currDControl.fontColor;
                this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + currDControl.fontColor));
            }
            //fontWeight
            if (currDControl.fontWeight == "Bold")
            {
                this.fontWeight.IsChecked = true;
            }
            else
            {
                this.fontWeight.IsChecked = false;
            }
            // The handlers are attached only after the initial values are set, so filling the
            // controls does not fire live updates to the element.
            this.fontSize.SelectionChanged += new SelectionChangedEventHandler(fontSize_SelectionChanged);//选择项变动时事件
            this.fontFamily.SelectionChanged += new SelectionChangedEventHandler(fontFamily_SelectionChanged);
            this.fontWeight.Click += new RoutedEventHandler(fontWeight_Checked);
        }

        /// <summary>
        /// Runs on every close, including after submit. Submit calls Close only after replacing
        /// currDControl, so the saved record rather than the opening one is written back to the
        /// element.
        /// </summary>
        private void This_Close(object sender, EventArgs e)
        {
            //更新原来的元素
            currElement.Tag = currDControl;
            Common.control.ItemToggleButton toggleButton = (Common.control.ItemToggleButton)currElement;
            toggleButton.updateElemnet(currDControl);

        }
        /// <summary>
        /// 字体样式加粗 
        /// </summary>
        private void fontWeight_Checked(object sender, RoutedEventArgs e)
        {
            // Wired to Click rather than Checked, so it reads the new state after each toggle and
            // previews Bold or Normal on the element.
            bool isSelected = (bool)this.fontWeight.IsChecked;
            Common.control.ItemToggleButton toggleButton = (Common.control.ItemToggleButton)currElement;
            string fontWeightVal = "Normal";
            if (isSelected)
                fontWeightVal = "Bold";
            toggleButton.updateElementFontWeight(Common.util.FontUtil.getFontWeight(fontWeightVal));
        }

        /// <summary>
        /// 字体值改变时实时更新
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Events</param>
        private void fontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox fontFamily = (ComboBox)sender;
            // The selected value is cast straight to ComboBoxItem below. A null value, as when the
            // selection is cleared, is ignored.
            object currSelObj = fontFamily.SelectedValue;
            if (currSelObj == null)
            {
                return;
            }
            ComboBoxItem currSelItem = (ComboBoxItem)currSelObj;
            string currSelVal = currSelItem.Content.ToString();
            Common.control.ItemToggleButton toggleButton = (Common.control.ItemToggleButton)currElement;
            // The item text is the family name added by initFontFamily; 宋体 is passed to FontUtil
            // as the fallback name.
            toggleButton.updateElementFontFamily(Common.util.FontUtil.getFontFamily(currSelVal, "宋体"));
        }

        /// <summary>
        /// 字体值改变时实时更新
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Events</param>
        private void fontSize_SelectionChanged(object sender, RoutedEventArgs e)
        {
            ComboBox fontSize = (ComboBox)sender;
            object currSelObj = fontSize.SelectedValue;
            if (currSelObj == null)
            {
                return;
            }
            ComboBoxItem currSelItem = (ComboBoxItem)currSelObj;
            string currSelVal = currSelItem.Content.ToString();
            // Stays 24 when the text lacks the 像素 suffix or the rest does not parse; for example,
            // "18像素" gives 18 while "abc像素" keeps 24.
            int fontSizeVal = 24;
            if (currSelVal != null && currSelVal.EndsWith("像素"))
            {
                currSelVal = currSelVal.Replace("像素", "");
                try
                {
                    fontSizeVal = int.Parse(currSelVal);
                }
                catch (Exception)
                {
                    //捕捉为整
                }
            }
            Common.control.ItemToggleButton toggleButton = (Common.control.ItemToggleButton)currElement;
            toggleButton.updateElementFontSize(Common.util.FontUtil.getFontSize(fontSizeVal, 24));
        }

        /// <summary>
        /// 字体颜色值改变时实时更新
        /// </summary>
        /// <param name="fontColorVal">颜色值.</param>
        private void fontColor_TextChanged(string fontColorVal)
        {
            Common.control.ItemToggleButton toggleButton = (Common.control.ItemToggleButton)currElement;
            // Called from fontColor_Click with a six-digit hex such as "FF000A"; "000000" is the
            // fallback handed to FontUtil.
            toggleButton.updateElementFontColor(Common.util.FontUtil.getFontColor(fontColorVal, "000000"));

        }

        /// <summary>
        /// 提交数据.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Reads the combo's text rather than its selected item and parses it the same way as
            // fontSize_SelectionChanged, so an unparsable entry is saved as 24.
            string fontSizeStr = this.fontSize.Text;
            int fontSize = 24;//默认24号字
            if (fontSizeStr != null && fontSizeStr.EndsWith("像素"))
            {
                fontSizeStr = fontSizeStr.Replace("像素", "");
                try
                {
                    fontSize = int.Parse(fontSizeStr);
                }
                catch (Exception)
                {
                    //捕捉为整
                }
            }
            string fontFamily = this.fontFamily.Text;
            string fontWeight = "Normal";
            if ((bool)this.fontWeight.IsChecked)
            {
                fontWeight = "Bold";
            }
            object fontColorTag = this.fontColor.Tag;
            // Used only when the colour button's Tag is null or blank. Both loadPageData and
            // fontColor_Click always leave a non-blank value there.
            string fontColor = "ff000000";
            if (fontColorTag != null)
            {
                string fontColorVal = fontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(fontColorVal))
                {
                    fontColor = fontColorVal;
                }
            }
            // Reloads the stored record by id and overwrites only these five fields; the rest of
            // the record keeps its stored values.
            DControl dControl = dControlBll.get(currDControl.id);
            dControl.content = content.Text;
            dControl.fontFamily = fontFamily;
            dControl.fontSize = fontSize;
            dControl.fontColor = fontColor;
            dControl.fontWeight = fontWeight;
            dControlBll.update(dControl);
            // Must be set before Close, because the Closed handler pushes currDControl onto the
            // element.
            this.currDControl = dControl;
            this.Close();

        }
        private void fontColor_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the application-wide colour dialog and presets it to pink each time, not to
            // the current colour.
            System.Windows.Forms.ColorDialog cd = App.colorDialog;
            cd.AllowFullOpen = true;
            cd.FullOpen = true;
            cd.ShowHelp = true;
            //设置颜色
            cd.Color = System.Drawing.Color.Pink;
            //判断用户是否点击窗体右上角的“取消”按钮
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            System.Drawing.Color color = cd.Color;//用户选定颜色
            // Builds the six-digit hex without '#'; for example, R=255, G=0, B=10 gives "FF" +
            // "00" + "0A" = "FF000A". The Tag keeps this form for submit.
            string hex = toHex(color.R) + toHex(color.G) + toHex(color.B);
            this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + hex));
            this.fontColor.Tag = hex;
            fontColor_TextChanged(hex);
        }
        /// <summary>
        /// Formats a channel value as uppercase hex padded to two digits; for example, 10 gives
        /// "0A" and 255 gives "FF".
        /// </summary>
        public string toHex(int digit)
        {
            string result = digit.ToString("X");
            if (result.Length == 1)
            {
                result = "0" + result;
            }
            return result;
        }

        /// <summary>
        /// Lists fonts with a Chinese name first, then the rest under their US English names, and
        /// leaves out fonts that have neither name. Each item's Content and Tag are both the name.
        /// </summary>
        private void initFontFamily()
        {
            List<string> zhFontList = new List<string>();
            List<string> enFontList = new List<string>();
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies)
            {
                LanguageSpecificStringDictionary languageSpecificStringDictionary = fontFamily.FamilyNames;
                if (languageSpecificStringDictionary.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn")))
                {
                    string fontName;
                    if (languageSpecificStringDictionary.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"), out fontName))
                    {
                        zhFontList.Add(fontName);
                    }
                }
                else
                {
                    string fontName;
                    if (languageSpecificStringDictionary.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("en-us"), out fontName))
                    {
                        enFontList.Add(fontName);
                    }
                }
            }
            foreach (string fontName in zhFontList)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = fontName;
                comboBoxItem.Tag = fontName;
                this.fontFamily.Items.Add(comboBoxItem);
            }
            foreach (string fontName in enFontList)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = fontName;
                comboBoxItem.Tag = fontName;
                this.fontFamily.Items.Add(comboBoxItem);
            }
        }
    }
}
