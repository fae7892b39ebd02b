using Bll;
using Model.dto;
using System.Windows;
using System.Windows.Controls;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Edits the title of one carousel image and shows it on the image's label.
    /// </summary>
    public partial class EditTurnPictureImageTitleWindow : Window
    {
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        private readonly TurnPictureImagesDto dto;
        private readonly Label label;

        /// <summary>
        /// dto is null for the empty "add image" tile, which has no title to keep.
        /// </summary>
        public EditTurnPictureImageTitleWindow(TurnPictureImagesDto dto, Label label)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.dto = dto;
            this.label = label;
            title.Text = dto?.storageImageTitle;
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (dto == null)
            {
                DialogResult = false;
                return;
            }
            dto.storageImageTitle = title.Text;
            turnPictureImagesBll.update(dto);
            label.Content = dto.storageImageTitle;
            label.ToolTip = label.Content;
            DialogResult = true;
        }
    }
}
