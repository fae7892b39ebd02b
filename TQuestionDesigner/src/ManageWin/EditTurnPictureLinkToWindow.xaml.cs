/*
 * Edits where one carousel image links on each screen and updates that image's link button. It
 * reuses EditLinkToWindow's static row builder and saver with the image's id as relatedParam and
 * endScore 0, so each image keeps its own events per screen, apart from the element's other links.
 */
using Bll;
using Common;
using Model.dto;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// The link of one carousel image: the events of its element with relatedParam = the image's
    /// id. The image's link button shows whether it links.
    /// </summary>
    public partial class EditTurnPictureLinkToWindow : Window
    {
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        private readonly Button button;
        private readonly TurnPictureImagesDto dto;

        public EditTurnPictureLinkToWindow(Button button, TurnPictureImagesDto dto)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.button = button;
            this.dto = dto;
            // The same relatedParam and endScore must be passed to saveScreenList on submit, or
            // new events would be stored under a different key.
            EditLinkToWindow.loadScreenList(screenList, dto.dControlId, dto.id, 0);
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // True when any screen's row links to a page; stored on the dto so the icon and later
            // loads reflect it.
            dto.isLink = EditLinkToWindow.saveScreenList(screenList, dto.dControlId, dto.id, 0);
            turnPictureImagesBll.update(dto);
            // The active icon marks an image that links somewhere.
            string icon = dto.isLink ? "ico-image-link-active.png" : "ico-image-link.png";
            button.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/" + icon), Stretch = Stretch.Uniform };
            DialogResult = true;
        }
    }
}
