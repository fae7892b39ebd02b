using System.Windows.Controls;

namespace Common.control
{
    /// <summary>
    /// The calendar element; ControlUtil keeps its selection state in its TabIndex.
    /// </summary>
    public class CCalendar : UserControl
    {
    }
}
