using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Model;
using Model.dto;

namespace Common.control
{
    /// <summary>
    /// The element's images in a column: rowNum of them in view, spacing apart, moving up (down
    /// when isScrollDown) by one image every turnPictureSpeed seconds when autoplay, with a dot per
    /// image unless isNotShowImagesPoint.
    /// </summary>
    public partial class MarqueVertical : UserControl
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

        public MarqueVertical(DControl ctl, List<TurnPictureImagesDto> images, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.images = images;
            this.isDesign = isDesign;
            this.pageCfg = pageCfg;
            InitializeComponent();
            motion = new MarqueMotion(this, strip, points, true);
            loadImages();
        }

        /// <summary>
        /// Builds the column anew: a rounded image per image, spacing apart.
        /// </summary>
        private void loadImages()
        {
            motion.load(images, currDControl, isDesign, (dto, cellHeight) => new Border
            {
                Width = currDControl.width,
                Height = cellHeight,
                Margin = new Thickness(0, 0, 0, currDControl.spacing),
                CornerRadius = new CornerRadius(currDControl.radius),
                Background = ElementUtil.imageBrush(dto.url, currDControl.width)
            });
        }

        /// <summary>
        /// Applies size, place, opacity and rotation and builds the column anew from the DControl.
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
