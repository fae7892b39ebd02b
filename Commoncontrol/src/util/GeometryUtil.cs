using System.Windows;
using System.Windows.Media;

namespace Common.util
{
    public class GeometryUtil
    {
        /// <summary>
        /// The clip of an element: its clip path when it has one, else a rectangle of width and height
        /// with corners of the given radius, else none.
        /// </summary>
        public static Geometry getClip(string clip, double radius, double width, double height)
        {
            if (!string.IsNullOrWhiteSpace(clip))
            {
                return string2Geometry(clip);
            }
            if (radius > 0)
            {
                return new RectangleGeometry(new Rect(0, 0, width, height), radius, radius);
            }
            return null;
        }

        /// <summary>
        /// A geometry from WPF path markup, e.g. "M0,0 L100,0 L100,100 Z".
        /// </summary>
        public static Geometry string2Geometry(string str)
        {
            return Geometry.Parse(str);
        }
    }
}
