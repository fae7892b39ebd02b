using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The elapsed-time element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CPassTime : UserControl
    {
    }
}
