using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The list element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CList : UserControl
    {
    }
}
