/*
 * Edits the wait time, in milliseconds, of the DControl carried in the given element's Tag. The
 * constructor reads that control into the delayMs box. Submit parses the box, writes the value
 * back to the same object, saves it through DControlBll and closes the window. The two link
 * handlers each open EditLinkToWindow modally for the same control, differing only in the second
 * constructor argument (0 or 1).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Transitions;
using Bll;
using Model;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// Interaction logic for EditTimerTaskWindow.xaml
    /// </summary>
    public partial class EditTimerTaskWindow : System.Windows.Window
    {
        private readonly FrameworkElement currElement;
        private readonly DControl currDControl;

        private readonly StorageImageBll storageImageBll = new StorageImageBll();
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();
        private readonly DControlBll dControlBll = new DControlBll();

        public EditTimerTaskWindow(TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            // The element's Tag must already hold a DControl, or this cast throws. The same object
            // is edited in place and saved on submit.
            this.currDControl = (DControl)currElement.Tag;
            loadPageData();
            linkTo.Click += linkTo_Click;
        }

        internal void linkTo_Click(Object sender, RoutedEventArgs e)
        {
            // Opened modally, so this window waits until the link editor closes.
            EditLinkToWindow editLinkTo = new EditLinkToWindow(currDControl,0,0);
            editLinkTo.ShowDialog();
        }

        internal void linkToOfMouseDown_Click(Object sender, RoutedEventArgs e)
        {
            // Same as linkTo_Click except that the second argument is 1 instead of 0.
            EditLinkToWindow editLinkTo = new EditLinkToWindow(currDControl, 1,0);
            editLinkTo.ShowDialog();
        }

        private void loadPageData() {
            delayMs.Text = currDControl.delayMs.ToString();
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            // The text is converted by DataUtil.ToInt and stored on the shared DControl before it
            // is saved.
            currDControl.delayMs = DataUtil.ToInt(delayMs.Text);
            dControlBll.update(currDControl);

            // The Tag is assigned the same, now updated, object, so the element carries the saved
            // delay.
            this.currElement.Tag = currDControl;
            this.Close();
        }

    }
}
