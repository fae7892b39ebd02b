using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Common.util
{
    /// <summary>
    /// Font and look attributes of an element: read from the attribute windows' fields and turned
    /// into WPF values. Colours are hex without '#' (RRGGBB or AARRGGBB); sizes are whole pixels;
    /// alignment is 0 left, 1 centre, 2 right; weight is "Bold" or "Normal".
    /// </summary>
    public class FontUtil
    {
        /// <summary>
        /// One colour channel as two hex digits, e.g. 255 gives "FF".
        /// </summary>
        public static string colorToHex(byte channel)
        {
            return channel.ToString("X2");
        }

        public static SolidColorBrush getFontColor(string color, string defaultColor = "000000")
        {
            if (string.IsNullOrWhiteSpace(color))
            {
                color = defaultColor;
            }
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + color));
        }

        /// <summary>
        /// The colour a colour button keeps in its Tag, or the default when it holds none.
        /// </summary>
        public static string getFontColorOfButton(Button button, string defaultColor)
        {
            string color = button.Tag?.ToString();
            return string.IsNullOrWhiteSpace(color) ? defaultColor : color;
        }

        public static int getFontSize(int fontSize, int defaultSize)
        {
            return fontSize > 0 ? fontSize : defaultSize;
        }

        /// <summary>
        /// The number of a size field such as "24像素", or the default when it holds none.
        /// </summary>
        public static int getFontSizeOfComboBox(ComboBox comboBox, int defaultSize)
        {
            int size;
            return int.TryParse(comboBox.Text.Replace("像素", "").Trim(), out size) && size > 0 ? size : defaultSize;
        }

        public static int getFontLineHeight(int lineHeight, int defaultLineHeight)
        {
            return lineHeight > 0 ? lineHeight : defaultLineHeight;
        }

        public static int getFontLineHeightOfComboBox(ComboBox comboBox, int defaultLineHeight)
        {
            return getFontSizeOfComboBox(comboBox, defaultLineHeight);
        }

        public static TextAlignment getFontTextAlignment(int fontTextAlignment)
        {
            switch (fontTextAlignment)
            {
                case 1:
                    return TextAlignment.Center;
                case 2:
                    return TextAlignment.Right;
                default:
                    return TextAlignment.Left;
            }
        }

        /// <summary>
        /// The number (Tag) of the chosen item of a list filled by loadComboBox; 0 when none is chosen.
        /// </summary>
        public static int getFontTextAlignmentOfComboBox(ComboBox comboBox)
        {
            ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
            return item == null ? 0 : System.Convert.ToInt32(item.Tag);
        }

        public static FontFamily getFontFamily(string fontFamily, string defaultFontFamily)
        {
            return new FontFamily(string.IsNullOrWhiteSpace(fontFamily) ? defaultFontFamily : fontFamily);
        }

        public static FontWeight getFontWeight(string fontWeight)
        {
            return fontWeight == "Bold" ? FontWeights.Bold : FontWeights.Normal;
        }

        public static string getFontWeightOfCheckBox(CheckBox checkBox)
        {
            return checkBox.IsChecked == true ? "Bold" : "Normal";
        }

        /// <summary>
        /// Opacity 0..100 from its field; 100 (opaque) while the field holds no whole number.
        /// </summary>
        public static int getOpacityOfTextBox(TextBox textBox)
        {
            return DataUtil.isInt(textBox.Text) ? DataUtil.ToInt(textBox.Text) : 100;
        }

        /// <summary>
        /// Rotation in degrees from its field; 0 while the field holds no number.
        /// </summary>
        public static int getRotateAngleOfTextBox(TextBox textBox)
        {
            return DataUtil.ToInt(textBox.Text);
        }

        /// <summary>
        /// Fills one of the numbered lists, chosen by the list's name, and selects the item numbered
        /// val: parity (System.IO.Ports.Parity), dataBit, stopBits (System.IO.Ports.StopBits), or
        /// else text alignment.
        /// </summary>
        public static void loadComboBox(ComboBox comboBox, int val)
        {
            string[] texts;
            int first = 1;
            switch (comboBox.Name)
            {
                case "parity":
                    texts = new string[] { "无", "奇校验", "偶校验", "标记", "空格" };
                    first = 0;
                    break;
                case "dataBit":
                    texts = new string[] { "5", "6", "7", "8" };
                    first = 5;
                    break;
                case "stopBits":
                    texts = new string[] { "1", "2", "1.5" };
                    break;
                default:
                    texts = new string[] { "左对齐", "居中对齐", "右对齐" };
                    first = 0;
                    break;
            }
            comboBox.Items.Clear();
            for (int i = 0; i < texts.Length; i++)
            {
                comboBox.Items.Add(new ComboBoxItem { Content = texts[i], Tag = first + i, IsSelected = first + i == val });
            }
        }

        /// <summary>
        /// Fills a list with the serial ports of this computer and selects the one named val.
        /// </summary>
        public static void loadComboBox2(ComboBox comboBox, string val)
        {
            comboBox.Items.Clear();
            foreach (string port in SerialPort.GetPortNames())
            {
                comboBox.Items.Add(new ComboBoxItem { Content = port, IsSelected = port == val });
            }
        }

        /// <summary>
        /// Fills a list with the fonts installed on this computer.
        /// </summary>
        public static void loadFontFamily(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies)
            {
                comboBox.Items.Add(new ComboBoxItem { Content = fontFamily.Source });
            }
        }
    }
}
