using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The audio element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CAudio : UserControl
    {
    }
}
