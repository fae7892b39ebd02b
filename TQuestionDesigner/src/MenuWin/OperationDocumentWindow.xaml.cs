/*
 * Window that only loads its XAML-defined content and centres itself on screen; it reads and saves
 * no data.
 */
using System.Windows;
using System.Windows.Controls;
using Model;
using Bll;

namespace TQuestionDesigner.MenuWin
{
    /// <summary>
    /// OperationDocumentWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OperationDocumentWindow : Window
    {

        public OperationDocumentWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

    }
}
