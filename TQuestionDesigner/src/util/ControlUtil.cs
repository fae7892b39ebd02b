/*
 * Tracks whether a designer element is selected by writing a status code into its TabIndex:
 * selected writes 2 and unselected writes 1. setStatus works out the element's concrete type from
 * its Name and casts to that type before setting the value. isControl checks a Name against
 * elementNames, so a caller can test an element before passing it to selected or unselected. The
 * helpers keep no state of their own; the element itself carries its status.
 */
using Common.control;
using System.Windows;
using System.Windows.Controls;
using TQuestionDesigner.control;

namespace TQuestionDesigner.util
{
    /// <summary>
    /// Holds only static members and no state; the status lives on each element, so repeated calls
    /// overwrite it and the last one wins.
    /// </summary>
    public class ControlUtil
    {
        /// <summary>
        /// Marks fe as selected by passing status 2 to setStatus; for example, a CBook element
        /// named CBook ends with TabIndex 2.
        /// </summary>
        public static void selected(FrameworkElement fe)
        {
            setStatus(fe, 2);
        }

        /// <summary>
        /// Counterpart of selected, passing status 1; any value other than 1 or 2 can only come
        /// from calling setStatus directly.
        /// </summary>
        public static void unselected(FrameworkElement fe)
        {
            setStatus(fe, 1);
        }

