using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Model;

namespace Common.control
{
    /// <summary>
    /// An answer item A…H (element names ItemAToggleButton…ItemHToggleButton) that is picked by
    /// toggling it on; it shows the DControl's content in its font.
    /// </summary>
    public partial class ItemToggleButton : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;

        public ItemToggleButton(DControl ctl, bool isDesign)
        {
            this.isDesign = isDesign;
            InitializeComponent();
            // In the designer a click selects the element rather than toggling it.
            toggleButton.IsHitTestVisible = !isDesign;
            updateElemnet(ctl);
        }

        /// <summary>
        /// Shows the DControl's content and font.
        /// </summary>
        public void updateElemnet(DControl dControl)
        {
            currDControl = dControl;
            content.Text = currDControl.content;
            ElementUtil.setFont(currDControl, toggleButton.SetValue);
        }

        public void updateElementFontColor(Brush fontColor)
        {
            toggleButton.Foreground = fontColor;
        }

        public void updateElementFontSize(double fontSize)
        {
            toggleButton.FontSize = fontSize;
        }

        public void updateElementFontFamily(FontFamily fontFamily)
        {
            toggleButton.FontFamily = fontFamily;
        }

        public void updateElementFontWeight(FontWeight fontWeight)
        {
            toggleButton.FontWeight = fontWeight;
        }
    }
}
