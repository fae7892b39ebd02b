/*
 * Confirmation dialog for deleting a batch of stored 3D models. The constructor takes the caller's
 * panel, the records to delete and their canvases, and shows how many files will go. On submit it
 * deletes each record through StorageModel3DBll, removes each canvas from the panel and closes;
 * cancel only closes.
 */
using Bll;
using Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.FolderWin
{
    /// <summary>
    /// DeleteModel3DWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteModel3DWindow : Window
    {
        public DeleteModel3DWindow(WrapPanel storageListWrap,List<StorageModel3D> list, List<Canvas> canvasList)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.storageListWrap = storageListWrap;
            this.list = list;
            this.canvasList = canvasList;

            this.initDeleteInfo();
        }

        readonly StorageModel3DBll storageModel3DBll = new StorageModel3DBll();

        private readonly WrapPanel storageListWrap;
        private readonly List<StorageModel3D> list;
        private readonly List<Canvas> canvasList;


        private void initDeleteInfo()
        {

            deleteInfo.Content = "确定要删除这 " + list.Count + " 个文件吗？";
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Records are deleted first, then canvases are removed; the two loops run
            // independently, so the lists need not match in length or order.
            foreach (StorageModel3D item in list)
            {
                storageModel3DBll.delete(item);

            }

            foreach (Canvas item in canvasList)
            {
                storageListWrap.Children.Remove(item);
            }

            Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            Close();

        }
    }
}
