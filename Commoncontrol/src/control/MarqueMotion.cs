using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using Model;
using Model.dto;

namespace Common.control
{
    /// <summary>
    /// Fills the image strip of Marque and MarqueVertical and moves it by one image every
    /// turnPictureSpeed seconds, lighting the dot of the first image in view. With loop the strip
    /// ends with copies of its first images, so the last step shows the same as the first and the
    /// strip starts over.
    /// </summary>
    internal class MarqueMotion
    {
        readonly Panel strip;
        /// <summary>
        /// Canvas.LeftProperty for a strip moving sideways, Canvas.TopProperty for one moving up or down.
        /// </summary>
        readonly DependencyProperty offsetProperty;
        readonly Panel points;
        /// <summary>
        /// MarqueVertical's strip: its cells share the element's height, and it moves down when
        /// isScrollDown.
        /// </summary>
        readonly bool vertical;
        readonly DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;
        int count;
        int visible;
        double step;
        bool loop;
        bool autoplay;
        bool reverse;
        /// <summary>
        /// Index of the first image in view; with loop, count shows the copies of the first images.
        /// </summary>
        int position;

        public MarqueMotion(FrameworkElement host, Panel strip, Panel points, bool vertical)
        {
            this.strip = strip;
            this.offsetProperty = vertical ? Canvas.TopProperty : Canvas.LeftProperty;
            this.points = points;
            this.vertical = vertical;
            timer.Tick += (sender, e) => next();
            // Outside the designer the strip stands still while it is pressed; in the designer a
            // press selects the element.
            host.PreviewMouseLeftButtonDown += (sender, e) => { if (!isDesign) pause(); };
            host.PreviewMouseLeftButtonUp += (sender, e) => { if (!isDesign) resume(); };
            host.Unloaded += (sender, e) => pause();
            host.Loaded += (sender, e) => resume();
        }

        /// <summary>
        /// Builds the strip and the dots from the images and the DControl, and starts it moving:
        /// rowNum cells in view, spacing apart, share the element's width (height when vertical);
        /// createCell makes the cell of an image at that size.
        /// </summary>
        public void load(List<TurnPictureImagesDto> images, DControl dc, bool isDesign, Func<TurnPictureImagesDto, double, UIElement> createCell)
        {
            this.isDesign = isDesign;
            strip.Children.Clear();
            points.Children.Clear();
            int rowNum = Math.Max(1, dc.rowNum);
            double cellSize = Math.Max(1, ((vertical ? dc.height : dc.width) - dc.spacing * (rowNum - 1)) / (double)rowNum);
            List<TurnPictureImagesDto> cells = new List<TurnPictureImagesDto>(images);
            // With loop, copies of the first images follow the last, so the strip can start over
            // where it began.
            if (dc.loop && images.Count > rowNum)
            {
                cells.AddRange(images.GetRange(0, rowNum));
            }
            foreach (TurnPictureImagesDto dto in cells)
            {
                strip.Children.Add(createCell(dto, cellSize));
            }
            if (!dc.isNotShowImagesPoint)
            {
                foreach (TurnPictureImagesDto dto in images)
                {
                    points.Children.Add(new Ellipse { Width = 10, Height = 10, Margin = new Thickness(4), Fill = Brushes.White });
                }
            }
            start(images.Count, rowNum, cellSize + dc.spacing, dc, vertical && dc.isScrollDown);
        }

        /// <summary>
        /// Starts from the first image: count images, visible of them in view, step pixels apart.
        /// reverse moves the other way (right or down); without loop it starts from the last ones.
        /// </summary>
        private void start(int count, int visible, double step, DControl dc, bool reverse)
        {
            timer.Stop();
            this.count = count;
            this.visible = visible;
            this.step = step;
            this.loop = dc.loop;
            this.autoplay = dc.autoplay;
            this.reverse = reverse;
            moveTo(reverse && !loop ? Math.Max(0, count - visible) : 0, false);
            // The attribute windows turn a speed of 0 or less into 8 seconds.
            timer.Interval = TimeSpan.FromSeconds(dc.turnPictureSpeed > 0 ? dc.turnPictureSpeed : 8);
            resume();
        }

        public void pause()
        {
            timer.Stop();
        }

        /// <summary>
        /// Moves on only when autoplay and not every image is in view.
        /// </summary>
        public void resume()
        {
            if (autoplay && count > visible)
            {
                timer.Start();
            }
        }

        private void next()
        {
            if (reverse)
            {
                if (position == 0)
                {
                    if (!loop)
                    {
                        timer.Stop();
                        return;
                    }
                    moveTo(count, false);
                }
                moveTo(position - 1, true);
            }
            else
            {
                if (loop && position == count)
                {
                    moveTo(0, false);
                }
                else if (!loop && position >= count - visible)
                {
                    timer.Stop();
                    return;
                }
                moveTo(position + 1, true);
            }
        }

        private void moveTo(int index, bool animate)
        {
            position = index;
            double to = -index * step;
            if (animate)
            {
                strip.BeginAnimation(offsetProperty, new DoubleAnimation(to, new Duration(TimeSpan.FromSeconds(0.5))));
            }
            else
            {
                strip.BeginAnimation(offsetProperty, null);
                strip.SetValue(offsetProperty, to);
            }
            for (int i = 0; i < points.Children.Count; i++)
            {
                points.Children[i].Opacity = i == index % count ? 1 : 0.4;
            }
        }
    }
}
