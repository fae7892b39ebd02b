using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The animated picture element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class Gif : UserControl
    {
    }
}
