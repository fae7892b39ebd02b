/*
 * Edits the text, styling and printing seconds of a countdown text box on the design surface. The
 * constructor takes an element whose Tag holds a DControl, and loadPageData fills the inputs from
 * that record before it attaches the change handlers, so filling them in does not fire any
 * previews. Each change handler previews one property on the target TextBox and copies the content
 * box text into it. Submit parses the inputs, reloads the stored record by id, writes the fields,
 * saves them and closes the window. The Closed handler then applies every style in currDControl to
 * the element, so closing without submitting puts back the record's original styles, while a
 * submit applies the saved ones.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common.Transitions;
using Bll;
using Model;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditCountdownLinkWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditCountdownLinkWindow : Window
    {
        readonly DPageBll dPageBll = new DPageBll();
        readonly DControlBll dControlBll = new DControlBll();

        /// <summary>
        /// Element being edited on the design surface; every handler casts it to TextBox, so it
        /// must be one.
        /// </summary>
        readonly FrameworkElement currElement = default;
        /// <summary>
        /// Record shown in the form; Submit replaces it with the saved entity, and This_Close
        /// writes it back to the element.
        /// </summary>
        DControl currDControl;

        public EditCountdownLinkWindow(TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            // The Tag must hold a DControl, or this cast throws before the window is shown.
            currDControl = (DControl)currElement.Tag;

            loadPageData();
            // Runs on every close, whether or not Submit ran, and resets the element from
            // currDControl.
            this.Closed += This_Close;
        }

        private void loadPageData()
        {
            initFontFamily();
            content.Text = currDControl.content;
            // Sizes are shown with the 像素 suffix, for example 24 becomes "24像素"; the handlers and
            // Submit strip that suffix again before parsing.
            fontSize.Text = currDControl.fontSize + "像素";
            fontFamily.Text = currDControl.fontFamily;
            fontLineHeight.Text = currDControl.fontLineHeight + "像素";
            printingSeconds.Text = currDControl.printingSeconds.ToString();

            // A blank stored colour falls back to 000000; the Tag always keeps the bare six-digit
            // hex without '#', and Submit reads the Tag rather than the brush.
            if (string.IsNullOrWhiteSpace(currDControl.fontColor))
            {
                fontColor.Tag = "000000";
                fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + "000000"));
            }
            else
            {
                fontColor.Tag = currDControl.fontColor;
                fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + currDControl.fontColor));
            }

            if (currDControl.fontWeight == "Bold")
            {
                fontWeight.IsChecked = true;
            } else
            {
                fontWeight.IsChecked = false;
            }

            initfontTextAlignmentCombox(currDControl.fontTextAlignment);

            //init onchanged handler
            fontSize.SelectionChanged += fontSize_SelectionChanged;
            fontFamily.SelectionChanged += fontFamily_SelectionChanged;
            fontLineHeight.SelectionChanged += fontLineHeight_SelectionChanged;
            // Click rather than Checked, so the same handler runs when the box is checked and when
            // it is unchecked.
            fontWeight.Click += fontWeight_Checked;
            fontTextAlignment.SelectionChanged += fontTextAlignment_SelectionChanged;
        }

        private void fontTextAlignment_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var combox = (ComboBox)sender;
            var comboItem = (ComboBoxItem)combox.SelectedItem;
            // No selected item means nothing to preview.
            if (null == comboItem) return;
            var tagVal = comboItem.Tag;
            // An item with no Tag is treated as alignment 0.
            int fontTextAlignment = 0;
            if (null != tagVal)
            {
                fontTextAlignment = Convert.ToInt32(tagVal);
            }

            var targetElement = (System.Windows.Controls.TextBox)currElement;
            // Each preview handler also copies the current content text, so the edited text shows
            // together with the new style.
            targetElement.Text = content.Text;
            targetElement.TextAlignment = Common.util.FontUtil.getFontTextAlignment(fontTextAlignment);
        }

        private void initfontTextAlignmentCombox(int currFontTextAlignment)
        {
            // Selects each item whose Tag equals the stored value; if none match, nothing is
            // selected and Submit saves 0. Convert.ToInt32 turns a null Tag into 0.
            foreach (ComboBoxItem item in fontTextAlignment.Items)
            {
                var tagVal = Convert.ToInt32(item.Tag);
                if(tagVal == currFontTextAlignment)
                {
                    item.IsSelected = true;
                }
            }
        }

        private void This_Close(object sender, EventArgs e)
        {
            // Puts currDControl back on the element so it carries the saved record after Submit,
            // or the unchanged record after a cancel.
            currElement.Tag = currDControl;
            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = currDControl.content;
            targetElement.FontSize = Common.util.FontUtil.getFontSize(currDControl.fontSize, 24);
            targetElement.FontFamily = Common.util.FontUtil.getFontFamily(currDControl.fontFamily, "宋体");
            targetElement.Foreground = Common.util.FontUtil.getFontColor(currDControl.fontColor, "000000");
            targetElement.FontWeight = Common.util.FontUtil.getFontWeight(currDControl.fontWeight);
            targetElement.TextAlignment = Common.util.FontUtil.getFontTextAlignment(currDControl.fontTextAlignment);

            // Line height is a TextBlock attached property set on the TextBox; FontUtil is given
            // 36 as the fallback.
            TextBlock.SetLineHeight(targetElement, Common.util.FontUtil.getFontLineHeight(currDControl.fontLineHeight, 36));
        }

        private void fontWeight_Checked(object sender, RoutedEventArgs e)
        {
            // Reads the box state after the click has toggled it: checked gives Bold, unchecked
            // gives Normal.
            var fontWeightChecked = fontWeight.IsChecked.Value;

            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = content.Text;
            var fontWt = "Normal";
            if (fontWeightChecked) fontWt = "Bold";
            targetElement.FontWeight = Common.util.FontUtil.getFontWeight(fontWt);
        }

        private void fontLineHeight_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var combox = (ComboBox)sender;
            var comboItemSelectedValue = combox.SelectedValue;
            if (null == comboItemSelectedValue) return;
            var comboItem = (ComboBoxItem)comboItemSelectedValue;
            var comboItemVal = comboItem.Content.ToString();
            // Falls back to 24 when the text lacks the 像素 suffix or does not parse; for example
            // "30像素" gives 30 and "abc" gives 24.
            var fontLHeight = 24;
            if (null != comboItemVal && comboItemVal.EndsWith("像素"))
            {
                comboItemVal = comboItemVal.Replace("像素", "");
                try
                {
                    fontLHeight = int.Parse(comboItemVal);
                }
                catch (Exception) { }
            }

            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = content.Text;
            TextBlock.SetLineHeight(targetElement, Common.util.FontUtil.getFontLineHeight(fontLHeight, 36));
        }

        private void fontFamily_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var combox = (ComboBox)sender;
            var comboItemSelectedValue = combox.SelectedValue;
            if (null == comboItemSelectedValue) return;
            var comboItem = (ComboBoxItem)comboItemSelectedValue;
            var comboItemVal = comboItem.Content.ToString();
            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = content.Text;
            targetElement.FontFamily = Common.util.FontUtil.getFontFamily(comboItemVal, "宋体");
        }

        /// <summary>
        /// The RoutedEventArgs parameter still binds to SelectionChanged, because
        /// SelectionChangedEventArgs derives from RoutedEventArgs.
        /// </summary>
        private void fontSize_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var combox = (ComboBox)sender;
            var comboItemSelectedValue = combox.SelectedValue;
            if (null == comboItemSelectedValue) return;

            var comboItem = (ComboBoxItem)comboItemSelectedValue;
            var comboItemVal = comboItem.Content.ToString();
            // Same parse as the line-height handler: "18像素" gives 18, and anything else keeps 24.
            var fontSize = 24;
            if (null != comboItemVal && comboItemVal.EndsWith("像素"))
            {
                comboItemVal = comboItemVal.Replace("像素", "");
                try
                {
                    fontSize = int.Parse(comboItemVal);
                }
                catch (Exception) { }
            }

            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = content.Text;
            targetElement.FontSize = Common.util.FontUtil.getFontSize(fontSize, 24);
        }


        /// <summary>
        /// Called from fontColor_Click with the picked six-digit hex; FontUtil gets 000000 as the
        /// fallback.
        /// </summary>
        private void fontColor_TextChanged(string fontColorVal)
        {
            var targetElement = (System.Windows.Controls.TextBox)currElement;
            targetElement.Text = content.Text;
            targetElement.Foreground = Common.util.FontUtil.getFontColor(fontColorVal, "000000");
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Submit reads the displayed Text of each combo box, not the selected item, and uses
            // the same suffix parsing with 24 as the fallback.
            var comboItemVal = fontSize.Text;
            var currFontSize = 24;
            if (null != comboItemVal && comboItemVal.EndsWith("像素"))
            {
                comboItemVal = comboItemVal.Replace("像素", "");
                try
                {
                    currFontSize = int.Parse(comboItemVal);
                }
                catch (Exception) { }
            }

            var lineHeightPx = fontLineHeight.Text;
            int fontLHeight = 24;
            if (null != lineHeightPx && lineHeightPx.EndsWith("像素"))
            {
                lineHeightPx = lineHeightPx.Replace("像素", "");
                try
                {
                    fontLHeight = int.Parse(lineHeightPx);
                }
                catch (Exception) { }
            }

            // The family is stored exactly as displayed, which is the zh-cn or en-us name added in
            // initFontFamily.
            string currFontFamily = fontFamily.Text;
            string currFontWeight = "Normal";
            if (fontWeight.IsChecked.Value)
            {
                currFontWeight = "Bold";
            }

            var fontColorTag = fontColor.Tag;
            // Used only when the colour Tag is null or blank; otherwise the Tag's six-digit hex is
            // stored.
            var currFontColor = "ff000000";
            if (null != fontColorTag)
            {
                var fontColorTagStr = fontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(fontColorTagStr))
                {
                    currFontColor = fontColorTagStr;
                }
            }

            // No selected alignment item, or an item without a Tag, saves 0.
            var currFontTextAlignment = 0;
            var fontTextAlignmentItem = (ComboBoxItem)fontTextAlignment.SelectedItem;
            if(null != fontTextAlignmentItem)
            {
                if(null != fontTextAlignmentItem.Tag)
                {
                    currFontTextAlignment = Convert.ToInt32(fontTextAlignmentItem.Tag);
                }
            }

            var currPrintingSeconds = Common.DataUtil.ToInt(printingSeconds.Text);

            // Reloads the entity by id so that stored fields this form does not edit keep their
            // values when the record is updated.
            var currDControlEntity = dControlBll.get(currDControl.id);
            currDControlEntity.content = content.Text;
            currDControlEntity.fontFamily = currFontFamily;
            currDControlEntity.fontSize = currFontSize;
            currDControlEntity.fontLineHeight = fontLHeight;
            currDControlEntity.fontColor = currFontColor;
            currDControlEntity.fontWeight = currFontWeight;
            currDControlEntity.fontTextAlignment = currFontTextAlignment;
            currDControlEntity.printingSeconds = currPrintingSeconds;

            dControlBll.update(currDControlEntity);
            // Assigned before Close so that This_Close applies the saved values and not the
            // original ones.
            currDControl = currDControlEntity;
            Close();
        }

        private void fontColor_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is shared through App, so its settings carry over between uses; its
            // colour is reset to Pink each time it opens.
            var cdlg = App.colorDialog;
            cdlg.AllowFullOpen = true;
            cdlg.FullOpen = true;
            cdlg.ShowHelp = true;
            cdlg.Color = System.Drawing.Color.Pink;
            // Cancelling leaves the Tag, the swatch and the preview unchanged.
            if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            var color = cdlg.Color;
            // For example R=255, G=8, B=0 gives "FF" + "08" + "00" = "FF0800".
            var colorToHex = toHex(color.R) + toHex(color.G) + toHex(color.B);

            fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorToHex));
            fontColor.Tag = colorToHex;
            fontColor_TextChanged(colorToHex);
        }

        public String toHex(int digit)
        {
            // "X" gives uppercase hex with no padding, so a single digit gets a leading zero: 8
            // becomes "08".
            var hex = digit.ToString("X");
            if (hex.Length == 1)
            {
                hex = "0" + hex;
            }
            return hex;
        }

        private void initFontFamily()
        {
            // Fonts that have a zh-cn family name are listed first under that name; all others are
            // listed after them under their en-us name, and a font with neither name is skipped.
            List<String> zhFonts = new List<string>();
            List<String> enFonts = new List<string>();
            foreach (FontFamily item in Fonts.SystemFontFamilies)
            {
                LanguageSpecificStringDictionary familyNames = item.FamilyNames;
                if (familyNames.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn")))
                {
                    string tryGetResult;
                    if (familyNames.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"), out tryGetResult))
                    {
                        zhFonts.Add(tryGetResult);
                    }
                }
                else
                {
                    string tryGetResult;
                    if (familyNames.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("en-us"), out tryGetResult))
                    {
                        enFonts.Add(tryGetResult);
                    }
                }

            }


            foreach (var item in zhFonts)
            {
                // Content and Tag both hold the family name, so the combo box Text matches what
                // Submit stores.
                var _item = new ComboBoxItem();
                _item.Content = item;
                _item.Tag = item;
                fontFamily.Items.Add(_item);
            }
            
            foreach (var item in enFonts)
            {
                var _item = new ComboBoxItem();
                _item.Content = item;
                _item.Tag = item;
                fontFamily.Items.Add(_item);
            }
        }
    }
}
