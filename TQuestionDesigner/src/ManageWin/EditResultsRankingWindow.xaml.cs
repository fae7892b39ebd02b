/*
 * Lets the user edit the display template of a ResultsRanking element, previewing each change live
 * and saving it through ResultsRankingTemplateBll. The template covers a row's width, height and
 * background image, a head image, and five text items (ranking, realname, startTime, takeTime,
 * score), each with place, size, content and font. The constructor reads the template by the
 * element's DControl id, and the loaders copy it into the controls before attaching handlers, so
 * filling the form pushes nothing to the preview. Each handler gets a field name bound in its
 * lambda, parses the control's value and passes it to the matching update method on the same
 * ResultsRanking element. Submit_Button_Click validates the form, writes every value onto a
 * freshly read template, stores it and keeps it as the current template; on every close This_Close
 * replays the current template onto the element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Common.Transitions;
using Model;
using System.Windows.Markup;
using Bll;
using Common;
using Common.Data;
using System.Windows.Media.TextFormatting;
using TQuestionDesigner.control;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditResultsRankingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditResultsRankingWindow : Window
    {
        /// <summary>
        /// The element handed in by the caller. The constructor reads its DControl from Tag and
        /// casts the element itself to ResultsRanking, and This_Close writes back into that same
        /// Tag.
        /// </summary>
        private readonly FrameworkElement currElement;
        /// <summary>
        /// DControl taken from the element's Tag at construction. Its id selects the template to
        /// edit, and This_Close puts it back into the element's Tag when the window closes.
        /// </summary>
        private DControl currDControl;

        private readonly DPageBll dPageBll = new DPageBll();
        private readonly DControlBll dControlBll = new DControlBll();
        /// <summary>
        /// The same object as currElement, cast once so the handlers can call its update methods;
        /// every live preview made in this window goes through this reference.
        /// </summary>
        private ResultsRanking resultsRanking = null;
        private ResultsRankingTemplateBll resultsRankingTemplateBll = new ResultsRankingTemplateBll();
        /// <summary>
        /// Template the form was filled from. It starts as the stored template for the DControl and
        /// is replaced by the saved one in Submit_Button_Click; This_Close replays whichever
        /// template it holds at close time.
        /// </summary>
        private ResultsRankingTemplate resultsRankingTemplate = null;
        /// <summary>
        /// Resolves templateBackgroundImageId into a StorageImage when the form loads, so the image
        /// button can show the picture and carry the StorageImage in its Tag.
        /// </summary>
        private StorageImageBll storageImageBll = new StorageImageBll();

        /// <summary>
        /// Builds the form in a fixed order: the XAML controls first, then the element and its
        /// DControl, then the template, then the loaders, and last the close handler.
        /// </summary>
        public EditResultsRankingWindow(TransitionPresenter mainFrame, FrameworkElement currElement)
        {
            InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.currElement = currElement;
            
            // currElement must be a ResultsRanking; any other element makes this cast throw
            // InvalidCastException before the form is built.
            this.resultsRanking = (ResultsRanking)currElement;

            // The element's Tag must hold a DControl at this point, since its id is the key for
            // the template lookup below.
            this.currDControl = (DControl)currElement.Tag;

            // The loaders dereference this template field by field, so the lookup has to return a
            // template for this DControl id.
            this.resultsRankingTemplate = resultsRankingTemplateBll.get(this.currDControl.id);

            // Runs after InitializeComponent because every loader writes into the named XAML
            // controls.
            loadPageData();

            // Attached after loading, so This_Close runs on every later close of the window,
            // whether it comes from Submit_Button_Click or from the window's own close button.
            Closed += This_Close;
        }

        /// <summary>
        /// Fills the form section by section. Each loader sets its controls from the template first
        /// and only then subscribes its change handlers, so writing the initial values sends
        /// nothing to the element.
        /// </summary>
        private void loadPageData()
        {
            loadOneRowData();

            loadRankingData();

            loadHeadimgData();

            loadRealnameData();

            loadStartTimeData();

            loadTakeTimeData();

            loadScoreData();
        }

        /// <summary>
        /// The head image has no content or font, only visibility, size, place and corner radius,
        /// so this loader skips the font setup the text loaders do.
        /// </summary>
        private void loadHeadimgData()
        {
            isShowHeadimg.IsChecked = resultsRankingTemplate.isShowHeadimg;
            headimgWidth.Text = resultsRankingTemplate.headimgWidth.ToString();
            headimgHeight.Text = resultsRankingTemplate.headimgHeight.ToString();
            headimgLeft.Text = resultsRankingTemplate.headimgLeft.ToString();
            headimgTop.Text = resultsRankingTemplate.headimgTop.ToString();
            headimgRadius.Text = resultsRankingTemplate.headimgRadius.ToString();

            // Subscribed after the values above are set. Each lambda binds the field name
            // "headimg" so the shared handlers route to the head-image update methods instead of
            // the text-block ones.
            isShowHeadimg.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "headimg");
            headimgWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "headimg"); 
            headimgHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "headimg"); 
            headimgLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "headimg"); 
            headimgTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "headimg"); 
            headimgRadius.TextChanged += (object sender, TextChangedEventArgs e) => radius_TextChanged(sender, e, "headimg"); 
        }

        /// <summary>
        /// Same layout as the realname, startTime, takeTime and score loaders, with "ranking" as
        /// the field name. All values are written into the controls before any handler is attached.
        /// </summary>
        private void loadRankingData()
        {
            // 是否显示
            isShowRanking.IsChecked = resultsRankingTemplate.isShowRanking;
            rankingContent.Text = resultsRankingTemplate.rankingContent;
            rankingWidth.Text = resultsRankingTemplate.rankingWidth.ToString();
            rankingHeight.Text = resultsRankingTemplate.rankingHeight.ToString();
            rankingLeft.Text = resultsRankingTemplate.rankingLeft.ToString();
            rankingTop.Text = resultsRankingTemplate.rankingTop.ToString();
            
            // The font family list is built before its Text is set, so the stored family name can
            // match one of the entries just added.
            initFontFamily(rankingFontFamily);
            // Sizes are shown with the 像素 suffix to match the list entries, for example 24 becomes
            // "24像素"; fontSize_SelectionChanged and Submit_Button_Click strip the suffix again
            // before parsing.
            rankingFontSize.Text = resultsRankingTemplate.rankingFontSize.ToString() + "像素";
            rankingFontFamily.Text = resultsRankingTemplate.rankingFontFamily;
            rankingFontLineHeight.Text = resultsRankingTemplate.rankingFontLineHeight.ToString() + "像素";

            // 字体颜色
            if (string.IsNullOrWhiteSpace(resultsRankingTemplate.rankingFontColor))
            {
                // With no stored colour the swatch shows black and the Tag holds "000000". The
                // Tag, not the Background, is what Submit_Button_Click reads back as the colour to
                // save.
                rankingFontColor.Tag = "000000";
                rankingFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                rankingFontColor.Tag = resultsRankingTemplate.rankingFontColor;
                // Stored colours are hex codes without "#", such as "FF8000", so the "#" is added
                // here for ColorConverter; a value it cannot parse throws while the window is
                // loading.
                rankingFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + resultsRankingTemplate.rankingFontColor));
            }

            // Only the exact string "Bold" checks the box; "Normal", null or any other spelling
            // leaves it unchecked, matching the two strings fontWeight_Checked sends.
            if (resultsRankingTemplate.rankingFontWeight == "Bold")
            {
                rankingFontWeight.IsChecked = true;
            }
            else
            {
                rankingFontWeight.IsChecked = false;
            }

            // Selects the alignment entry whose Tag equals the stored number while no
            // SelectionChanged handler is attached to this combo box yet.
            initfontTextAlignmentCombox(rankingFontTextAlignment, resultsRankingTemplate.rankingFontTextAlignment);

            // 事件
            isShowRanking.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "ranking");
            // Content changes are sent on every keystroke, without the empty-text check the
            // numeric handlers make.
            rankingContent.TextChanged += (object sender, TextChangedEventArgs e) => content_TextChanged(sender, e, "ranking");
            rankingWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "ranking"); 
            rankingHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "ranking"); 
            rankingLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "ranking"); 
            rankingTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "ranking"); 
            // Font size, family and line height react to SelectionChanged, so the preview follows
            // the selected list entry; the colour button and the bold box react to Click instead.
            rankingFontSize.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontSize_SelectionChanged(sender, e, "ranking");
            rankingFontColor.Click += (object sender, RoutedEventArgs e) => fontColor_Click(sender, e, "ranking");
            rankingFontFamily.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontFamily_SelectionChanged(sender, e, "ranking");
            rankingFontLineHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontLineHeight_SelectionChanged(sender, e, "ranking");
            rankingFontWeight.Click += (object sender, RoutedEventArgs e) => fontWeight_Checked(sender, e, "ranking");
            rankingFontTextAlignment.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontTextAlignment_SelectionChanged(sender, e, "ranking");
        }

        /// <summary>
        /// Sends a head-image corner radius. Blank or non-integer text is ignored so a half-typed
        /// value does not reach the element, and the last accepted value stays in the preview.
        /// </summary>
        private void radius_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;

            if (string.IsNullOrWhiteSpace(element.Text))
            {
                return;
            }

            if (!DataUtil.isInt(element.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(element.Text);

            // Only the head image has a radius; for any other field name the parsed value is
            // dropped.
            if (fieldname == "headimg")
            {
                resultsRanking.updateHeadimgRadius(value, fieldname);
            }
        }

        /// <summary>
        /// Shared by all six items. "headimg" goes to the head-image method and every other field
        /// name to the text-block method with that name, so "score" moves the score text block.
        /// </summary>
        private void top_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;

            // Clearing the box fires TextChanged with empty text; returning here leaves the
            // preview at its previous top instead of sending a value.
            if (string.IsNullOrWhiteSpace(element.Text))
            {
                return;
            }

            if (!DataUtil.isInt(element.Text.ToString()))
            {
                return;
            }

            // Parsed only after DataUtil.isInt has accepted the text; for example "12" becomes 12
            // and is sent, while "12a" returns above and sends nothing.
            int value = int.Parse(element.Text);

            if (fieldname == "headimg")
            {
                resultsRanking.updateHeadimgTop(value, fieldname);
            }
            else
            {
                resultsRanking.updateTextBlockTop(value, fieldname);
            }
        }

        /// <summary>
        /// Same checks and routing as top_TextChanged, applied to the left offset of the item named
        /// by fieldname.
        /// </summary>
        private void left_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;

            if (string.IsNullOrWhiteSpace(element.Text))
            {
                return;
            }

            if (!DataUtil.isInt(element.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(element.Text);

            if (fieldname == "headimg")
            {
                resultsRanking.updateHeadimgLeft(value, fieldname);
            }
            else
            {
                resultsRanking.updateTextBlockLeft(value, fieldname);
            }
        }

        /// <summary>
        /// Same checks and routing as top_TextChanged, applied to the height of the item named by
        /// fieldname.
        /// </summary>
        private void height_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;

            if (string.IsNullOrWhiteSpace(element.Text))
            {
                return;
            }

            if (!DataUtil.isInt(element.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(element.Text);

            if (fieldname == "headimg")
            {
                resultsRanking.updateHeadimgHeight(value, fieldname);
            }
            else
            {
                resultsRanking.updateTextBlockHeight(value, fieldname);
            }
        }

        /// <summary>
        /// Same checks and routing as top_TextChanged, applied to the width; the row width has its
        /// own handler, templateWidth_TextChanged.
        /// </summary>
        private void width_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;

            if (string.IsNullOrWhiteSpace(element.Text))
            {
                return;
            }

            if (!DataUtil.isInt(element.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(element.Text);

            if (fieldname == "headimg")
            {
                resultsRanking.updateHeadimgWidth(value, fieldname);
            }
            else
            {
                resultsRanking.updateTextBlockWidth(value, fieldname);
            }
        }

        /// <summary>
        /// Subscribed only by the five text loaders, so "headimg" does not reach it. Empty text is
        /// sent as it is, unlike the numeric handlers.
        /// </summary>
        private void content_TextChanged(object sender, TextChangedEventArgs e, string fieldname)
        {
            TextBox element = (TextBox)sender;
            string value = element.Text;
            resultsRanking.updateTextBlockContent(value, fieldname);
        }

        /// <summary>
        /// Attached to Click rather than to Checked and Unchecked, so it runs for user clicks and
        /// not for the IsChecked assignments made while loading.
        /// </summary>
        private void isShow_SelectionChanged(object sender, RoutedEventArgs e, string fieldname)
        {
            CheckBox element = (CheckBox)sender;
            // The cast needs IsChecked to be true or false; a checkbox left in the indeterminate
            // state would make it throw.
            bool value = (bool)element.IsChecked;

            if (fieldname == "headimg")
            {
                resultsRanking.updateIsShowHeadimg(value, fieldname);
            }
            else
            {
                resultsRanking.updateIsShowTextBlock(value, fieldname);
            }
        }

        /// <summary>
        /// Loads the realname text item the same way loadRankingData loads the ranking item,
        /// binding "realname" as the field name for every handler.
        /// </summary>
        private void loadRealnameData()
        {
            // 是否显示
            isShowRealname.IsChecked = resultsRankingTemplate.isShowRealname;
            realnameContent.Text = resultsRankingTemplate.realnameContent;
            realnameWidth.Text = resultsRankingTemplate.realnameWidth.ToString();
            realnameHeight.Text = resultsRankingTemplate.realnameHeight.ToString();
            realnameLeft.Text = resultsRankingTemplate.realnameLeft.ToString();
            realnameTop.Text = resultsRankingTemplate.realnameTop.ToString();

            initFontFamily(realnameFontFamily);
            realnameFontSize.Text = resultsRankingTemplate.realnameFontSize.ToString() + "像素";
            realnameFontFamily.Text = resultsRankingTemplate.realnameFontFamily;
            realnameFontLineHeight.Text = resultsRankingTemplate.realnameFontLineHeight.ToString() + "像素";

            // 字体颜色
            if (string.IsNullOrWhiteSpace(resultsRankingTemplate.realnameFontColor))
            {
                realnameFontColor.Tag = "000000";
                realnameFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                realnameFontColor.Tag = resultsRankingTemplate.realnameFontColor;
                realnameFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + resultsRankingTemplate.realnameFontColor));
            }

            // Checks the bold box only for the exact string "Bold", as the other text loaders do.
            if (resultsRankingTemplate.realnameFontWeight == "Bold")
            {
                realnameFontWeight.IsChecked = true;
            }
            else
            {
                realnameFontWeight.IsChecked = false;
            }

            initfontTextAlignmentCombox(realnameFontTextAlignment, resultsRankingTemplate.realnameFontTextAlignment);

            // 事件
            isShowRealname.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "realname");
            realnameContent.TextChanged += (object sender, TextChangedEventArgs e) => content_TextChanged(sender, e, "realname");
            realnameWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "realname"); 
            realnameHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "realname"); 
            realnameLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "realname"); 
            realnameTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "realname"); 
            realnameFontSize.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontSize_SelectionChanged(sender, e, "realname");
            realnameFontColor.Click += (object sender, RoutedEventArgs e) => fontColor_Click(sender, e, "realname");
            realnameFontFamily.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontFamily_SelectionChanged(sender, e, "realname");
            realnameFontLineHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontLineHeight_SelectionChanged(sender, e, "realname");
            realnameFontWeight.Click += (object sender, RoutedEventArgs e) => fontWeight_Checked(sender, e, "realname");
            realnameFontTextAlignment.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontTextAlignment_SelectionChanged(sender, e, "realname");
        }

        /// <summary>
        /// Loads the startTime text item like loadRankingData, binding "startTime" as the field
        /// name so its edits reach the startTime text block.
        /// </summary>
        private void loadStartTimeData()
        {
            // 是否显示
            isShowStartTime.IsChecked = resultsRankingTemplate.isShowStartTime;
            startTimeContent.Text = resultsRankingTemplate.startTimeContent;
            startTimeWidth.Text = resultsRankingTemplate.startTimeWidth.ToString();
            startTimeHeight.Text = resultsRankingTemplate.startTimeHeight.ToString();
            startTimeLeft.Text = resultsRankingTemplate.startTimeLeft.ToString();
            startTimeTop.Text = resultsRankingTemplate.startTimeTop.ToString();

            initFontFamily(startTimeFontFamily);
            startTimeFontSize.Text = resultsRankingTemplate.startTimeFontSize.ToString() + "像素";
            startTimeFontFamily.Text = resultsRankingTemplate.startTimeFontFamily;
            startTimeFontLineHeight.Text = resultsRankingTemplate.startTimeFontLineHeight.ToString() + "像素";

            // 字体颜色
            if (string.IsNullOrWhiteSpace(resultsRankingTemplate.startTimeFontColor))
            {
                startTimeFontColor.Tag = "000000";
                startTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                startTimeFontColor.Tag = resultsRankingTemplate.startTimeFontColor;
                // The stored colour code gets its "#" here for ColorConverter, while the Tag keeps
                // the code without it for saving.
                startTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + resultsRankingTemplate.startTimeFontColor));
            }

            if (resultsRankingTemplate.startTimeFontWeight == "Bold")
            {
                startTimeFontWeight.IsChecked = true;
            }
            else
            {
                startTimeFontWeight.IsChecked = false;
            }

            initfontTextAlignmentCombox(startTimeFontTextAlignment, resultsRankingTemplate.startTimeFontTextAlignment);

            // 事件
            isShowStartTime.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "startTime");
            startTimeContent.TextChanged += (object sender, TextChangedEventArgs e) => content_TextChanged(sender, e, "startTime");
            startTimeWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "startTime"); 
            startTimeHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "startTime"); 
            startTimeLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "startTime"); 
            startTimeTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "startTime"); 
            startTimeFontSize.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontSize_SelectionChanged(sender, e, "startTime");
            startTimeFontColor.Click += (object sender, RoutedEventArgs e) => fontColor_Click(sender, e, "startTime");
            startTimeFontFamily.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontFamily_SelectionChanged(sender, e, "startTime");
            startTimeFontLineHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontLineHeight_SelectionChanged(sender, e, "startTime");
            startTimeFontWeight.Click += (object sender, RoutedEventArgs e) => fontWeight_Checked(sender, e, "startTime");
            startTimeFontTextAlignment.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontTextAlignment_SelectionChanged(sender, e, "startTime");
        }

        /// <summary>
        /// Loads the takeTime text item like loadRankingData, binding "takeTime" as the field name
        /// for every handler below.
        /// </summary>
        private void loadTakeTimeData()
        {
            // 是否显示
            isShowTakeTime.IsChecked = resultsRankingTemplate.isShowTakeTime;
            takeTimeContent.Text = resultsRankingTemplate.takeTimeContent;
            takeTimeWidth.Text = resultsRankingTemplate.takeTimeWidth.ToString();
            takeTimeHeight.Text = resultsRankingTemplate.takeTimeHeight.ToString();
            takeTimeLeft.Text = resultsRankingTemplate.takeTimeLeft.ToString();
            takeTimeTop.Text = resultsRankingTemplate.takeTimeTop.ToString();

            // Built before its Text is set so the stored family can match an entry in the list.
            initFontFamily(takeTimeFontFamily);
            takeTimeFontSize.Text = resultsRankingTemplate.takeTimeFontSize.ToString() + "像素";
            takeTimeFontFamily.Text = resultsRankingTemplate.takeTimeFontFamily;
            takeTimeFontLineHeight.Text = resultsRankingTemplate.takeTimeFontLineHeight.ToString() + "像素";

            // 字体颜色
            if (string.IsNullOrWhiteSpace(resultsRankingTemplate.takeTimeFontColor))
            {
                takeTimeFontColor.Tag = "000000";
                takeTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                takeTimeFontColor.Tag = resultsRankingTemplate.takeTimeFontColor;
                takeTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + resultsRankingTemplate.takeTimeFontColor));
            }

            if (resultsRankingTemplate.takeTimeFontWeight == "Bold")
            {
                takeTimeFontWeight.IsChecked = true;
            }
            else
            {
                takeTimeFontWeight.IsChecked = false;
            }

            initfontTextAlignmentCombox(takeTimeFontTextAlignment, resultsRankingTemplate.takeTimeFontTextAlignment);

            // 事件
            isShowTakeTime.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "takeTime");
            takeTimeContent.TextChanged += (object sender, TextChangedEventArgs e) => content_TextChanged(sender, e, "takeTime");
            takeTimeWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "takeTime"); 
            takeTimeHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "takeTime"); 
            takeTimeLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "takeTime"); 
            takeTimeTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "takeTime"); 
            takeTimeFontSize.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontSize_SelectionChanged(sender, e, "takeTime");
            takeTimeFontColor.Click += (object sender, RoutedEventArgs e) => fontColor_Click(sender, e, "takeTime");
            takeTimeFontFamily.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontFamily_SelectionChanged(sender, e, "takeTime");
            takeTimeFontLineHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontLineHeight_SelectionChanged(sender, e, "takeTime");
            takeTimeFontWeight.Click += (object sender, RoutedEventArgs e) => fontWeight_Checked(sender, e, "takeTime");
            takeTimeFontTextAlignment.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontTextAlignment_SelectionChanged(sender, e, "takeTime");
        }

        /// <summary>
        /// Loads the score text item like loadRankingData, binding "score" as the field name for
        /// every handler below.
        /// </summary>
        private void loadScoreData()
        {
            // 是否显示
            isShowScore.IsChecked = resultsRankingTemplate.isShowScore;
            scoreContent.Text = resultsRankingTemplate.scoreContent;
            scoreWidth.Text = resultsRankingTemplate.scoreWidth.ToString();
            scoreHeight.Text = resultsRankingTemplate.scoreHeight.ToString();
            scoreLeft.Text = resultsRankingTemplate.scoreLeft.ToString();
            scoreTop.Text = resultsRankingTemplate.scoreTop.ToString();

            initFontFamily(scoreFontFamily);
            scoreFontSize.Text = resultsRankingTemplate.scoreFontSize.ToString() + "像素";
            scoreFontFamily.Text = resultsRankingTemplate.scoreFontFamily;
            scoreFontLineHeight.Text = resultsRankingTemplate.scoreFontLineHeight.ToString() + "像素";

            // 字体颜色
            if (string.IsNullOrWhiteSpace(resultsRankingTemplate.scoreFontColor))
            {
                scoreFontColor.Tag = "000000";
                scoreFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            else
            {
                scoreFontColor.Tag = resultsRankingTemplate.scoreFontColor;
                // The swatch shows the stored colour, and the Tag holds the same code without "#"
                // for Submit_Button_Click.
                scoreFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + resultsRankingTemplate.scoreFontColor));
            }

            if (resultsRankingTemplate.scoreFontWeight == "Bold")
            {
                scoreFontWeight.IsChecked = true;
            }
            else
            {
                scoreFontWeight.IsChecked = false;
            }

            initfontTextAlignmentCombox(scoreFontTextAlignment, resultsRankingTemplate.scoreFontTextAlignment);

            // 事件
            isShowScore.Click += (object sender, RoutedEventArgs e) => isShow_SelectionChanged(sender, e, "score");
            scoreContent.TextChanged += (object sender, TextChangedEventArgs e) => content_TextChanged(sender, e, "score");
            scoreWidth.TextChanged += (object sender, TextChangedEventArgs e) => width_TextChanged(sender, e, "score"); 
            scoreHeight.TextChanged += (object sender, TextChangedEventArgs e) => height_TextChanged(sender, e, "score"); 
            scoreLeft.TextChanged += (object sender, TextChangedEventArgs e) => left_TextChanged(sender, e, "score"); 
            scoreTop.TextChanged += (object sender, TextChangedEventArgs e) => top_TextChanged(sender, e, "score"); 
            scoreFontSize.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontSize_SelectionChanged(sender, e, "score");
            scoreFontColor.Click += (object sender, RoutedEventArgs e) => fontColor_Click(sender, e, "score");
            scoreFontFamily.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontFamily_SelectionChanged(sender, e, "score");
            scoreFontLineHeight.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontLineHeight_SelectionChanged(sender, e, "score");
            scoreFontWeight.Click += (object sender, RoutedEventArgs e) => fontWeight_Checked(sender, e, "score");
            scoreFontTextAlignment.SelectionChanged += (object sender, SelectionChangedEventArgs e) => fontTextAlignment_SelectionChanged(sender, e, "score");
        }

        /// <summary>
        /// Loads the row-level settings: the row width and height, and the background image button
        /// whose Tag carries the chosen StorageImage for the rest of the window.
        /// </summary>
        private void loadOneRowData()
        {
            templateWidth.Text = resultsRankingTemplate.templateWidth.ToString();
            templateHeight.Text = resultsRankingTemplate.templateHeight.ToString();

            StorageImage storageImage = null;
            // Ids of zero or below mean no background image, so no lookup is made and the Tag
            // stays null.
            if (resultsRankingTemplate.templateBackgroundImageId > 0)
            {
                storageImage = storageImageBll.get(resultsRankingTemplate.templateBackgroundImageId);
            }

            // The button's Tag is the single record of the chosen image:
            // templateBackgroundImageId_Click, removeBtnClick, url_PreviewMouseLeftButtonUp and
            // Submit_Button_Click all read or clear it.
            templateBackgroundImageId.Tag = storageImage;

            // Image urls are kept relative to the current project's folder, so the project path is
            // prefixed to build the file path.
            string fullPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            // With no image, storageImage?.url is null and the concatenation adds nothing, leaving
            // the bare project path; the add-image icon path is passed as the second argument.
            string url = FileUtil.notExistsShowDefault(fullPath + storageImage?.url, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            // Uniform stretch keeps the image's aspect ratio inside the button.
            templateBackgroundImageId.Background = new ImageBrush
            {
                ImageSource = FileUtil.readImage(url),
                Stretch = Stretch.Uniform
            };
            templateBackgroundImageId.Click += templateBackgroundImageId_Click;

            // The remove button's icon is read from the application's base directory and fills the
            // button with UniformToFill.
            removeBtn.Background = new ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/Resources/ico-image-remove.png"),
                Stretch = Stretch.UniformToFill
            };
            removeBtn.Click += removeBtnClick;

            //设置点击后打开图片所在文件夹功能
            this.templateBackgroundImageIdLabel.PreviewMouseLeftButtonUp += url_PreviewMouseLeftButtonUp;

            // Subscribed after the texts above are set, so loading does not push the row size to
            // the element.
            templateWidth.TextChanged += templateWidth_TextChanged;
            templateHeight.TextChanged += templateHeight_TextChanged;
        }

        /// <summary>
        /// Reads templateWidth directly rather than the sender. Blank or non-integer text is
        /// skipped, so the preview keeps the last whole number typed.
        /// </summary>
        private void templateWidth_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(templateWidth.Text))
            {
                return;
            }

            if (!DataUtil.isInt(templateWidth.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(templateWidth.Text);

            resultsRanking.updateTemplateWidth(value);
        }

        /// <summary>
        /// Same checks as templateWidth_TextChanged, applied to the row height.
        /// </summary>
        private void templateHeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(templateHeight.Text))
            {
                return;
            }

            if (!DataUtil.isInt(templateHeight.Text.ToString()))
            {
                return;
            }

            int value = int.Parse(templateHeight.Text);

            resultsRanking.updateTemplateHeight(value);
        }

        /// <summary>
        /// Opens the image selector on the button itself. The selector window is modal, so the Tag
        /// is read only after the user has closed it.
        /// </summary>
        private void templateBackgroundImageId_Click(object sender, RoutedEventArgs e)
        {
            var editBackgroundImageSelectorWindow = new EditBackgroundImageSelectorWindow(this.templateBackgroundImageId);
            editBackgroundImageSelectorWindow.ShowDialog();

            StorageImage storageImage = null;
            object tag = this.templateBackgroundImageId.Tag;
            if (tag != null)
            {
                storageImage = (StorageImage)tag;
            }
            // No image in the Tag is sent as id 0, the same value removeBtnClick sends and
            // Submit_Button_Click saves for no image.
            int imageId = storageImage == null ? 0 : storageImage.id;

            resultsRanking.updateTemplateBackgroundImageId(imageId);
        }

        /// <summary>
        /// Clears the chosen background image: the Tag is emptied, the add-image icon is shown
        /// again and id 0 is sent to the preview.
        /// </summary>
        private void removeBtnClick(object sender, RoutedEventArgs e)
        {
            // With the Tag null, Submit_Button_Click saves id 0 and clicking the label opens no
            // folder.
            this.templateBackgroundImageId.Tag = null;
            this.templateBackgroundImageId.Background = new ImageBrush
            {
                ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage),
                Stretch = Stretch.Uniform
            };

            int imageId = 0;
            resultsRanking.updateTemplateBackgroundImageId(imageId);
        }

        /// <summary>
        /// Opens the folder holding the chosen background image; with no image in the Tag the click
        /// does nothing.
        /// </summary>
        private void url_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //获取当前这行的图片
            StorageImage storageImage = null;
            object tag = this.templateBackgroundImageId.Tag;
            if (tag == null) return;
            storageImage = (StorageImage)tag;

            // The stored url is relative to the project, so the project path is prefixed before
            // taking its directory.
            string fullPath = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            //获取文件目录
            string folder = FileUtil.getDirectory(fullPath + storageImage.url);
            //打开文件
            FileUtil.openFile(folder);
        }

        /// <summary>
        /// The alignment sent is the selected item's Tag: 0 left, 1 centre, 2 right. An item
        /// without a Tag counts as 0.
        /// </summary>
        private void fontTextAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e, string fieldname)
        {
            ComboBox element = (ComboBox)sender;

            ComboBoxItem comboBoxItem = (ComboBoxItem)element.SelectedItem;

            // SelectedItem is null while nothing is selected, and in that case nothing is sent to
            // the element.
            if (comboBoxItem == null)
                return;

            object tag = comboBoxItem.Tag;
            int value = 0;
            if (tag != null)
            {
                // Tags written as strings in XAML, such as "2", convert to 2 here just as numeric
                // Tags do.
                value = Convert.ToInt32(tag);
            }

            resultsRanking.updateTextBlockFontTextAlignment(value, fieldname);
        }

        /// <summary>
        /// Marks every entry whose Tag equals the stored alignment as selected. Convert.ToInt32
        /// turns a missing Tag into 0, so an entry without a Tag is selected when the stored
        /// alignment is 0.
        /// </summary>
        private void initfontTextAlignmentCombox(ComboBox comboBox, int currFontTextAlignment)
        {
            foreach (ComboBoxItem item in comboBox.Items)
            {
                int value = Convert.ToInt32(item.Tag);

                if (value == currFontTextAlignment)
                {
                    // Runs before the loaders attach fontTextAlignment_SelectionChanged, so the
                    // selection made here is not sent to the element.
                    item.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Runs on every close. After Submit_Button_Click the field holds the saved template, so
        /// the preview matches what was stored; on a close without submit it holds the template
        /// read at opening, which replaces the live edits.
        /// </summary>
        private void This_Close(object sender, EventArgs e)
        {
            // Writes the DControl read in the constructor back into the element's Tag.
            currElement.Tag = currDControl;

            // The replay mirrors the loaders: row settings first, then the ranking, head image,
            // realname, startTime, takeTime and score items, each through the same update method
            // its live handler uses.
            resultsRanking.updateTemplateWidth(resultsRankingTemplate.templateWidth);
            resultsRanking.updateTemplateHeight(resultsRankingTemplate.templateHeight);
            resultsRanking.updateTemplateBackgroundImageId(resultsRankingTemplate.templateBackgroundImageId);
            resultsRanking.updateIsShowTextBlock(resultsRankingTemplate.isShowRanking, "ranking");
            resultsRanking.updateTextBlockContent(resultsRankingTemplate.rankingContent, "ranking");
            resultsRanking.updateTextBlockWidth(resultsRankingTemplate.rankingWidth, "ranking");
            resultsRanking.updateTextBlockHeight(resultsRankingTemplate.rankingHeight, "ranking");
            resultsRanking.updateTextBlockLeft(resultsRankingTemplate.rankingLeft, "ranking");
            resultsRanking.updateTextBlockTop(resultsRankingTemplate.rankingTop, "ranking");
            resultsRanking.updateTextBlockFontSize(resultsRankingTemplate.rankingFontSize, "ranking");
            resultsRanking.updateTextBlockFontColor(resultsRankingTemplate.rankingFontColor, "ranking");
            resultsRanking.updateTextBlockFontFamily(resultsRankingTemplate.rankingFontFamily, "ranking");
            resultsRanking.updateTextBlockFontLineHeight(resultsRankingTemplate.rankingFontLineHeight, "ranking");
            resultsRanking.updateTextBlockFontWeight(resultsRankingTemplate.rankingFontWeight, "ranking");
            resultsRanking.updateTextBlockFontTextAlignment(resultsRankingTemplate.rankingFontTextAlignment, "ranking");

            // 头像
            resultsRanking.updateIsShowHeadimg(resultsRankingTemplate.isShowHeadimg, "headimg");
            // The head image replays through its own update methods with "headimg", as
            // radius_TextChanged and the other numeric handlers do.
            resultsRanking.updateHeadimgWidth(resultsRankingTemplate.headimgWidth, "headimg");
            resultsRanking.updateHeadimgHeight(resultsRankingTemplate.headimgHeight, "headimg");
            resultsRanking.updateHeadimgLeft(resultsRankingTemplate.headimgLeft, "headimg");
            resultsRanking.updateHeadimgTop(resultsRankingTemplate.headimgTop, "headimg");
            resultsRanking.updateHeadimgRadius(resultsRankingTemplate.headimgRadius, "headimg");

            // 真实姓名
            resultsRanking.updateIsShowTextBlock(resultsRankingTemplate.isShowRealname, "realname");
            resultsRanking.updateTextBlockContent(resultsRankingTemplate.realnameContent, "realname");
            resultsRanking.updateTextBlockWidth(resultsRankingTemplate.realnameWidth, "realname");
            resultsRanking.updateTextBlockHeight(resultsRankingTemplate.realnameHeight, "realname");
            resultsRanking.updateTextBlockLeft(resultsRankingTemplate.realnameLeft, "realname");
            resultsRanking.updateTextBlockTop(resultsRankingTemplate.realnameTop, "realname");
            resultsRanking.updateTextBlockFontSize(resultsRankingTemplate.realnameFontSize, "realname");
            resultsRanking.updateTextBlockFontColor(resultsRankingTemplate.realnameFontColor, "realname");
            resultsRanking.updateTextBlockFontFamily(resultsRankingTemplate.realnameFontFamily, "realname");
            resultsRanking.updateTextBlockFontLineHeight(resultsRankingTemplate.realnameFontLineHeight, "realname");
            resultsRanking.updateTextBlockFontWeight(resultsRankingTemplate.realnameFontWeight, "realname");
            resultsRanking.updateTextBlockFontTextAlignment(resultsRankingTemplate.realnameFontTextAlignment, "realname");

            // 开始时间
            resultsRanking.updateIsShowTextBlock(resultsRankingTemplate.isShowStartTime, "startTime");
            resultsRanking.updateTextBlockContent(resultsRankingTemplate.startTimeContent, "startTime");
            resultsRanking.updateTextBlockWidth(resultsRankingTemplate.startTimeWidth, "startTime");
            resultsRanking.updateTextBlockHeight(resultsRankingTemplate.startTimeHeight, "startTime");
            resultsRanking.updateTextBlockLeft(resultsRankingTemplate.startTimeLeft, "startTime");
            resultsRanking.updateTextBlockTop(resultsRankingTemplate.startTimeTop, "startTime");
            resultsRanking.updateTextBlockFontSize(resultsRankingTemplate.startTimeFontSize, "startTime");
            resultsRanking.updateTextBlockFontColor(resultsRankingTemplate.startTimeFontColor, "startTime");
            resultsRanking.updateTextBlockFontFamily(resultsRankingTemplate.startTimeFontFamily, "startTime");
            resultsRanking.updateTextBlockFontLineHeight(resultsRankingTemplate.startTimeFontLineHeight, "startTime");
            resultsRanking.updateTextBlockFontWeight(resultsRankingTemplate.startTimeFontWeight, "startTime");
            resultsRanking.updateTextBlockFontTextAlignment(resultsRankingTemplate.startTimeFontTextAlignment, "startTime");

            // 用时
            resultsRanking.updateIsShowTextBlock(resultsRankingTemplate.isShowTakeTime, "takeTime");
            resultsRanking.updateTextBlockContent(resultsRankingTemplate.takeTimeContent, "takeTime");
            resultsRanking.updateTextBlockWidth(resultsRankingTemplate.takeTimeWidth, "takeTime");
            resultsRanking.updateTextBlockHeight(resultsRankingTemplate.takeTimeHeight, "takeTime");
            resultsRanking.updateTextBlockLeft(resultsRankingTemplate.takeTimeLeft, "takeTime");
            resultsRanking.updateTextBlockTop(resultsRankingTemplate.takeTimeTop, "takeTime");
            resultsRanking.updateTextBlockFontSize(resultsRankingTemplate.takeTimeFontSize, "takeTime");
            resultsRanking.updateTextBlockFontColor(resultsRankingTemplate.takeTimeFontColor, "takeTime");
            resultsRanking.updateTextBlockFontFamily(resultsRankingTemplate.takeTimeFontFamily, "takeTime");
            resultsRanking.updateTextBlockFontLineHeight(resultsRankingTemplate.takeTimeFontLineHeight, "takeTime");
            resultsRanking.updateTextBlockFontWeight(resultsRankingTemplate.takeTimeFontWeight, "takeTime");
            resultsRanking.updateTextBlockFontTextAlignment(resultsRankingTemplate.takeTimeFontTextAlignment, "takeTime");

            // 成绩
            resultsRanking.updateIsShowTextBlock(resultsRankingTemplate.isShowScore, "score");
            resultsRanking.updateTextBlockContent(resultsRankingTemplate.scoreContent, "score");
            resultsRanking.updateTextBlockWidth(resultsRankingTemplate.scoreWidth, "score");
            resultsRanking.updateTextBlockHeight(resultsRankingTemplate.scoreHeight, "score");
            resultsRanking.updateTextBlockLeft(resultsRankingTemplate.scoreLeft, "score");
            resultsRanking.updateTextBlockTop(resultsRankingTemplate.scoreTop, "score");
            resultsRanking.updateTextBlockFontSize(resultsRankingTemplate.scoreFontSize, "score");
            resultsRanking.updateTextBlockFontColor(resultsRankingTemplate.scoreFontColor, "score");
            resultsRanking.updateTextBlockFontFamily(resultsRankingTemplate.scoreFontFamily, "score");
            resultsRanking.updateTextBlockFontLineHeight(resultsRankingTemplate.scoreFontLineHeight, "score");
            resultsRanking.updateTextBlockFontWeight(resultsRankingTemplate.scoreFontWeight, "score");
            resultsRanking.updateTextBlockFontTextAlignment(resultsRankingTemplate.scoreFontTextAlignment, "score");
        }

        /// <summary>
        /// Maps the checkbox to the two strings the template stores: checked sends "Bold",
        /// unchecked sends "Normal".
        /// </summary>
        private void fontWeight_Checked(object sender, RoutedEventArgs e, string fieldname)
        {
            CheckBox element = (CheckBox)sender;
            bool value = (bool)element.IsChecked;

            string item = "Normal";
            if (value)
                item = "Bold";

            resultsRanking.updateTextBlockFontWeight(item, fieldname);
        }

        /// <summary>
        /// Reads the line height from the chosen entry's text; for example "30像素" loses its suffix
        /// and parses to 30.
        /// </summary>
        private void fontLineHeight_SelectionChanged(object sender, SelectionChangedEventArgs e, string fieldname)
        {
            ComboBox element = (ComboBox)sender;
            // With no SelectedValuePath, SelectedValue is the selected ComboBoxItem itself; null
            // means nothing is selected and nothing is sent.
            object selectedItem = element.SelectedValue;
            if (selectedItem == null) return;

            ComboBoxItem item = (ComboBoxItem)selectedItem;

            string fontLineHeightValue = item.Content.ToString();

            // Fallback when the text lacks the 像素 suffix or the number cannot be parsed, so "30"
            // and "x像素" both send 24.
            int lineHeight = 24;

            if (fontLineHeightValue != null)
            {
                if (fontLineHeightValue.EndsWith("像素"))
                {
                    fontLineHeightValue = fontLineHeightValue.Replace("像素", "");
                    // A parse failure is swallowed, so the fallback of 24 stays and is sent.
                    try
                    {
                        lineHeight = int.Parse(fontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            resultsRanking.updateTextBlockFontLineHeight(lineHeight, fieldname);
        }

        /// <summary>
        /// Sends the chosen entry's text as the family name; initFontFamily puts the same name into
        /// both Content and Tag.
        /// </summary>
        private void fontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e, string fieldname)
        {
            ComboBox element = (ComboBox)sender;
            object selectedItem = element.SelectedValue;
            if (selectedItem == null) return;

            ComboBoxItem item = (ComboBoxItem)selectedItem;

            string fontFamilyValue = item.Content.ToString();

            resultsRanking.updateTextBlockFontFamily(fontFamilyValue, fieldname);
        }

        /// <summary>
        /// Same parsing as fontLineHeight_SelectionChanged: "18像素" sends 18, while text without the
        /// suffix or with no number sends 24.
        /// </summary>
        private void fontSize_SelectionChanged(object sender, RoutedEventArgs e, string fieldname)
        {
            ComboBox element = (ComboBox)sender;
            object selectedItem = element.SelectedValue;
            if (selectedItem == null) return;

            ComboBoxItem item = (ComboBoxItem)selectedItem;

            string fontSizeValue = item.Content.ToString();

            int size = 24;

            if (fontSizeValue != null)
            {
                if (fontSizeValue.EndsWith("像素"))
                {
                    fontSizeValue = fontSizeValue.Replace("像素", "");
                    try
                    {
                        size = int.Parse(fontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            resultsRanking.updateTextBlockFontSize(size, fieldname);
        }

        /// <summary>
        /// Checks the form from top to bottom and stops at the first problem with a message box, so
        /// nothing is saved until every checked field holds an integer.
        /// </summary>
        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(templateWidth.Text))
            {
                MessageBox.Show("请填写一列宽度；");
                return;
            }

            if (!DataUtil.isInt(templateWidth.Text.ToString()))
            {
                MessageBox.Show("一列宽度必须是整数；");
                return;
            }

            // Validation follows the sections in order: row size, ranking, head image, realname,
            // startTime, takeTime, then score.
            if (string.IsNullOrWhiteSpace(templateHeight.Text.ToString()))
            {
                MessageBox.Show("请填写一列高度；");
                return;
            }

            if (!DataUtil.isInt(templateHeight.Text.ToString()))
            {
                MessageBox.Show("一列高度必须是整数；");
                return;
            }

            // Placeholder text is required only when the item is shown, so a hidden item may keep
            // an empty content.
            bool rankingIsShow = (bool)isShowRanking.IsChecked;
            if (rankingIsShow)
            {

                if (string.IsNullOrWhiteSpace(rankingContent.Text))
                {
                    MessageBox.Show("请填写名次占位符；");
                    return;
                }
            }


            // Place and size are required whether or not the item is shown, because each one is
            // parsed with int.Parse when the template is written.
            if (string.IsNullOrWhiteSpace(rankingWidth.Text))
            {
                MessageBox.Show("请填写页面名称宽度；");
                return;
            }

            if (!DataUtil.isInt(rankingWidth.Text.ToString()))
            {
                MessageBox.Show("页面名称宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(rankingHeight.Text.ToString()))
            {
                MessageBox.Show("请填写页面名称高度；");
                return;
            }

            if (!DataUtil.isInt(rankingHeight.Text.ToString()))
            {
                MessageBox.Show("页面名称高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(rankingLeft.Text.ToString()))
            {
                MessageBox.Show("请填写页面名称左边距；");
                return;
            }

            if (!DataUtil.isInt(rankingLeft.Text.ToString()))
            {
                MessageBox.Show("页面名称左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(rankingTop.Text.ToString()))
            {
                MessageBox.Show("请填写页面名称上边距；");
                return;
            }

            if (!DataUtil.isInt(rankingTop.Text.ToString()))
            {
                MessageBox.Show("页面名称上边距请填写整数；");
                return;
            }

            // Font values are read from the controls' Text and not validated; unparsable text
            // falls back to 24, the same default the live handlers use.
            string rankingFontSizeValue = rankingFontSize.Text;
            int rankingFontSizeC = 24;

            if (rankingFontSizeValue != null)
            {
                if (rankingFontSizeValue.EndsWith("像素"))
                {
                    rankingFontSizeValue = rankingFontSizeValue.Replace("像素", "");
                    try
                    {
                        rankingFontSizeC = int.Parse(rankingFontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // The colour comes from the swatch's Tag, which the loader and fontColor_Click keep as
            // a hex code; a missing or blank Tag falls back to "ff000000".
            object rankingFontColorTag = rankingFontColor.Tag;
            string rankingFontColorValue = "ff000000";
            if (rankingFontColorTag != null)
            {
                string rankingFontColorTemp = rankingFontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(rankingFontColorTemp))
                {
                    rankingFontColorValue = rankingFontColorTemp;
                }
            }

            // The font family is saved as whatever text the combo box shows, without a check
            // against the list.
            string rankingFontFamilyValue = rankingFontFamily.Text;

            string rankingFontLineHeightValue = rankingFontLineHeight.Text;
            int rankingFontLineHeightC = 24;

            if (rankingFontLineHeightValue != null)
            {
                if (rankingFontLineHeightValue.EndsWith("像素"))
                {
                    rankingFontLineHeightValue = rankingFontLineHeightValue.Replace("像素", "");
                    try
                    {
                        rankingFontLineHeightC = int.Parse(rankingFontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Bold is stored as the string "Bold", otherwise "Normal", the same pair the loaders
            // test for.
            string rankingFontWeightValue = "Normal";
            if ((bool)rankingFontWeight.IsChecked)
            {
                rankingFontWeightValue = "Bold";
            }

            // Alignment is 0 when nothing is selected or the entry has no Tag, otherwise the
            // entry's Tag as an integer.
            int rankingFontTextAlignValue = 0;
            ComboBoxItem rankingFontTextAlignSelectedItem = (ComboBoxItem)rankingFontTextAlignment.SelectedItem;
            if (rankingFontTextAlignSelectedItem != null)
            {
                if (rankingFontTextAlignSelectedItem.Tag != null)
                {
                    rankingFontTextAlignValue = Convert.ToInt32(rankingFontTextAlignSelectedItem.Tag);
                }
            }

            // The head image has no content or font, so only its size, place and radius are
            // checked.
            if (string.IsNullOrWhiteSpace(headimgWidth.Text))
            {
                MessageBox.Show("请填写头像宽度；");
                return;
            }

            if (!DataUtil.isInt(headimgWidth.Text.ToString()))
            {
                MessageBox.Show("头像宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(headimgHeight.Text.ToString()))
            {
                MessageBox.Show("请填写头像高度；");
                return;
            }

            if (!DataUtil.isInt(headimgHeight.Text.ToString()))
            {
                MessageBox.Show("头像高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(headimgLeft.Text.ToString()))
            {
                MessageBox.Show("请填写头像左边距；");
                return;
            }

            if (!DataUtil.isInt(headimgLeft.Text.ToString()))
            {
                MessageBox.Show("头像左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(headimgTop.Text.ToString()))
            {
                MessageBox.Show("请填写头像上边距；");
                return;
            }

            if (!DataUtil.isInt(headimgTop.Text.ToString()))
            {
                MessageBox.Show("头像上边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(headimgRadius.Text.ToString()))
            {
                MessageBox.Show("请填写头像圆角；");
                return;
            }

            if (!DataUtil.isInt(headimgRadius.Text.ToString()))
            {
                MessageBox.Show("头像圆角请填写整数；");
                return;
            }

            // Realname goes through the same checks and font reading as the ranking item.
            bool realnameIsShow = (bool)isShowRealname.IsChecked;
            if (realnameIsShow)
            {

                if (string.IsNullOrWhiteSpace(realnameContent.Text))
                {
                    MessageBox.Show("请填写日期占位符；");
                    return;
                }
            }


            if (string.IsNullOrWhiteSpace(realnameWidth.Text))
            {
                MessageBox.Show("请填写日期宽度；");
                return;
            }

            if (!DataUtil.isInt(realnameWidth.Text.ToString()))
            {
                MessageBox.Show("日期宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(realnameHeight.Text.ToString()))
            {
                MessageBox.Show("请填写日期高度；");
                return;
            }

            if (!DataUtil.isInt(realnameHeight.Text.ToString()))
            {
                MessageBox.Show("日期高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(realnameLeft.Text.ToString()))
            {
                MessageBox.Show("请填写日期左边距；");
                return;
            }

            if (!DataUtil.isInt(realnameLeft.Text.ToString()))
            {
                MessageBox.Show("日期左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(realnameTop.Text.ToString()))
            {
                MessageBox.Show("请填写日期上边距；");
                return;
            }

            if (!DataUtil.isInt(realnameTop.Text.ToString()))
            {
                MessageBox.Show("日期上边距请填写整数；");
                return;
            }

            string realnameFontSizeValue = realnameFontSize.Text;
            int realnameFontSizeC = 24;

            if (realnameFontSizeValue != null)
            {
                if (realnameFontSizeValue.EndsWith("像素"))
                {
                    realnameFontSizeValue = realnameFontSizeValue.Replace("像素", "");
                    try
                    {
                        realnameFontSizeC = int.Parse(realnameFontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            object realnameFontColorTag = realnameFontColor.Tag;
            string realnameFontColorValue = "ff000000";
            if (realnameFontColorTag != null)
            {
                string realnameFontColorTemp = realnameFontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(realnameFontColorTemp))
                {
                    realnameFontColorValue = realnameFontColorTemp;
                }
            }

            string realnameFontFamilyValue = realnameFontFamily.Text;

            string realnameFontLineHeightValue = realnameFontLineHeight.Text;
            int realnameFontLineHeightC = 24;

            if (realnameFontLineHeightValue != null)
            {
                if (realnameFontLineHeightValue.EndsWith("像素"))
                {
                    realnameFontLineHeightValue = realnameFontLineHeightValue.Replace("像素", "");
                    try
                    {
                        realnameFontLineHeightC = int.Parse(realnameFontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            string realnameFontWeightValue = "Normal";
            if ((bool)realnameFontWeight.IsChecked)
            {
                realnameFontWeightValue = "Bold";
            }

            int realnameFontTextAlignValue = 0;
            ComboBoxItem realnameFontTextAlignSelectedItem = (ComboBoxItem)realnameFontTextAlignment.SelectedItem;
            if (realnameFontTextAlignSelectedItem != null)
            {
                if (realnameFontTextAlignSelectedItem.Tag != null)
                {
                    realnameFontTextAlignValue = Convert.ToInt32(realnameFontTextAlignSelectedItem.Tag);
                }
            }

            // startTime is checked and read the same way as the ranking item.
            bool startTimeIsShow = (bool)isShowStartTime.IsChecked;
            if (startTimeIsShow)
            {

                if (string.IsNullOrWhiteSpace(startTimeContent.Text))
                {
                    MessageBox.Show("请填写描述占位符；");
                    return;
                }
            }


            if (string.IsNullOrWhiteSpace(startTimeWidth.Text))
            {
                MessageBox.Show("请填写描述宽度；");
                return;
            }

            if (!DataUtil.isInt(startTimeWidth.Text.ToString()))
            {
                MessageBox.Show("描述宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(startTimeHeight.Text.ToString()))
            {
                MessageBox.Show("请填写描述高度；");
                return;
            }

            if (!DataUtil.isInt(startTimeHeight.Text.ToString()))
            {
                MessageBox.Show("描述高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(startTimeLeft.Text.ToString()))
            {
                MessageBox.Show("请填写描述左边距；");
                return;
            }

            if (!DataUtil.isInt(startTimeLeft.Text.ToString()))
            {
                MessageBox.Show("描述左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(startTimeTop.Text.ToString()))
            {
                MessageBox.Show("请填写描述上边距；");
                return;
            }

            if (!DataUtil.isInt(startTimeTop.Text.ToString()))
            {
                MessageBox.Show("描述上边距请填写整数；");
                return;
            }

            string startTimeFontSizeValue = startTimeFontSize.Text;
            int startTimeFontSizeC = 24;

            if (startTimeFontSizeValue != null)
            {
                if (startTimeFontSizeValue.EndsWith("像素"))
                {
                    startTimeFontSizeValue = startTimeFontSizeValue.Replace("像素", "");
                    try
                    {
                        startTimeFontSizeC = int.Parse(startTimeFontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            object startTimeFontColorTag = startTimeFontColor.Tag;
            string startTimeFontColorValue = "ff000000";
            if (startTimeFontColorTag != null)
            {
                string startTimeFontColorTemp = startTimeFontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(startTimeFontColorTemp))
                {
                    startTimeFontColorValue = startTimeFontColorTemp;
                }
            }

            string startTimeFontFamilyValue = startTimeFontFamily.Text;

            string startTimeFontLineHeightValue = startTimeFontLineHeight.Text;
            int startTimeFontLineHeightC = 24;

            if (startTimeFontLineHeightValue != null)
            {
                if (startTimeFontLineHeightValue.EndsWith("像素"))
                {
                    startTimeFontLineHeightValue = startTimeFontLineHeightValue.Replace("像素", "");
                    try
                    {
                        startTimeFontLineHeightC = int.Parse(startTimeFontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            string startTimeFontWeightValue = "Normal";
            if ((bool)startTimeFontWeight.IsChecked)
            {
                startTimeFontWeightValue = "Bold";
            }

            int startTimeFontTextAlignValue = 0;
            ComboBoxItem startTimeFontTextAlignSelectedItem = (ComboBoxItem)startTimeFontTextAlignment.SelectedItem;
            if (startTimeFontTextAlignSelectedItem != null)
            {
                if (startTimeFontTextAlignSelectedItem.Tag != null)
                {
                    startTimeFontTextAlignValue = Convert.ToInt32(startTimeFontTextAlignSelectedItem.Tag);
                }
            }

            // takeTime is checked and read the same way as the ranking item.
            bool takeTimeIsShow = (bool)isShowTakeTime.IsChecked;
            if (takeTimeIsShow)
            {

                if (string.IsNullOrWhiteSpace(takeTimeContent.Text))
                {
                    MessageBox.Show("请填写描述占位符；");
                    return;
                }
            }


            if (string.IsNullOrWhiteSpace(takeTimeWidth.Text))
            {
                MessageBox.Show("请填写描述宽度；");
                return;
            }

            if (!DataUtil.isInt(takeTimeWidth.Text.ToString()))
            {
                MessageBox.Show("描述宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(takeTimeHeight.Text.ToString()))
            {
                MessageBox.Show("请填写描述高度；");
                return;
            }

            if (!DataUtil.isInt(takeTimeHeight.Text.ToString()))
            {
                MessageBox.Show("描述高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(takeTimeLeft.Text.ToString()))
            {
                MessageBox.Show("请填写描述左边距；");
                return;
            }

            if (!DataUtil.isInt(takeTimeLeft.Text.ToString()))
            {
                MessageBox.Show("描述左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(takeTimeTop.Text.ToString()))
            {
                MessageBox.Show("请填写描述上边距；");
                return;
            }

            if (!DataUtil.isInt(takeTimeTop.Text.ToString()))
            {
                MessageBox.Show("描述上边距请填写整数；");
                return;
            }

            string takeTimeFontSizeValue = takeTimeFontSize.Text;
            int takeTimeFontSizeC = 24;

            if (takeTimeFontSizeValue != null)
            {
                if (takeTimeFontSizeValue.EndsWith("像素"))
                {
                    takeTimeFontSizeValue = takeTimeFontSizeValue.Replace("像素", "");
                    try
                    {
                        takeTimeFontSizeC = int.Parse(takeTimeFontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            object takeTimeFontColorTag = takeTimeFontColor.Tag;
            string takeTimeFontColorValue = "ff000000";
            if (takeTimeFontColorTag != null)
            {
                string takeTimeFontColorTemp = takeTimeFontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(takeTimeFontColorTemp))
                {
                    takeTimeFontColorValue = takeTimeFontColorTemp;
                }
            }

            string takeTimeFontFamilyValue = takeTimeFontFamily.Text;

            string takeTimeFontLineHeightValue = takeTimeFontLineHeight.Text;
            int takeTimeFontLineHeightC = 24;

            if (takeTimeFontLineHeightValue != null)
            {
                if (takeTimeFontLineHeightValue.EndsWith("像素"))
                {
                    takeTimeFontLineHeightValue = takeTimeFontLineHeightValue.Replace("像素", "");
                    try
                    {
                        takeTimeFontLineHeightC = int.Parse(takeTimeFontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            string takeTimeFontWeightValue = "Normal";
            if ((bool)takeTimeFontWeight.IsChecked)
            {
                takeTimeFontWeightValue = "Bold";
            }

            int takeTimeFontTextAlignValue = 0;
            ComboBoxItem takeTimeFontTextAlignSelectedItem = (ComboBoxItem)takeTimeFontTextAlignment.SelectedItem;
            if (takeTimeFontTextAlignSelectedItem != null)
            {
                if (takeTimeFontTextAlignSelectedItem.Tag != null)
                {
                    takeTimeFontTextAlignValue = Convert.ToInt32(takeTimeFontTextAlignSelectedItem.Tag);
                }
            }


            // The score's place and size are checked like the other items' before they are parsed.
            if (string.IsNullOrWhiteSpace(scoreWidth.Text))
            {
                MessageBox.Show("请填写成绩宽度；");
                return;
            }

            if (!DataUtil.isInt(scoreWidth.Text.ToString()))
            {
                MessageBox.Show("成绩宽度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(scoreHeight.Text))
            {
                MessageBox.Show("请填写成绩高度；");
                return;
            }

            if (!DataUtil.isInt(scoreHeight.Text.ToString()))
            {
                MessageBox.Show("成绩高度必须是整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(scoreLeft.Text))
            {
                MessageBox.Show("请填写成绩左边距；");
                return;
            }

            if (!DataUtil.isInt(scoreLeft.Text.ToString()))
            {
                MessageBox.Show("成绩左边距请填写整数；");
                return;
            }

            if (string.IsNullOrWhiteSpace(scoreTop.Text))
            {
                MessageBox.Show("请填写成绩上边距；");
                return;
            }

            if (!DataUtil.isInt(scoreTop.Text.ToString()))
            {
                MessageBox.Show("成绩上边距请填写整数；");
                return;
            }

            // The score's font values are read the same way as the other text items'.
            string scoreFontSizeValue = scoreFontSize.Text;
            int scoreFontSizeC = 24;

            if (scoreFontSizeValue != null)
            {
                if (scoreFontSizeValue.EndsWith("像素"))
                {
                    scoreFontSizeValue = scoreFontSizeValue.Replace("像素", "");
                    try
                    {
                        scoreFontSizeC = int.Parse(scoreFontSizeValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            object scoreFontColorTag = scoreFontColor.Tag;
            string scoreFontColorValue = "ff000000";
            if (scoreFontColorTag != null)
            {
                string scoreFontColorTemp = scoreFontColorTag.ToString();
                if (!string.IsNullOrWhiteSpace(scoreFontColorTemp))
                {
                    scoreFontColorValue = scoreFontColorTemp;
                }
            }

            string scoreFontFamilyValue = scoreFontFamily.Text;

            string scoreFontLineHeightValue = scoreFontLineHeight.Text;
            int scoreFontLineHeightC = 24;

            if (scoreFontLineHeightValue != null)
            {
                if (scoreFontLineHeightValue.EndsWith("像素"))
                {
                    scoreFontLineHeightValue = scoreFontLineHeightValue.Replace("像素", "");
                    try
                    {
                        scoreFontLineHeightC = int.Parse(scoreFontLineHeightValue);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            string scoreFontWeightValue = "Normal";
            if ((bool)scoreFontWeight.IsChecked)
            {
                scoreFontWeightValue = "Bold";
            }

            int scoreFontTextAlignValue = 0;
            ComboBoxItem scoreFontTextAlignSelectedItem = (ComboBoxItem)scoreFontTextAlignment.SelectedItem;
            if (scoreFontTextAlignSelectedItem != null)
            {
                if (scoreFontTextAlignSelectedItem.Tag != null)
                {
                    scoreFontTextAlignValue = Convert.ToInt32(scoreFontTextAlignSelectedItem.Tag);
                }
            }


            // The template is read again from storage by the DControl id, and this local name
            // shadows the field, which is reached as this.resultsRankingTemplate. Every value
            // below overwrites the copy just read.
            ResultsRankingTemplate resultsRankingTemplate = resultsRankingTemplateBll.get(this.resultsRankingTemplate.dControlId);
            // int.Parse runs only on texts that passed DataUtil.isInt above; the font values reuse
            // the numbers already parsed.
            resultsRankingTemplate.templateWidth = int.Parse(templateWidth.Text);
            resultsRankingTemplate.templateHeight = int.Parse(templateHeight.Text);
            StorageImage storageImage = null;
            object tag = this.templateBackgroundImageId.Tag;
            if (tag != null)
            {
                storageImage = (StorageImage)tag;
            }
            // No image in the button's Tag is saved as id 0.
            resultsRankingTemplate.templateBackgroundImageId = storageImage == null ? 0 : storageImage.id;

            // The cast needs IsChecked to be true or false, as in isShow_SelectionChanged.
            resultsRankingTemplate.isShowRanking = (bool)isShowRanking.IsChecked;
            resultsRankingTemplate.rankingContent = rankingContent.Text;
            resultsRankingTemplate.rankingWidth = int.Parse(rankingWidth.Text);
            resultsRankingTemplate.rankingHeight = int.Parse(rankingHeight.Text);
            resultsRankingTemplate.rankingLeft = int.Parse(rankingLeft.Text);
            resultsRankingTemplate.rankingTop = int.Parse(rankingTop.Text);
            resultsRankingTemplate.rankingFontSize = rankingFontSizeC;
            resultsRankingTemplate.rankingFontColor = rankingFontColorValue;
            resultsRankingTemplate.rankingFontFamily = rankingFontFamilyValue;
            resultsRankingTemplate.rankingFontLineHeight = rankingFontLineHeightC;
            resultsRankingTemplate.rankingFontWeight = rankingFontWeightValue;
            resultsRankingTemplate.rankingFontTextAlignment = rankingFontTextAlignValue;

            // 头像
            resultsRankingTemplate.isShowHeadimg = (bool)isShowHeadimg.IsChecked;
            resultsRankingTemplate.headimgWidth = int.Parse(headimgWidth.Text);
            resultsRankingTemplate.headimgHeight = int.Parse(headimgHeight.Text);
            resultsRankingTemplate.headimgLeft = int.Parse(headimgLeft.Text);
            resultsRankingTemplate.headimgTop = int.Parse(headimgTop.Text);
            resultsRankingTemplate.headimgRadius = int.Parse(headimgRadius.Text);

            // 真实姓名
            resultsRankingTemplate.isShowRealname = (bool)isShowRealname.IsChecked;
            resultsRankingTemplate.realnameContent = realnameContent.Text;
            resultsRankingTemplate.realnameWidth = int.Parse(realnameWidth.Text);
            resultsRankingTemplate.realnameHeight = int.Parse(realnameHeight.Text);
            resultsRankingTemplate.realnameLeft = int.Parse(realnameLeft.Text);
            resultsRankingTemplate.realnameTop = int.Parse(realnameTop.Text);
            resultsRankingTemplate.realnameFontSize = realnameFontSizeC;
            resultsRankingTemplate.realnameFontColor = realnameFontColorValue;
            resultsRankingTemplate.realnameFontFamily = realnameFontFamilyValue;
            resultsRankingTemplate.realnameFontLineHeight = realnameFontLineHeightC;
            resultsRankingTemplate.realnameFontWeight = realnameFontWeightValue;
            resultsRankingTemplate.realnameFontTextAlignment = realnameFontTextAlignValue;

            // 开始时间
            resultsRankingTemplate.isShowStartTime = (bool)isShowStartTime.IsChecked;
            resultsRankingTemplate.startTimeContent = startTimeContent.Text;
            resultsRankingTemplate.startTimeWidth = int.Parse(startTimeWidth.Text);
            resultsRankingTemplate.startTimeHeight = int.Parse(startTimeHeight.Text);
            resultsRankingTemplate.startTimeLeft = int.Parse(startTimeLeft.Text);
            resultsRankingTemplate.startTimeTop = int.Parse(startTimeTop.Text);
            resultsRankingTemplate.startTimeFontSize = startTimeFontSizeC;
            resultsRankingTemplate.startTimeFontColor = startTimeFontColorValue;
            resultsRankingTemplate.startTimeFontFamily = startTimeFontFamilyValue;
            resultsRankingTemplate.startTimeFontLineHeight = startTimeFontLineHeightC;
            resultsRankingTemplate.startTimeFontWeight = startTimeFontWeightValue;
            resultsRankingTemplate.startTimeFontTextAlignment = startTimeFontTextAlignValue;

            // 用时
            resultsRankingTemplate.isShowTakeTime = (bool)isShowTakeTime.IsChecked;
            resultsRankingTemplate.takeTimeContent = takeTimeContent.Text;
            resultsRankingTemplate.takeTimeWidth = int.Parse(takeTimeWidth.Text);
            resultsRankingTemplate.takeTimeHeight = int.Parse(takeTimeHeight.Text);
            resultsRankingTemplate.takeTimeLeft = int.Parse(takeTimeLeft.Text);
            resultsRankingTemplate.takeTimeTop = int.Parse(takeTimeTop.Text);
            resultsRankingTemplate.takeTimeFontSize = takeTimeFontSizeC;
            resultsRankingTemplate.takeTimeFontColor = takeTimeFontColorValue;
            resultsRankingTemplate.takeTimeFontFamily = takeTimeFontFamilyValue;
            resultsRankingTemplate.takeTimeFontLineHeight = takeTimeFontLineHeightC;
            resultsRankingTemplate.takeTimeFontWeight = takeTimeFontWeightValue;
            resultsRankingTemplate.takeTimeFontTextAlignment = takeTimeFontTextAlignValue;

            // 成绩
            resultsRankingTemplate.isShowScore = (bool)isShowScore.IsChecked;
            resultsRankingTemplate.scoreContent = scoreContent.Text;
            resultsRankingTemplate.scoreWidth = int.Parse(scoreWidth.Text);
            resultsRankingTemplate.scoreHeight = int.Parse(scoreHeight.Text);
            resultsRankingTemplate.scoreLeft = int.Parse(scoreLeft.Text);
            resultsRankingTemplate.scoreTop = int.Parse(scoreTop.Text);
            resultsRankingTemplate.scoreFontSize = scoreFontSizeC;
            resultsRankingTemplate.scoreFontColor = scoreFontColorValue;
            resultsRankingTemplate.scoreFontFamily = scoreFontFamilyValue;
            resultsRankingTemplate.scoreFontLineHeight = scoreFontLineHeightC;
            resultsRankingTemplate.scoreFontWeight = scoreFontWeightValue;
            resultsRankingTemplate.scoreFontTextAlignment = scoreFontTextAlignValue;

            // The whole template is written back in one call after every field is set.
            resultsRankingTemplateBll.update(resultsRankingTemplate);
            // Replacing the field makes This_Close replay the saved values when the window closes
            // below.
            this.resultsRankingTemplate = resultsRankingTemplate;

            currElement.Tag = resultsRankingTemplate;

            // Closing raises Closed, which runs This_Close with the template just saved.
            this.Close();
        }



        /// <summary>
        /// Picks a colour with the shared Windows Forms dialog and applies it to the text item
        /// named by fieldname, both in the preview and on its swatch.
        /// </summary>
        private void fontColor_Click(object sender, RoutedEventArgs e, string fieldname)
        {
            // App.colorDialog is one instance kept on App, so its options are set again on every
            // open.
            System.Windows.Forms.ColorDialog colorDialog = App.colorDialog;
            colorDialog.AllowFullOpen = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;
            // Each open starts from pink rather than from the item's current colour.
            colorDialog.Color = System.Drawing.Color.Pink;

            // Only Cancel aborts; any other result applies the chosen colour.
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            System.Drawing.Color color = colorDialog.Color;

            // Builds a six-digit code without alpha; for example R 255, G 128, B 0 gives "FF" +
            // "80" + "00" = "FF8000".
            string colorcode = toHex(color.R) + toHex(color.G) + toHex(color.B);

            // The preview is updated before the swatch; the Tag set below is what
            // Submit_Button_Click later saves.
            resultsRanking.updateTextBlockFontColor(colorcode, fieldname);

            // The five branches match the field names the five text loaders bind to this handler.
            if (fieldname == "ranking")
            {
                rankingFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorcode));
                rankingFontColor.Tag = colorcode;
            }
            else if (fieldname == "realname")
            {
                realnameFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorcode));
                realnameFontColor.Tag = colorcode;
            }
            else if (fieldname == "startTime")
            {
                startTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorcode));
                startTimeFontColor.Tag = colorcode;
            }
            else if (fieldname == "takeTime")
            {
                takeTimeFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorcode));
                takeTimeFontColor.Tag = colorcode;
            }
            else if (fieldname == "score")
            {
                scoreFontColor.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + colorcode));
                scoreFontColor.Tag = colorcode;
            }

        }


        /// <summary>
        /// Formats a colour channel as two upper-case hex digits; for example 10 gives "A", padded
        /// to "0A", and 255 gives "FF".
        /// </summary>
        public string toHex(int digit)
        {
            string result = digit.ToString("X");
            // ToString("X") adds no leading zero, so single digits are padded to keep each channel
            // two characters wide and the colour code six long.
            if (result.Length == 1)
            {
                result = "0" + result;
            }
            return result;
        }

        /// <summary>
        /// Fills a font combo box with the system's font families, Chinese-named ones first, then
        /// English-named ones, each entry holding the name in both Content and Tag. Each call
        /// appends, so it runs once per combo box.
        /// </summary>
        private void initFontFamily(ComboBox comboBox)
        {
            //获取系统字体列表
            List<String> zhFontList = new List<String>();
            List<String> enFontList = new List<String>();

            // Fonts.SystemFontFamilies lists the families installed on the machine, so the list
            // can differ between machines.
            foreach (FontFamily item in Fonts.SystemFontFamilies)
            {
                //优先级：中文 > 英文
                LanguageSpecificStringDictionary familyNames = item.FamilyNames;

                // A family with a zh-cn name is listed under that name only; its English name is
                // not added.
                if (familyNames.ContainsKey(XmlLanguage.GetLanguage("zh-cn")))
                {
                    String fontName;
                    if (familyNames.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out fontName))
                    {
                        zhFontList.Add(fontName);
                    }
                }
                else
                {
                    // Families without a zh-cn name go in under their en-us name; a family with
                    // neither name is left out.
                    String fontName;
                    if (familyNames.TryGetValue(XmlLanguage.GetLanguage("en-us"), out fontName))
                    {
                        enFontList.Add(fontName);
                    }
                }
            }

            // Chinese names are added before English ones, so they head the list.
            foreach (var item in zhFontList)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item;
                comboBoxItem.Tag = item;
                comboBox.Items.Add(comboBoxItem);
            }

            foreach (var item in enFontList)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item;
                comboBoxItem.Tag = item;
                comboBox.Items.Add(comboBoxItem);
            }
        }
    }
}
