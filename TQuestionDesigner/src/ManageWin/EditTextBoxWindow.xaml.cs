/*
 * Edits the attribute name and text styling of a TextBox placed on a design page. Size, family,
 * line height, weight, colour and alignment are previewed directly on the TextBox as they are
 * picked, while the attribute name is not. The constructor reads the DControl from the element's
 * Tag, fills the controls and only then attaches the preview handlers. Submit reloads the record
 * by id, stores the control values and keeps the saved record. The Closed handler then reapplies
 * the current record's styling, so after a close without submit the previewed styling is replaced
 * by the values read at open.
 */
using Bll;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TQuestionDesigner.manage;

namespace TQuestionDesigner.ManageWin {
    public partial class EditTextBoxWindow : Window {
        Bll.DPageBll dPageBll = new Bll.DPageBll();

        Bll.DControlBll dControlBll = new Bll.DControlBll();

        /// <summary>
        /// Must be a TextBox whose Tag holds a DControl; both are cast without checks.
        /// </summary>
        private readonly FrameworkElement currElement;

        /// <summary>
        /// Starts as the element's Tag and becomes the saved record after submit; This_Close styles
        /// the TextBox from it.
        /// </summary>
        private DControl currDControl;

        public EditTextBoxWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement) {
            this.InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            this.loadPageData();
            base.Closed += new EventHandler(this.This_Close);
        }

