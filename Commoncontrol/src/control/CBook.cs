using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The book element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CBook : UserControl
    {
    }
}
