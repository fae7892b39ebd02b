using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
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
            motion = new MarqueMotion(strip, Canvas.LeftProperty, points);
            PreviewMouseLeftButtonDown += Marque_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += Marque_PreviewMouseLeftButtonUp;
            Unloaded += (sender, e) => motion.pause();
            Loaded += (sender, e) => motion.resume();
            loadImages();
        }

        /// <summary>
        /// Outside the designer the carousel stands still while it is pressed; in the designer a
        /// press selects the element.
        /// </summary>
        private void Marque_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign) motion.pause();
        }

        private void Marque_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign) motion.resume();
        }

        /// <summary>
        /// Builds the strip and the dots from the images and the DControl, and starts it moving.
        /// </summary>
        private void loadImages()
        {
            strip.Children.Clear();
            points.Children.Clear();
            int rowNum = Math.Max(1, currDControl.rowNum);
            double cellWidth = Math.Max(1, (currDControl.width - currDControl.spacing * (rowNum - 1)) / (double)rowNum);
            List<TurnPictureImagesDto> cells = new List<TurnPictureImagesDto>(images);
            // With loop, copies of the first images follow the last, so the strip can start over
            // where it began.
            if (currDControl.loop && images.Count > rowNum)
            {
                cells.AddRange(images.GetRange(0, rowNum));
            }
            foreach (TurnPictureImagesDto dto in cells)
            {
                strip.Children.Add(createCell(dto, cellWidth));
            }
            if (!currDControl.isNotShowImagesPoint)
            {
                foreach (TurnPictureImagesDto dto in images)
                {
                    points.Children.Add(new Ellipse { Width = 10, Height = 10, Margin = new Thickness(4), Fill = Brushes.White });
                }
            }
            motion.start(images.Count, rowNum, cellWidth + currDControl.spacing, currDControl, false);
        }

        private Grid createCell(TurnPictureImagesDto dto, double cellWidth)
        {
            Grid cell = new Grid { Width = cellWidth, Height = currDControl.height, Margin = new Thickness(0, 0, currDControl.spacing, 0) };
            string url = FileUtil.notExistsShowDefault(dto.url, AppDomain.CurrentDomain.BaseDirectory + Data.Params.ImageNotExists);
            cell.Children.Add(new Border
            {
                CornerRadius = new CornerRadius(currDControl.radius),
                Background = new ImageBrush { ImageSource = FileUtil.readImage2(url, (int)cellWidth), Stretch = Stretch.UniformToFill }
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
                    Foreground = FontUtil.getFontColor(currDControl.fontColor, "000000"),
                    FontSize = FontUtil.getFontSize(currDControl.fontSize, 24),
                    FontFamily = FontUtil.getFontFamily(currDControl.fontFamily, "宋体"),
                    FontWeight = FontUtil.getFontWeight(currDControl.fontWeight),
                    TextAlignment = FontUtil.getFontTextAlignment(currDControl.fontTextAlignment)
                };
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
            Width = currDControl.width;
            Height = currDControl.height;
            int right = pageCfg.screenWidth - currDControl.left - currDControl.width;
            int bottom = pageCfg.screenHeight - currDControl.top - currDControl.height;
            Margin = new Thickness(currDControl.left, currDControl.top, right, bottom);
            // Stored opacity runs from 0 to 100.
            Opacity = currDControl.opacity / 100d;
            // The rotation goes into the element's TransformGroup, or a new one.
            TransformGroup transformGroup = RenderTransform as TransformGroup ?? new TransformGroup();
            TransformGroupUtil.GetRotateTransform(transformGroup).Angle = currDControl.rotateAngle;
            RenderTransform = transformGroup;
            RenderTransformOrigin = new Point(0.5, 0.5);
            loadImages();
        }
    }
}
