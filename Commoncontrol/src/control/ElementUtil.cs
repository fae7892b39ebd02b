using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Common.util;
using Model;

namespace Common.control
{
    /// <summary>
    /// What the page elements apply from their DControl in the same way.
    /// </summary>
    internal static class ElementUtil
    {
        /// <summary>
        /// Applies size, place and opacity; the right and bottom margins keep the element where it
        /// is on the page's screen.
        /// </summary>
        public static void place(FrameworkElement element, DControl dc, Cfg pageCfg)
        {
            int right = pageCfg.screenWidth - dc.left - dc.width;
            int bottom = pageCfg.screenHeight - dc.top - dc.height;
            place(element, dc, right, bottom);
        }

        public static void place(FrameworkElement element, DControl dc, double right, double bottom)
        {
            element.Width = dc.width;
            element.Height = dc.height;
            element.Margin = new Thickness(dc.left, dc.top, right, bottom);
            // Stored opacity runs from 0 to 100.
            element.Opacity = dc.opacity / 100d;
        }

        /// <summary>
        /// Turns the element about its centre; the rotation goes into the element's TransformGroup
        /// (its attribute windows read it back from there), or a new one.
        /// </summary>
        public static void rotate(FrameworkElement element, double angle)
        {
            TransformGroup transformGroup = element.RenderTransform as TransformGroup ?? new TransformGroup();
            TransformGroupUtil.GetRotateTransform(transformGroup).Angle = angle;
            element.RenderTransform = transformGroup;
            element.RenderTransformOrigin = new Point(0.5, 0.5);
        }

        /// <summary>
        /// The DControl's font colour, size, family and weight, handed to set as text properties.
        /// </summary>
        public static void setFont(DControl dc, Action<DependencyProperty, object> set)
        {
            set(TextElement.ForegroundProperty, FontUtil.getFontColor(dc.fontColor, "000000"));
            set(TextElement.FontSizeProperty, (double)FontUtil.getFontSize(dc.fontSize, 24));
            set(TextElement.FontFamilyProperty, FontUtil.getFontFamily(dc.fontFamily, "宋体"));
            set(TextElement.FontWeightProperty, FontUtil.getFontWeight(dc.fontWeight));
        }

        /// <summary>
        /// An image filling its area, decoded width pixels wide; a missing file shows the default image.
        /// </summary>
        public static ImageBrush imageBrush(string url, int width)
        {
            url = FileUtil.notExistsShowDefault(url, AppDomain.CurrentDomain.BaseDirectory + Data.Params.ImageNotExists);
            return new ImageBrush { ImageSource = FileUtil.readImage2(url, width), Stretch = Stretch.UniformToFill };
        }
    }
}
