using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Common.control
{
    /// <summary>
    /// What Model3D hands to its loading thread: the model file and where to show it.
    /// </summary>
    public class ModelClass
    {
        public string objFullPath;
        public ModelVisual3D model3D;
        public HelixViewport3D viewport;
    }
}
