using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The document element (element name "Word"); ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CDocument : UserControl
    {
    }
}
