using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Model;

namespace Common.control
{
    /// <summary>
    /// An animated GIF tip that shows another GIF while it is pressed. The GIF plays in a
    /// MediaElement and starts again each time it ends.
    /// </summary>
    public partial class TipGif : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;
        /// <summary>
        /// Full paths of the picture and of the picture while pressed; empty shows nothing.
        /// </summary>
        string url = "";
        string mouseDownUrl = "";

        public TipGif(string url, string mouseDownUrl, bool isDesign)
        {
            this.url = url;
            this.mouseDownUrl = mouseDownUrl;
            this.isDesign = isDesign;
            InitializeComponent();
            gif.MediaEnded += gif_MediaEnded;
            PreviewMouseLeftButtonDown += TipGif_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += TipGif_Released;
            MouseLeave += TipGif_Released;
            show(url);
        }

        private void show(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                gif.Stop();
                gif.Source = null;
                return;
            }
            gif.Source = new Uri(fullPath, UriKind.Absolute);
            gif.Play();
        }

        private void gif_MediaEnded(object sender, RoutedEventArgs e)
        {
            gif.Position = TimeSpan.FromMilliseconds(1);
            gif.Play();
        }

        /// <summary>
        /// In the designer a press selects the element, so the pressed picture shows only outside
        /// it.
        /// </summary>
        private void TipGif_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign && !string.IsNullOrWhiteSpace(mouseDownUrl))
            {
                show(mouseDownUrl);
            }
        }

        private void TipGif_Released(object sender, MouseEventArgs e)
        {
            if (!isDesign && !string.IsNullOrWhiteSpace(mouseDownUrl))
            {
                show(url);
            }
        }

        /// <summary>
        /// Shows another picture.
        /// </summary>
        public void updateElement(string url, bool isDesign)
        {
            this.url = url;
            this.isDesign = isDesign;
            show(url);
        }

        /// <summary>
        /// Applies size, place, opacity and rotation from the DControl.
        /// </summary>
        public void updateElementAttr(DControl dControl, bool isDesign)
        {
            currDControl = dControl;
            this.isDesign = isDesign;
            ElementUtil.place(this, currDControl, 0, 0);
            ElementUtil.rotate(this, currDControl.rotateAngle);
        }

        /// <summary>
        /// Removes the picture.
        /// </summary>
        public void clean()
        {
            url = "";
            show(url);
        }
    }
}
