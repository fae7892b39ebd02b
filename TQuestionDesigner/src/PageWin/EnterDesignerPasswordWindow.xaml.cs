/*
 * Gates access behind a six-digit designer password read from config record 1, entered one digit
 * per button click. Six indicator buttons in pointWrapPanel mirror how many digits have been
 * typed, and the typed and expected passwords share one PasswordTag. On the sixth digit the entry
 * is compared: a match marks success and closes this window, and a mismatch shows a message and
 * resets. Closing the window any other way also closes the main window.
 */
using Bll;
using Common.Data;
using Model;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TQuestionDesigner.PageWin
{
    /// <summary>
    /// EnterDesignerPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EnterDesignerPasswordWindow : Window
    {
        private readonly MainWindow mainWindow;
        private readonly CfgBll cfgBll = new CfgBll();
        /// <summary>
        /// Holds both the expected and the typed password; the same object is also stored on
        /// pointWrapPanel.Tag.
        /// </summary>
        private readonly PasswordTag passwordTag = new PasswordTag();
        /// <summary>
        /// Set only when the entry matches; this_Closed reads it to decide whether the main window
        /// survives.
        /// </summary>
        private Boolean inputRightPassword = false;

        public EnterDesignerPasswordWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            loadPageData();
            // Lowers the main window's topmost flag so that this window stays above it.
            mainWindow.Topmost = false;
            this.Topmost = true;

            Closed += this_Closed;
        }

        private void this_Closed(object sender, EventArgs e)
        {
            // Any close without a correct entry, such as the title-bar close button, also shuts
            // the main window.
            if (!inputRightPassword)
            {
                mainWindow.Close();
            }
        }

        private void loadPageData()
        {
            // The stored designerPassword becomes the target compared against the six typed
            // digits.
            Cfg cfg = cfgBll.get(1);
            passwordTag.rightPassword = cfg.designerPassword;
            passwordTag.inputPassword = "";
            pointWrapPanel.Tag = passwordTag;
            // Six indicators match the six-digit length checked in Number_Button_Click.
            initPoint(6);
        }

        private void initPoint(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                Button btn = new Button();
                btn.Tag = "";
                btn.Width = 36;
                btn.Height = 36;
                btn.BorderThickness = new Thickness(0);
                // Each indicator starts with the inactive circle image stretched over its 36x36
                // area.
                btn.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri("pack://application:,,,/TQuestionDesigner;component/Resources/ico_password_circle.png", UriKind.Absolute)), Stretch = Stretch.Fill };
                pointWrapPanel.Children.Add(btn);
            }
        }

        private void Delete_Number_Click(object sender, RoutedEventArgs e)
        {
            // The typed length is also the index of the next empty indicator. For example, "123"
            // has length 3, so it becomes "12" and indicator 2 (the third) is cleared.
            int idx = passwordTag.inputPassword.Length;
            if (idx > 0)
            {
                passwordTag.inputPassword = passwordTag.inputPassword.Substring(0, idx - 1);
                unselectOnePoint(idx - 1);
            }
        }

        private void Number_Button_Click(object sender, RoutedEventArgs e)
        {
            // An already full entry is cleared rather than given a seventh digit.
            if (passwordTag.inputPassword.Length >= 6)
            {
                passwordTag.inputPassword = "";
                unselectAllPoint();
            }
            else
            {
                //获取按钮上的文字内容
                Button btn = (Button)sender;
                // The button's Content text is what gets appended, so digit buttons must show
                // their digit.
                string buttonContent = btn.Content.ToString();
                //将文字内容添加到密码中
                passwordTag.inputPassword += buttonContent;
                // For example, typing "4" after "12" gives "124", which lights indicator index 2.
                selectOnePoint(passwordTag.inputPassword.Length - 1);

                if (passwordTag.inputPassword.Length == 6)
                {
                    // An exact, case-sensitive string match is required.
                    if (passwordTag.rightPassword == passwordTag.inputPassword)
                    {
                        // Set before Close so that this_Closed sees it and leaves the main window
                        // open.
                        inputRightPassword = true;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("密码输入错误，请重新输入");
                        passwordTag.inputPassword = "";
                        unselectAllPoint();
                    }
                }
            }
        }

        private void selectOnePoint(int idx)
        {
            // A negative index is ignored, and an index past the last child matches nothing.
            if (idx < 0)
            {
                return;
            }

            int i = 0;
            // Children are counted in insertion order, so position idx is the idx-th indicator
            // created by initPoint.
            foreach (UIElement ui in pointWrapPanel.Children)
            {
                if (i == idx)
                {
                    Button btn = (Button)ui;
                    btn.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri("pack://application:,,,/TQuestionDesigner;component/Resources/ico_password_circle_active.png", UriKind.Absolute)) };
                    break;
                }
                ++i;
            }
        }

        private void unselectOnePoint(int idx)
        {
            if (idx < 0)
            {
                return;
            }

            int i = 0;
            foreach (UIElement ui in pointWrapPanel.Children)
            {
                if (i == idx)
                {
                    Button btn = (Button)ui;
                    btn.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri("pack://application:,,,/TQuestionDesigner;component/Resources/ico_password_circle.png", UriKind.Absolute)) };
                    break;
                }
                ++i;
            }
        }

        private void unselectAllPoint()
        {
            // Every indicator reverts to the inactive image after a wrong or overlong entry.
            foreach (UIElement ui in pointWrapPanel.Children)
            {
                Button btn = (Button)ui;
                btn.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri("pack://application:,,,/TQuestionDesigner;component/Resources/ico_password_circle.png", UriKind.Absolute)) };
            }
        }
    }
}
