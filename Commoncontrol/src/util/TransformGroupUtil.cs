using System.Linq;
using System.Windows.Media;

namespace Common.util
{
    public class TransformGroupUtil
    {
        /// <summary>
        /// The RotateTransform of the group; one is added when it has none.
        /// </summary>
        public static RotateTransform GetRotateTransform(TransformGroup transformGroup)
        {
            RotateTransform rotateTransform = transformGroup.Children.OfType<RotateTransform>().FirstOrDefault();
            if (rotateTransform == null)
            {
                rotateTransform = new RotateTransform();
                transformGroup.Children.Add(rotateTransform);
            }
            return rotateTransform;
        }
    }
}
