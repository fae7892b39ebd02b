/*
 * Edits the text, font and colour of a SexRadio element and previews each font change on the
 * element as it is picked. Values are saved only when the user submits. The constructor reads the
 * DControl from the element's Tag, fills the controls and then attaches the preview handlers. The
 * Closed handler always hands currDControl back to the element, which is the saved record after a
 * submit and the record read at open otherwise.
 */
using Bll;
using Common.control;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin {
    public partial class EditSexRadioWindow : Window {
        Bll.DPageBll dPageBll = new Bll.DPageBll();

        Bll.DControlBll dControlBll = new Bll.DControlBll();

        /// <summary>
        /// Must be a SexRadio whose Tag holds a DControl; both are cast without checks.
        /// </summary>
        private readonly FrameworkElement currElement;

        /// <summary>
        /// Starts as the element's Tag and is replaced by the saved record on submit; This_Close
        /// applies whichever is current.
        /// </summary>
        private DControl currDControl;

        public EditSexRadioWindow(Common.Transitions.TransitionPresenter mainFrame, FrameworkElement currElement) {
            this.InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            this.currDControl = (DControl)currElement.Tag;
            this.loadPageData();
            base.Closed += new EventHandler(this.This_Close);
        }

        private void loadPageData() {
            this.initFontFamily();
            this.content.Text = this.currDControl.content;
            this.fontSize.Text = this.currDControl.fontSize.ToString() + "像素";
            this.fontFamily.Text = this.currDControl.fontFamily;
            // A blank stored colour is shown as black, and the Tag keeps the six-digit hex string
            // that Submit later stores.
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
            // Preview handlers are attached only after the initial values are set, so filling the
            // controls does not fire them.
            this.fontSize.SelectionChanged += new SelectionChangedEventHandler(this.fontSize_SelectionChanged);
            this.fontFamily.SelectionChanged += new SelectionChangedEventHandler(this.fontFamily_SelectionChanged);
            this.fontWeight.Click += new RoutedEventHandler(this.fontWeight_Checked);
        }

        /// <summary>
        /// Runs on every close, submitted or not, putting currDControl back in the Tag before
        /// passing it to the element's updateElemnet.
        /// </summary>
        private void This_Close(object sender, EventArgs e) {
            this.currElement.Tag = this.currDControl;
            ((SexRadio)this.currElement).updateElemnet(this.currDControl);
        }

        /// <summary>
        /// Maps the check state to the strings Bold or Normal, the same strings stored in the
        /// record and tested in loadPageData.
        /// </summary>
        private void fontWeight_Checked(object sender, RoutedEventArgs e) {
            bool isBold = this.fontWeight.IsChecked.Value;
            string fontWeightVal = "Normal";
            if (isBold) {
                fontWeightVal = "Bold";
            }
            ((SexRadio)this.currElement).updateElementFontWeight(Common.util.FontUtil.getFontWeight(fontWeightVal));
        }

        /// <summary>
        /// Previews the chosen family by its item text, passing 宋体 as the fallback argument.
        /// </summary>
        private void fontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox cbx = (ComboBox)sender;
            object selectedValue = cbx.SelectedValue;
            if (selectedValue == null) {
                return;
            }
            ComboBoxItem selectedItem = (ComboBoxItem)selectedValue;
            string fontFamilyName = selectedItem.Content.ToString();
            ((SexRadio)this.currElement).updateElementFontFamily(Common.util.FontUtil.getFontFamily(fontFamilyName, "宋体"));
        }

        /// <summary>
        /// Declared with RoutedEventArgs but usable as a SelectionChangedEventHandler because that
        /// argument type derives from it. Item texts carry the 像素 suffix: 18像素 previews 18, while
        /// text without the suffix or with a non-integer such as 18.5像素 keeps 24.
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
            ((SexRadio)this.currElement).updateElementFontSize(Common.util.FontUtil.getFontSize(fontSizeVal, 24));
        }

        private void fontColor_TextChanged(string fontColorVal) {
            ((SexRadio)this.currElement).updateElementFontColor(Common.util.FontUtil.getFontColor(fontColorVal, "000000"));
        }

        /// <summary>
        /// Rebuilds every value from the controls rather than from the preview. Font size is parsed
        /// as in the handlers and falls back to 24 when the text lacks the 像素 suffix or is not an
        /// integer.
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
            string fontFamilyVal = this.fontFamily.Text;
            string fontWeightVal = "Normal";
            if (this.fontWeight.IsChecked.Value) {
                fontWeightVal = "Bold";
            }
            // The colour comes from the button's Tag, which loadPageData and fontColor_Click keep
            // as a hex string; ff000000 is used only if the Tag is null or blank.
            object fontColorTag = this.fontColor.Tag;
            string fontColorVal = "ff000000";
            if (fontColorTag != null) {
                string fontColorTagStr = fontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(fontColorTagStr)) {
                    fontColorVal = fontColorTagStr;
                }
            }
            string contentVal = this.content.Text;
            // Reloads the record by id so fields this window does not edit are saved as stored,
            // then keeps the saved object so This_Close applies it.
            DControl dControl = this.dControlBll.get(this.currDControl.id);
            dControl.content = contentVal;
            dControl.fontFamily = fontFamilyVal;
            dControl.fontSize = fontSizeVal;
            dControl.fontColor = fontColorVal;
            dControl.fontWeight = fontWeightVal;
            this.dControlBll.update(dControl);
            this.currDControl = dControl;
            base.Close();
        }

        /// <summary>
        /// Uses the shared App.colorDialog, preset to pink on each open; Cancel leaves the colour
        /// untouched. The result is built as RRGGBB without alpha and set on the swatch, the Tag
        /// and the preview. For example, R 255, G 8, B 0 gives FF0800.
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
        /// Formats a 0 to 255 channel as two uppercase hex digits, padding one-digit results: 10
        /// gives 0A, 200 gives C8.
        /// </summary>
        public string toHex(int digit) {
            string hex = digit.ToString("X");
            if (hex.Length == 1) {
                hex = "0" + hex;
            }
            return hex;
        }

        /// <summary>
        /// Families with a zh-cn name are listed first under that name, the rest follow under their
        /// en-us name, and a family with neither is left out.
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