        private void loadPageData() {
            this.initFontFamily();
            this.attrName.Text = this.currDControl.attrName;
            this.fontSize.Text = this.currDControl.fontSize.ToString() + "像素";
            this.fontFamily.Text = this.currDControl.fontFamily;
            // Line height carries the same 像素 suffix as font size so Submit can parse both the
            // same way.
            this.fontLineHeight.Text = this.currDControl.fontLineHeight.ToString() + "像素";
            if (string.IsNullOrWhiteSpace(this.currDControl.fontColor)) {
                this.fontColor.Tag = "000000";
                this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            } else {
                this.fontColor.Tag = this.currDControl.fontColor;
                this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + this.currDControl.fontColor));
            }
            if (this.currDControl.fontWeight == "Bold") {
                this.fontWeight.IsChecked = true;
            } else {
                this.fontWeight.IsChecked = false;
            }
            // The alignment item is selected before its handler is attached, so this selection
            // does not trigger a preview.
            this.initfontTextAlignmentCombox(this.currDControl.fontTextAlignment);
            this.fontSize.SelectionChanged += new SelectionChangedEventHandler(this.fontSize_SelectionChanged);
            this.fontFamily.SelectionChanged += new SelectionChangedEventHandler(this.fontFamily_SelectionChanged);
            this.fontLineHeight.SelectionChanged += new SelectionChangedEventHandler(this.fontLineHeight_SelectionChanged);
            this.fontWeight.Click += new RoutedEventHandler(this.fontWeight_Checked);
            this.fontTextAlignment.SelectionChanged += new SelectionChangedEventHandler(this.fontTextAlignment_SelectionChanged);
        }

        /// <summary>
        /// Previews alignment from the selected item's numeric tag; an item without a tag counts as
        /// 0.
        /// </summary>
        private void fontTextAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox combox = (ComboBox)sender;
            ComboBoxItem item = (ComboBoxItem)combox.SelectedItem;
            if (item == null) {
                return;
            }
            object tag = item.Tag;
            int tagVal = 0;
            if (tag != null) {
                tagVal = Convert.ToInt32(tag);
            }
            TextBox textBox = (TextBox)this.currElement;
            textBox.TextAlignment = Common.util.FontUtil.getFontTextAlignment(tagVal);
        }

        /// <summary>
        /// Alignment items carry integer tags, and each whose tag equals the stored value is
        /// selected. If none matches, nothing is selected and Submit stores 0.
        /// </summary>
        private void initfontTextAlignmentCombox(int currFontTextAlignment) {
            foreach (ComboBoxItem item in this.fontTextAlignment.Items) {
                int tagVal = Convert.ToInt32(item.Tag);
                if (tagVal == currFontTextAlignment) {
                    item.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Runs on every close. Each styled property is set from currDControl, so previews made
        /// without submitting do not stay on the TextBox. The fallbacks passed to FontUtil are size
        /// 24, family 宋体, colour 000000 and line height 36.
        /// </summary>
        private void This_Close(object sender, EventArgs e) {
            this.currElement.Tag = this.currDControl;
            TextBox textBox = (TextBox)this.currElement;
            textBox.FontSize = Common.util.FontUtil.getFontSize(this.currDControl.fontSize, 24);
            textBox.FontFamily = Common.util.FontUtil.getFontFamily(this.currDControl.fontFamily, "宋体");
            textBox.Foreground = Common.util.FontUtil.getFontColor(this.currDControl.fontColor, "000000");
            textBox.FontWeight = Common.util.FontUtil.getFontWeight(this.currDControl.fontWeight);
            textBox.TextAlignment = Common.util.FontUtil.getFontTextAlignment(this.currDControl.fontTextAlignment);
            // Line height is set through the TextBlock attached property on the TextBox.
            TextBlock.SetLineHeight(textBox, Common.util.FontUtil.getFontLineHeight(this.currDControl.fontLineHeight, 36));
        }

        /// <summary>
        /// The Bold or Normal strings match those stored in the record and tested in loadPageData.
        /// </summary>
        private void fontWeight_Checked(object sender, RoutedEventArgs e) {
            bool isBold = this.fontWeight.IsChecked.Value;
            TextBox textBox = (TextBox)this.currElement;
            string fontWeightVal = "Normal";
            if (isBold) {
                fontWeightVal = "Bold";
            }
            textBox.FontWeight = Common.util.FontUtil.getFontWeight(fontWeightVal);
        }

        /// <summary>
        /// Parses the item text like font size: 30像素 gives 30, while a missing suffix or
        /// non-integer keeps 24; FontUtil then receives 36 as its fallback argument.
        /// </summary>
        private void fontLineHeight_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox cbx = (ComboBox)sender;
            object selectedValue = cbx.SelectedValue;
            if (selectedValue == null) {
                return;
            }
            ComboBoxItem selectedItem = (ComboBoxItem)selectedValue;
            string lineHeightText = selectedItem.Content.ToString();
            int fontLineHeightVal = 24;
            if (lineHeightText != null && lineHeightText.EndsWith("像素")) {
                lineHeightText = lineHeightText.Replace("像素", "");
                try {
                    fontLineHeightVal = int.Parse(lineHeightText);
                } catch (Exception) {
                }
            }
            TextBox textBox = (TextBox)this.currElement;
            TextBlock.SetLineHeight(textBox, Common.util.FontUtil.getFontLineHeight(fontLineHeightVal, 36));
        }

        /// <summary>
        /// Previews the picked family by the item's text, passing 宋体 as the fallback argument.
        /// </summary>
        private void fontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox cbx = (ComboBox)sender;
            object selectedValue = cbx.SelectedValue;
            if (selectedValue == null) {
                return;
            }
            ComboBoxItem selectedItem = (ComboBoxItem)selectedValue;
            string fontFamilyName = selectedItem.Content.ToString();
            TextBox textBox = (TextBox)this.currElement;
            textBox.FontFamily = Common.util.FontUtil.getFontFamily(fontFamilyName, "宋体");
        }

        /// <summary>
        /// Declared with RoutedEventArgs but attachable as a SelectionChangedEventHandler since
        /// that argument type derives from it; parsing falls back to 24 as in the other handlers.
        /// </summary>
        private void fontSize_SelectionChanged(object sender, RoutedEventArgs e) {
            ComboBox cbx = (ComboBox)sender;
            object selectedValue = cbx.SelectedValue;
            if (selectedValue == null) {
                return;
            }
            ComboBoxItem selectedItem = (ComboBoxItem)selectedValue;
            string fontSizeText = selectedItem.Content.ToString();
            int fontSizeVal = 24;
            if (fontSizeText != null && fontSizeText.EndsWith("像素")) {
                fontSizeText = fontSizeText.Replace("像素", "");
                try {
                    fontSizeVal = int.Parse(fontSizeText);
                } catch (Exception) {
                }
            }
            TextBox textBox = (TextBox)this.currElement;
            textBox.FontSize = Common.util.FontUtil.getFontSize(fontSizeVal, 24);
        }

        /// <summary>
        /// Called from fontColor_Click with an RRGGBB string; 000000 is passed as the fallback.
        /// </summary>
        private void fontColor_TextChanged(string fontColorVal) {
            TextBox textBox = (TextBox)this.currElement;
            textBox.Foreground = Common.util.FontUtil.getFontColor(fontColorVal, "000000");
        }

        /// <summary>
        /// Reads every value from the controls, not from the TextBox preview, so the saved record
        /// matches what the window shows.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e) {
            string fontSizeText = this.fontSize.Text;
            int fontSizeVal = 24;
            if (fontSizeText != null && fontSizeText.EndsWith("像素")) {
                fontSizeText = fontSizeText.Replace("像素", "");
                try {
                    fontSizeVal = int.Parse(fontSizeText);
                } catch (Exception) {
                }
            }
            // Line height is read from the ComboBox text: 36像素 stores 36, while empty text, a
            // missing suffix or a non-integer stores 24.
            string lineHeightText = this.fontLineHeight.Text;
            int fontLineHeightVal = 24;
            if (lineHeightText != null && lineHeightText.EndsWith("像素")) {
                lineHeightText = lineHeightText.Replace("像素", "");
                try {
                    fontLineHeightVal = int.Parse(lineHeightText);
                } catch (Exception) {
                }
            }
            string fontFamilyVal = this.fontFamily.Text;
            string fontWeightVal = "Normal";
            if (this.fontWeight.IsChecked.Value) {
                fontWeightVal = "Bold";
            }
            // The Tag holds RRGGBB from loadPageData or the colour dialog; ff000000 is stored only
            // when it is null or blank.
            object fontColorTag = this.fontColor.Tag;
            string fontColorVal = "ff000000";
            if (fontColorTag != null) {
                string fontColorTagStr = fontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(fontColorTagStr)) {
                    fontColorVal = fontColorTagStr;
                }
            }
            // Alignment defaults to 0 when nothing is selected or the item has no tag.
            int fontTextAlignmentVal = 0;
            ComboBoxItem item = (ComboBoxItem)this.fontTextAlignment.SelectedItem;
            if (item != null) {
                object tag = item.Tag;
                if (tag != null) {
                    fontTextAlignmentVal = Convert.ToInt32(tag);
                }
            }
            // Reloads by id so unedited fields are saved as stored, then keeps the saved object in
            // currDControl for This_Close to apply.
            DControl dControl = this.dControlBll.get(this.currDControl.id);
            dControl.attrName = this.attrName.Text;
            dControl.fontFamily = fontFamilyVal;
            dControl.fontSize = fontSizeVal;
            dControl.fontLineHeight = fontLineHeightVal;
            dControl.fontColor = fontColorVal;
            dControl.fontWeight = fontWeightVal;
            dControl.fontTextAlignment = fontTextAlignmentVal;
            this.dControlBll.update(dControl);
            this.currDControl = dControl;
            base.Close();
        }

        /// <summary>
        /// Uses the shared App.colorDialog, preset to pink on each open; Cancel changes nothing.
        /// The chosen colour becomes RRGGBB without alpha, e.g. R 0, G 128, B 255 gives 0080FF, and
        /// is set on the swatch, the Tag and the TextBox preview.
        /// </summary>
        private void fontColor_Click(object sender, RoutedEventArgs e) {
            System.Windows.Forms.ColorDialog colorDialog = App.colorDialog;
            colorDialog.AllowFullOpen = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;
            colorDialog.Color = System.Drawing.Color.Pink;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
                return;
            }
            System.Drawing.Color color = colorDialog.Color;
            string hex = this.toHex(color.R) + this.toHex(color.G) + this.toHex(color.B);
            this.fontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + hex));
            this.fontColor.Tag = hex;
            this.fontColor_TextChanged(hex);
        }

        /// <summary>
        /// Pads single hex digits so each channel takes two characters: 5 gives 05, 171 gives AB.
        /// </summary>
        public string toHex(int digit) {
            string hex = digit.ToString("X");
            if (hex.Length == 1) {
                hex = "0" + hex;
            }
            return hex;
        }

        /// <summary>
        /// Families with a zh-cn name are listed first under that name, the others follow under
        /// their en-us name, and a family with neither name is left out.
        /// </summary>
        private void initFontFamily() {
            List<string> zhFonts = new List<string>();
            List<string> enFonts = new List<string>();
            foreach (System.Windows.Media.FontFamily family in Fonts.SystemFontFamilies) {
                LanguageSpecificStringDictionary familyNames = family.FamilyNames;
                if (familyNames.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"))) {
                    string zhVal;
                    if (familyNames.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"), out zhVal)) {
                        zhFonts.Add(zhVal);
                    }
                } else {
                    string enVal;
                    if (familyNames.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("en-us"), out enVal)) {
                        enFonts.Add(enVal);
                    }
                }
            }
            foreach (string fontName in zhFonts) {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = fontName;
                item.Tag = fontName;
                this.fontFamily.Items.Add(item);
            }
            foreach (string fontName in enFonts) {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = fontName;
                item.Tag = fontName;
                this.fontFamily.Items.Add(item);
            }
        }
    }
}
