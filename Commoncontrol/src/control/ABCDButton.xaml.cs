using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Model;

namespace Common.control
{
    /// <summary>
    /// An answer-option button A…H (element names AButton…HButton): its image, and its pressed
    /// image while it is pressed. Its windows set its size, margin and opacity.
    /// </summary>
    public partial class ABCDButton : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;

        ImageSource image = null;
        ImageSource mouseDownImage = null;

        /// <summary>
        /// A missing image is the default button image; a missing pressed image leaves the image
        /// as it is while pressed.
        /// </summary>
        public ABCDButton(DControl ctl, string imgFullPath, string mouseDownImgFullPath, bool isDesign)
        {
            currDControl = ctl;
            this.isDesign = isDesign;
            InitializeComponent();
            image = FileUtil.readImage(FileUtil.notExistsShowDefault(imgFullPath, AppDomain.CurrentDomain.BaseDirectory + Data.Params.AButtonNotExists));
            mouseDownImage = FileUtil.imageIsExists(mouseDownImgFullPath) ? FileUtil.readImage(mouseDownImgFullPath) : image;
            img.Source = image;
            PreviewMouseLeftButtonDown += ABCDButton_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += ABCDButton_Released;
            MouseLeave += ABCDButton_Released;
        }

        /// <summary>
        /// In the designer a press selects the element, so the pressed image shows only outside it.
        /// </summary>
        private void ABCDButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign) img.Source = mouseDownImage;
        }

        private void ABCDButton_Released(object sender, MouseEventArgs e)
        {
            img.Source = image;
        }
    }
}
