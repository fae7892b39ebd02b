using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Model;

namespace Common.control
{
    /// <summary>
    /// Moves the image strip of Marque and MarqueVertical by one image every turnPictureSpeed
    /// seconds and lights the dot of the first image in view. With loop the strip ends with copies
    /// of its first images, so the last step shows the same as the first and the strip starts over.
    /// </summary>
    internal class MarqueMotion
    {
        readonly FrameworkElement strip;
        /// <summary>
        /// Canvas.LeftProperty for a strip moving sideways, Canvas.TopProperty for one moving up or down.
        /// </summary>
        readonly DependencyProperty offsetProperty;
        readonly Panel points;
        readonly DispatcherTimer timer = new DispatcherTimer();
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

        public MarqueMotion(FrameworkElement strip, DependencyProperty offsetProperty, Panel points)
        {
            this.strip = strip;
            this.offsetProperty = offsetProperty;
            this.points = points;
            timer.Tick += (sender, e) => next();
        }

        /// <summary>
        /// Starts from the first image: count images, visible of them in view, step pixels apart.
        /// reverse moves the other way (right or down); without loop it starts from the last ones.
        /// </summary>
        public void start(int count, int visible, double step, DControl dc, bool reverse)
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

        private void moveTo(int p, bool animate)
        {
            position = p;
            double to = -p * step;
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
                points.Children[i].Opacity = i == p % count ? 1 : 0.4;
            }
        }
    }
}
