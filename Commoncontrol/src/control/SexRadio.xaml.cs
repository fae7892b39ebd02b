using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Model;

namespace Common.control
{
    /// <summary>
    /// The pair of choices a user picks their sex with, after the DControl's content, in its font.
    /// </summary>
    public partial class SexRadio : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;

        public SexRadio(DControl ctl, bool isDesign)
        {
            this.isDesign = isDesign;
            InitializeComponent();
            // In the designer a click selects the element rather than a choice.
            choices.IsHitTestVisible = !isDesign;
            updateElemnet(ctl);
        }

        /// <summary>
        /// Shows the DControl's content and font.
        /// </summary>
        public void updateElemnet(DControl dControl)
        {
            currDControl = dControl;
            content.Text = currDControl.content;
            ElementUtil.setFont(currDControl, setFont);
        }

        /// <summary>
        /// Sets a font property on the content and on both choices; the choices' own style would
        /// hide a value set on the element.
        /// </summary>
        private void setFont(DependencyProperty property, object value)
        {
            foreach (UIElement child in choices.Children)
            {
                child.SetValue(property, value);
            }
        }

        public void updateElementFontColor(Brush fontColor)
        {
            setFont(TextElement.ForegroundProperty, fontColor);
        }

        public void updateElementFontSize(double fontSize)
        {
            setFont(TextElement.FontSizeProperty, fontSize);
        }

        public void updateElementFontFamily(FontFamily fontFamily)
        {
            setFont(TextElement.FontFamilyProperty, fontFamily);
        }

        public void updateElementFontWeight(FontWeight fontWeight)
        {
            setFont(TextElement.FontWeightProperty, fontWeight);
        }
    }
}
