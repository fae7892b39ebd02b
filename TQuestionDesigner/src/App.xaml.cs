using System.Windows;

namespace TQuestionDesigner
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The current project and its cfg, set by CurrentProjectUtil.initCurrentProject.
        /// </summary>
        public static LocalStorage localStorage = new LocalStorage();

        /// <summary>
        /// One colour dialog for every window that picks a colour.
        /// </summary>
        public static System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
    }
}
