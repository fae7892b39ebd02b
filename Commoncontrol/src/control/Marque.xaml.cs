using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common.util;
using Model;
using Model.dto;

namespace Common.control
{
    /// <summary>
    /// A carousel of the element's images: rowNum of them in view, spacing apart, moving sideways
    /// by one image every turnPictureSpeed seconds when autoplay, with a dot per image unless
    /// isNotShowImagesPoint and the image titles when isShowImagesTitle.
    /// </summary>
    public partial class Marque : UserControl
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
        /// The images in order, their url a full path.
        /// </summary>
        List<TurnPictureImagesDto> images = null;

        Cfg pageCfg = null;

        readonly MarqueMotion motion;

        public Marque(DControl ctl, List<TurnPictureImagesDto> images, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.images = images;
            this.isDesign = isDesign;
            this.pageCfg = pageCfg;
            InitializeComponent();
            motion = new MarqueMotion(this, strip, points, false);
            loadImages();
        }

        /// <summary>
        /// Builds the carousel anew: a cell per image, with its title when isShowImagesTitle.
        /// </summary>
        private void loadImages()
        {
            motion.load(images, currDControl, isDesign, createCell);
        }

        private Grid createCell(TurnPictureImagesDto dto, double cellWidth)
        {
            Grid cell = new Grid { Width = cellWidth, Height = currDControl.height, Margin = new Thickness(0, 0, currDControl.spacing, 0) };
            cell.Children.Add(new Border
            {
                CornerRadius = new CornerRadius(currDControl.radius),
                Background = ElementUtil.imageBrush(dto.url, (int)cellWidth)
            });
            if (currDControl.isShowImagesTitle)
            {
                TextBlock title = new TextBlock
                {
                    Text = dto.storageImageTitle,
                    VerticalAlignment = VerticalAlignment.Bottom,
                    // Clear of the dots.
                    Margin = new Thickness(0, 0, 0, currDControl.isNotShowImagesPoint ? 0 : 30),
                    TextWrapping = TextWrapping.Wrap,
                    TextAlignment = FontUtil.getFontTextAlignment(currDControl.fontTextAlignment)
                };
                ElementUtil.setFont(currDControl, title.SetValue);
                TextBlock.SetLineHeight(title, FontUtil.getFontLineHeight(currDControl.fontLineHeight, 36));
                cell.Children.Add(title);
            }
            return cell;
        }

        /// <summary>
        /// Shows another list of images (urls full paths).
        /// </summary>
        public void updateElement(DControl dControl, bool isDesign, List<TurnPictureImagesDto> images)
        {
            this.images = images;
            updateElementAttr(dControl, isDesign);
        }

        /// <summary>
        /// Applies size, place, opacity and rotation and builds the carousel anew from the DControl.
        /// </summary>
        public void updateElementAttr(DControl dControl, bool isDesign)
        {
            currDControl = dControl;
            this.isDesign = isDesign;
            ElementUtil.place(this, currDControl, pageCfg);
            ElementUtil.rotate(this, currDControl.rotateAngle);
            loadImages();
        }
    }
}
