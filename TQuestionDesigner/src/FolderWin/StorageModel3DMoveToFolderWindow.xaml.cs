/*
 * Moves a batch of 3D storage models into a chosen folder. The constructor fills the
 * moveToFolderId combo box with a placeholder, then the folder with id 1, then every descendant of
 * that folder, indented by depth. Submit reads the selected item's Tag as the target id and
 * rejects 0. It sets and saves folderId on each model through StorageModel3DBll, then removes the
 * caller's canvases from the wrap panel, so the moved items leave the current listing. The list,
 * canvases and panel belong to the caller.
 */
using Bll;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.FolderWin
{
    public partial class StorageModel3DMoveToFolderWindow : Window
    {
        private readonly StorageModel3DFolderBll storageModel3DFolderBll = new StorageModel3DFolderBll();
        private readonly StorageModel3DBll storageModel3DBll = new StorageModel3DBll();
        private readonly WrapPanel storageListWrap;
        private readonly List<Model.StorageModel3D> list;
        private readonly List<Canvas> canvasList;
        public StorageModel3DMoveToFolderWindow(WrapPanel storageListWrap, List<Model.StorageModel3D> list, List<Canvas> canvasList)
        {
            InitializeComponent();
            this.storageListWrap = storageListWrap;
            this.list = list;
            this.canvasList = canvasList;
            initCombox();
        }

        private void initCombox()
        {
            // Id 1 is treated as the root. If it is missing, the combo box stays empty, and Submit
            // finds no selection and shows its prompt.
            var rootFolder = storageModel3DFolderBll.get(1);
            if (rootFolder == null)
            {
                return;
            }
            ComboBoxItem placeholderItem = new ComboBoxItem();
            placeholderItem.Content = "-- 请选择 --";
            // Tag 0 marks the placeholder. Submit rejects any id <= 0, so leaving the placeholder
            // selected shows the select-folder prompt.
            placeholderItem.Tag = 0;
            placeholderItem.IsSelected = true;
            moveToFolderId.Items.Add(placeholderItem);

            ComboBoxItem rootItem = new ComboBoxItem();
            rootItem.Content = rootFolder.name;
            rootItem.Tag = rootFolder.id;
            moveToFolderId.Items.Add(rootItem);
            int nowLevel = 0;
            getTreeViewItemChildren(rootItem, nowLevel, 0);
        }


        /// <summary>
        /// The recursion is pre-order: each child is added right after its parent, and its whole
        /// subtree comes before its next sibling, so the flat list reads like a tree.
        /// </summary>
        private void getTreeViewItemChildren(ComboBoxItem currItem, int level, int selectedFolderId)
        {
            // level counts depth. The root's children get level 1 and a left padding of 20,
            // grandchildren get 40, and so on.
            level = level + 1;
            int parentId = (int)currItem.Tag;
            // A null result ends the recursion at this node, and so does an empty list.
            List<Model.StorageModel3DFolder> children = storageModel3DFolderBll.getByParentId(parentId);
            if (children == null)
            {
                return;
            }
            foreach (var child in children)
            {
                ComboBoxItem moveToFolderIdComboBoxItem = new ComboBoxItem();
                moveToFolderIdComboBoxItem.Content = child.name;
                moveToFolderIdComboBoxItem.Tag = child.id;
                moveToFolderIdComboBoxItem.Padding = new Thickness(20 * level, 0, 0, 0);
                // A child whose id equals selectedFolderId is preselected; initCombox passes 0.
                if (child.id == selectedFolderId)
                {
                    moveToFolderIdComboBoxItem.IsSelected = true;
                }
                moveToFolderId.Items.Add(moveToFolderIdComboBoxItem);
                getTreeViewItemChildren(moveToFolderIdComboBoxItem, level, selectedFolderId);
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem moveToFolderIdComboBoxItem = (ComboBoxItem)moveToFolderId.SelectedItem;

            int folderId = 0;

            if (moveToFolderIdComboBoxItem != null)
            {
                folderId = (int)moveToFolderIdComboBoxItem.Tag;

            }
            if (folderId <= 0)
            {
                MessageBox.Show("请选择文件夹");
                return;
            }
            foreach (var model in list)
            {
                // The caller's model objects are changed as well as saved, so the caller's list
                // reflects the new folder.
                model.folderId = folderId;
                storageModel3DBll.update(model);
            }

            // Canvases are removed only after all models are updated. The code assumes canvasList
            // holds the views of the models in list, but it does not check that the two match.
            foreach (Canvas canvas in canvasList)
            {
                storageListWrap.Children.Remove(canvas);
            }


            Close();
        }

    }



}
