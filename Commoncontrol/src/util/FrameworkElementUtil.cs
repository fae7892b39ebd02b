using System.Windows;

namespace Common.util
{
    public class FrameworkElementUtil
    {
        /// <summary>
        /// The first element of type T below parent (depth first, through the logical tree) with the
        /// given name, or with any name when none is given; null when there is none.
        /// </summary>
        public static T GetChildObject<T>(DependencyObject parent, string name = null) where T : FrameworkElement
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                T element = child as T;
                if (element != null && (string.IsNullOrEmpty(name) || element.Name == name))
                {
                    return element;
                }
                DependencyObject node = child as DependencyObject;
                if (node != null)
                {
                    T found = GetChildObject<T>(node, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The element below parent with the given name, or null.
        /// </summary>
        public static FrameworkElement getByName(DependencyObject parent, string name)
        {
            return GetChildObject<FrameworkElement>(parent, name);
        }
    }
}