        /// <summary>
        /// Dispatches on fe.Name with exact, case-sensitive string comparison. Each matched branch
        /// casts fe to the type tied to that name and writes status into TabIndex; the cast throws
        /// InvalidCastException when an element has a known name but a different type. An unknown
        /// name falls through every branch and the call does nothing. Because TabIndex also orders
        /// keyboard focus in WPF, these status values change tab order as well.
        /// </summary>
        public static void setStatus(FrameworkElement fe, int status)
        {
            // Image and TextBlock are tested in a chain of their own, ahead of the main chain; a
            // Name equal to one of them matches none of the later tests, so at most one branch
            // writes TabIndex per call.
            if (fe.Name == "Image")
            {
                // An element named Image must be a Button or derive from one; otherwise the cast
                // throws InvalidCastException before TabIndex is touched.
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TextBlock")
            {
                // An element named TextBlock is cast to TextBox, so it has to be a TextBox for its
                // status to be set.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }



            // Main chain: the first equal name ends the search, and an element whose type doesn't
            // match its listed name fails at that branch's cast.
            if (fe.Name == "Button")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Word")
            {
                // Word is the name used for CDocument elements; because name and type differ, both
                // have to be kept in step if either is renamed.
                CDocument that = (CDocument)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TurnPicture")
            {
                // TurnPicture, like most names here, is the same as the type it is cast to.
                TurnPicture that = (TurnPicture)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Marque")
            {
                // Marque, MarqueLayer and MarqueVertical each have their own branch and type, so a
                // MarqueLayer element named Marque would fail this cast.
                Marque that = (Marque)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "MarqueLayer")
            {
                MarqueLayer that = (MarqueLayer)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Video")
            {
                // The name Video is tied to the CVideo type, and VideoForm further down to
                // CVideoForm.
                CVideo that = (CVideo)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "BackButton")
            {
                // BackButton, HomeButton and the four paging names below all expect a plain Button
                // or a subclass of it.
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "HomeButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CFrame")
            {
                CFrame that = (CFrame)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Gif")
            {
                Gif that = (Gif)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CCalendar")
            {
                // CCalendar, CAudio, StarAround and CPassTime follow the same pattern: the Name
                // equals the type name and the cast must succeed.
                CCalendar that = (CCalendar)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CAudio")
            {
                CAudio that = (CAudio)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "StarAround")
            {

                StarAround that = (StarAround)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CPassTime")
            {
                CPassTime that = (CPassTime)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Pv")
            {

                // Pv is handled as a TextBox.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CList")
            {

                CList that = (CList)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "NextPageButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PreviousPageButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "HomePageButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "LastPageButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PageNum")
            {
                // PageNum, CBookPageNum and CFramePageNum are all TextBox elements, each matched
                // by its own name.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "SearchTextBox")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "SearchButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ComboBox")
            {
                // ComboBox here is the WPF ComboBox from System.Windows.Controls.
                ComboBox that = (ComboBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Model3D")
            {
                // Model3D and Wall3D are each matched by a Name equal to their type name.
                Model3D that = (Model3D)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "OnOffButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CVideoSlider")
            {
                // CVideoSlider has a branch separate from Video, so each element gets its own
                // TabIndex.
                CVideoSlider that = (CVideoSlider)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CBook")
            {
                CBook that = (CBook)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CBookPageNum")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CFramePageNum")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "MarqueVertical")
            {
                MarqueVertical that = (MarqueVertical)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Wall3D")
            {
                Wall3D that = (Wall3D)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CloneFrameworkElement")
            {
                CloneFrameworkElement that = (CloneFrameworkElement)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TimerTask")
            {
                // TimerTask is cast and given a TabIndex like the visible controls; its type must
                // expose TabIndex for this line to compile.
                TimerTask that = (TimerTask)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "VideoForm")
            {
                CVideoForm that = (CVideoForm)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PhotoArea")
            {
                PhotoArea that = (PhotoArea)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PhotoButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TextBox")
            {
                // A Name of TextBox reaches only this branch; the TextBlock branch in the first
                // chain uses the same cast under a different name.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "SexRadio")
            {
                // SexRadio is cast to its own type, so an element of any other type with this Name
                // throws.
                SexRadio that = (SexRadio)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "UserSubmitButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "QuestionTitleTextBlock")
            {
                // QuestionTitleTextBlock and the other names below that end in TextBlock are cast
                // to TextBox, so those elements must be TextBox instances.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CurrQuestionIndexTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TotalQuestionTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ItemAToggleButton" ||
                fe.Name == "ItemBToggleButton" ||
                fe.Name == "ItemCToggleButton" ||
                fe.Name == "ItemDToggleButton" ||
                fe.Name == "ItemEToggleButton" ||
                fe.Name == "ItemFToggleButton" ||
                fe.Name == "ItemGToggleButton" ||
                fe.Name == "ItemHToggleButton")
            {
                // All eight item names share this one branch and the ItemToggleButton type; the ||
                // chain stops at the first equal name.
                ItemToggleButton that = (ItemToggleButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "QuestionTypeTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "AnalysisTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "QuestionSubmitButton")
            {
                // QuestionSubmitButton and NextQuestionButton, like UserSubmitButton and
                // CertPrintButton, are cast to plain Button.
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ScoreAnimationTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TotalAnswerRightTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TotalAnswerWrongTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TotalAnswerScoreTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "NextQuestionButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Headimg")
            {
                // Headimg, ResultsRankingHeadimg, UserHeadimg, Qrcode and QuestionImage are all
                // expected to be Button elements.
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "RealnameTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CountdownTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CertTitleTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CertPrintButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ResultsRanking")
            {
                // ResultsRanking is cast to its own type, while the ResultsRanking names that
                // follow are Button and TextBox elements.
                ResultsRanking that = (ResultsRanking)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ResultsRankingHeadimg")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ResultsRankingRealnameTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "ResultsRankingScoreTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "AButton")
            {
                // AButton through HButton each take a separate branch, yet all eight cast to
                // ABCDButton and run the same body.
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "BButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "DButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "EButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "FButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "GButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "HButton")
            {
                ABCDButton that = (ABCDButton)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "Qrcode")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PeopleOfScoreRangeTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "PercentOfScoreRangeTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TotalPeopleTextBlock")
            {
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "QuestionImage")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "CountdownLink")
            {
                // CountdownLink is a TextBox, like CountdownTextBlock.
                TextBox that = (TextBox)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "UserHeadimg")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "GotoProjectButton")
            {
                Button that = (Button)fe;
                that.TabIndex = status;
            }
            else if (fe.Name == "TipGif")
            {
                // This is the last name checked; a Name outside every branch leaves fe untouched
                // and returns without error.
                TipGif that = (TipGif)fe;
                that.TabIndex = status;
            }
        }

        /// <summary>
        /// The element names this designer manages. This list must hold exactly the names that
        /// setStatus handles. A name added in only one of the two places is either never selectable
        /// or is recognised without its state being set.
        /// </summary>
        public static readonly string[] elementNames = new string[] {
                "Image",
                "TextBlock",
                "Button",
                "Word",
                "TurnPicture",
                "Marque",
                "MarqueLayer",
                "Video",
                "BackButton",
                "HomeButton",
                "CFrame",
                "Gif",
                "CCalendar",
                "CAudio",
                "StarAround",
                "CPassTime",
                "Pv",
                "CList",
                "NextPageButton",
                "PreviousPageButton",
                "HomePageButton",
                "LastPageButton",
                "PageNum",
                "SearchTextBox",
                "SearchButton",
                "ComboBox",
                "Model3D",
                "OnOffButton",
                "CVideoSlider",
                "CBook",
                "CBookPageNum",
                "CFramePageNum",
                "MarqueVertical",
                "Wall3D",
                "CloneFrameworkElement",
                "TimerTask",
                "VideoForm",
                "PhotoArea",
                "PhotoButton",
                "TextBox",
                "SexRadio",
                "UserSubmitButton",
                "QuestionTitleTextBlock",
                "CurrQuestionIndexTextBlock",
                "TotalQuestionTextBlock",
                "ItemAToggleButton",
                "ItemBToggleButton",
                "ItemCToggleButton",
                "ItemDToggleButton",
                "ItemEToggleButton",
                "ItemFToggleButton",
                "ItemGToggleButton",
                "ItemHToggleButton",
                "QuestionTypeTextBlock",
                "AnalysisTextBlock",
                "QuestionSubmitButton",
                "ScoreAnimationTextBlock",
                "TotalAnswerRightTextBlock",
                "TotalAnswerWrongTextBlock",
                "TotalAnswerScoreTextBlock",
                "NextQuestionButton",
                "Headimg",
                "RealnameTextBlock",
                "CountdownTextBlock",
                "CertTitleTextBlock",
                "CertPrintButton",
                "ResultsRanking",
                "ResultsRankingHeadimg",
                "ResultsRankingRealnameTextBlock",
                "ResultsRankingScoreTextBlock",
                "AButton",
                "BButton",
                "CButton",
                "DButton",
                "EButton",
                "FButton",
                "GButton",
                "HButton",
                "Qrcode",
                "PeopleOfScoreRangeTextBlock",
                "PercentOfScoreRangeTextBlock",
                "TotalPeopleTextBlock",
                "QuestionImage",
                "CountdownLink",
                "UserHeadimg",
                "GotoProjectButton",
                "TipGif"
            };

        /// <summary>
        /// Scans elementNames in order with ordinal, case-sensitive ==, stopping at the first hit.
        /// No cast is made, so unlike setStatus this never throws for a mismatched type, though a
        /// null fe throws at fe.Name. Example: a Button named BackButton gives true, and one named
        /// backButton gives false.
        /// </summary>
        public static bool isControl(FrameworkElement fe)
        {
            bool isExists = false;
            foreach (string name in elementNames)
            {
                if (fe.Name == name)
                {
                    isExists = true;
                    // Leaving at the first match is enough, since a later entry could only set the
                    // flag to true again.
                    break;
                }
            }

            return isExists;
        }
    }
}
