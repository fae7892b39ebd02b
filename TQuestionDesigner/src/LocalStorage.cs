using Model;

namespace TQuestionDesigner
{
    /// <summary>
    /// What the windows read of the open project: the project and its cfg (id 1).
    /// </summary>
    public class LocalStorage
    {
        public Myproject currentProject { get; set; }
        public Cfg cfg { get; set; }
    }
}
