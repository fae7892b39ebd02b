/*
 * Renders a ranking preview as a row of canvases, one for each rank from currDControl.fromRanking
 * to currDControl.toRanking, all laid out from the ResultsRankingTemplate stored under the
 * control's id. initList loads that template once, builds a shared background brush and calls
 * initOne for each row; initOne creates a fixed set of named children (an avatar image plus text
 * blocks for ranking, name, start time, time taken and score) placed by absolute Canvas
 * coordinates. The public update methods then change one property at a time on every row, finding
 * the child by its Name, so the names assigned in initOne are the contract between building and
 * editing. InitializeComponent must run before any building, because mainWrap comes from the XAML
 * part of the class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TQuestionDesigner.control
{
    /// <summary>
    /// ResultsRanking.xaml 的交互逻辑
    /// </summary>
    public partial class ResultsRanking : UserControl
    {
        /// <summary>
        /// Supplies the id used to fetch the template and the fromRanking/toRanking range that sets
        /// the row count; replaced by updateElementDataSource and updateElementAttr.
        /// </summary>
        private Model.DControl currDControl = null;
        private bool isDesign = true;
        private Bll.DPageBll dPageBll = new Bll.DPageBll();
        private Bll.ResultsRankingTemplateBll resultsRankingTemplateBll = new Bll.ResultsRankingTemplateBll();
        /// <summary>
        /// Cached by initList; the per-property update methods change only the visual rows and
        /// never write back here, so a rebuild restores whatever the stored template holds.
        /// </summary>
        private Model.ResultsRankingTemplate resultsRankingTemplate = null;
        private Bll.StorageImageBll storageImageBll = new Bll.StorageImageBll();
        /// <summary>
        /// These fields are reassigned by every initOne call, so once all rows are built they point
        /// at the last row's elements only; per-row edits go through name lookup instead.
        /// </summary>
        public TextBlock rankingTextBlock = null;
        public TextBlock dateTextBlock = null;
        public TextBlock descriptionTextBlock = null;
        public Image headimg = null;
        public Canvas templateCanvas = null;

        /// <summary>
        /// A field initializer, so it runs before the constructor body and needs
        /// App.localStorage.currentProject to be set before the control is created; image urls are
        /// appended directly to this path.
        /// </summary>
        private string fullProjectPath = Common.FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

        public ResultsRanking(Model.DControl ctl, bool isDesiner)
        {
            this.currDControl = ctl;
            this.isDesign = isDesiner;
            // Must come before loadPageData, since mainWrap is created by the XAML loaded here.
            InitializeComponent();

            loadPageData();
        }

        private void loadPageData()
        {
            // Empties the panel so building never appends rows to existing ones.
            this.mainWrap.Children.Clear();

            initList();
        }

        /**
         * 初始化样式
         * 
         * 第一步：装载背景图片
         * 第二步：遍历children（初始化头像、排名、姓名等）
         * 第三步：根据配置初始化每个节点
         */
        private void initList()
        {
            //测评的配置
            resultsRankingTemplate = resultsRankingTemplateBll.get(currDControl.id);

            //第一步：背景图片封装成背景刷，并赋值到所有画布上
            ImageBrush templateBackgroundImageBrush = null;
            // An id of zero or below means no background image, leaving the brush null so initOne
            // falls back to its first-row tint.
            if (resultsRankingTemplate.templateBackgroundImageId > 0)
            {
                Model.StorageImage storageImage = storageImageBll.get(resultsRankingTemplate.templateBackgroundImageId);
                // A missing image record also leaves the brush null rather than failing.
                if (storageImage != null)
                {
                    // One brush instance is created and handed to every row, so all rows share the
                    // same background object.
                    templateBackgroundImageBrush = new ImageBrush { ImageSource = Common.FileUtil.readImage( fullProjectPath + storageImage.url), Stretch = Stretch.Uniform };
                }
            }

            // Both ends are inclusive: fromRanking 1 and toRanking 10 give 10 rows; if toRanking
            // is below fromRanking the count is zero or negative and the loop adds nothing.
            int count = currDControl.toRanking - currDControl.fromRanking + 1;

            // Row index i only matters to initOne for picking the first-row tint.
            for (int i = 0; i < count; i++)
            {
                //第二步：遍历children，并初始化每个节点，定位子控件
                mainWrap.Children.Add(initOne(null, i, templateBackgroundImageBrush));
            }
        }

        /// <summary>
        /// Takes a new control definition and rebuilds every row from scratch, re-reading the
        /// template from storage, so both a changed rank range and saved template values take
        /// effect.
        /// </summary>
        internal void updateElementDataSource(Model.DControl dControl)
        {
            this.currDControl = dControl;

            this.mainWrap.Children.Clear();

            this.initList();
        }

        /**
              * 初始化一个子集
              * 
              * 第一步：创建画布元素
              * 
              * 第二步：创建头像
              * 第三步：创建排名展示节点
              * 
              * 第四步：创建学生姓名展示节点
              * 第五步：创建开始时间展示节点
              * 第六步：创建完成时长展示节点
              * 第七步：创建成绩展示节点
              * 
              */
        private Canvas initOne(Model.DPage dPage, int i, ImageBrush oneBg)
        {
            //第一步：创建画布元素
            templateCanvas = new Canvas();
            // Every row's canvas carries the same name; lookups in the update methods search
            // inside one canvas at a time, so the repeat does not collide.
            templateCanvas.Name = "templateCanvas";
            // Canvas size comes from the template, so every row has the same size until
            // updateTemplateWidth or updateTemplateHeight changes them.
            templateCanvas.Width = resultsRankingTemplate.templateWidth;
            templateCanvas.Height = resultsRankingTemplate.templateHeight;
            templateCanvas.Margin = new Thickness(0);
            // Children positioned or sized past the template's width and height are cut off at the
            // canvas edge.
            templateCanvas.ClipToBounds = true;
            // initList passes null here, so Tag holds null for rows it builds.
            templateCanvas.Tag = dPage;
            if (oneBg != null)
            {
                templateCanvas.Background = oneBg;
            }
            else
            {
                // With no background image only the first row gets a tint; later rows keep the
                // default background.
                if (i == 0)
                {
                    SolidColorBrush solidBrush = new SolidColorBrush();
                    // The first argument is alpha, 80 out of 255, so the tint is translucent over
                    // whatever lies behind the row.
                    solidBrush.Color = Color.FromArgb(80,252, 249, 228);
                    templateCanvas.Background = solidBrush;
                }
            }

            //第二步：创建头像
            headimg = new Image();
            // This name is what updateIsShowHeadimg and the other avatar updates must pass as
            // feName.
            headimg.Name = "headimg";
            headimg.Width = resultsRankingTemplate.headimgWidth;
            headimg.Height = resultsRankingTemplate.headimgHeight;
            Canvas.SetLeft(headimg, resultsRankingTemplate.headimgLeft);
            Canvas.SetTop(headimg, resultsRankingTemplate.headimgTop);
            headimg.HorizontalAlignment = HorizontalAlignment.Left;
            headimg.VerticalAlignment = VerticalAlignment.Top;
            // The preview always shows the placeholder avatar file from the application's base
            // directory, not a real person's picture.
            string fileUri = System.AppDomain.CurrentDomain.BaseDirectory + Common.Data.Params.HeadimgNotExists;
            Common.FileUtil.readImage2Image(headimg, fileUri, resultsRankingTemplate.headimgWidth, Stretch.Fill);
            //设置头像圆角
            if (resultsRankingTemplate.headimgRadius > 0)
            {
                // The clip rectangle uses the template's size with equal x and y corner radii; a
                // radius of 0 skips the clip entirely, leaving square corners and a null Clip that
                // the width and height updates then leave alone.
                headimg.Clip = new RectangleGeometry(new Rect(0, 0, resultsRankingTemplate.headimgWidth, resultsRankingTemplate.headimgHeight),
                    resultsRankingTemplate.headimgRadius,
                    resultsRankingTemplate.headimgRadius);
            }
            headimg.Focusable = false;
            // Avatar sits at z-index 1 and text blocks at 2, so text draws on top where they
            // overlap.
            Panel.SetZIndex(headimg, 1);
            if (!resultsRankingTemplate.isShowHeadimg)
            {
                // Hidden rather than Collapsed keeps the element present and named, so the update
                // methods can still find it and toggle it back.
                headimg.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(headimg);


            //第三步：创建排名展示节点
            rankingTextBlock = new TextBlock();
            // Each text block's Name ("ranking", "realname", "startTime", "takeTime", "score") is
            // the feName key the update methods use to find it in each row.
            rankingTextBlock.Name = "ranking";
            rankingTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            rankingTextBlock.VerticalAlignment = VerticalAlignment.Top;
            rankingTextBlock.Width = resultsRankingTemplate.rankingWidth;
            rankingTextBlock.Height = resultsRankingTemplate.rankingHeight;
            Canvas.SetLeft(rankingTextBlock, resultsRankingTemplate.rankingLeft);
            Canvas.SetTop(rankingTextBlock, resultsRankingTemplate.rankingTop);
            rankingTextBlock.Background = Brushes.Transparent;
            rankingTextBlock.Padding = new Thickness(0);
            rankingTextBlock.Margin = new Thickness(0);
            rankingTextBlock.TextWrapping = TextWrapping.Wrap;
            // The text is the template's configured content, identical on every row, not a
            // per-rank value.
            rankingTextBlock.Text = resultsRankingTemplate.rankingContent;
            // FontUtil receives the template value together with a default (24 for size, black for
            // colour, "宋体" for family, 36 for line height); the same defaults are repeated in the
            // matching update methods below.
            rankingTextBlock.FontSize = Common.util.FontUtil.getFontSize(resultsRankingTemplate.rankingFontSize,24);
            rankingTextBlock.Foreground = Common.util.FontUtil.getFontColor(resultsRankingTemplate.rankingFontColor, "000000");
            rankingTextBlock.FontWeight = Common.util.FontUtil.getFontWeight(resultsRankingTemplate.rankingFontWeight);
            rankingTextBlock.TextAlignment = Common.util.FontUtil.getFontTextAlignment(resultsRankingTemplate.rankingFontTextAlignment);
            rankingTextBlock.FontFamily = Common.util.FontUtil.getFontFamily(resultsRankingTemplate.rankingFontFamily, "宋体");
            rankingTextBlock.LineHeight = Common.util.FontUtil.getFontLineHeight(resultsRankingTemplate.rankingFontLineHeight, 36);
            // BlockLineHeight makes every line exactly LineHeight tall, so the configured line
            // height holds regardless of font metrics.
            rankingTextBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            Panel.SetZIndex(rankingTextBlock, 2);
            rankingTextBlock.Focusable = false;
            if (!resultsRankingTemplate.isShowRanking)
            {
                rankingTextBlock.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(rankingTextBlock);


            //第四步：创建学生姓名展示节点
            TextBlock nameTextBlock = new TextBlock();
            // Built the same way as the ranking block but from the realname fields of the
            // template.
            nameTextBlock.Name = "realname";
            nameTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            nameTextBlock.VerticalAlignment = VerticalAlignment.Top;
            nameTextBlock.Width = resultsRankingTemplate.realnameWidth;
            nameTextBlock.Height = resultsRankingTemplate.realnameHeight;
            Canvas.SetLeft(nameTextBlock, resultsRankingTemplate.realnameLeft);
            Canvas.SetTop(nameTextBlock, resultsRankingTemplate.realnameTop);
            nameTextBlock.Background = Brushes.Transparent;
            nameTextBlock.Padding = new Thickness(0);
            nameTextBlock.Margin = new Thickness(0);
            nameTextBlock.TextWrapping = TextWrapping.Wrap;
            nameTextBlock.Text = resultsRankingTemplate.realnameContent;
            nameTextBlock.FontSize = Common.util.FontUtil.getFontSize(resultsRankingTemplate.realnameFontSize, 24);
            nameTextBlock.Foreground = Common.util.FontUtil.getFontColor(resultsRankingTemplate.realnameFontColor, "000000");
            nameTextBlock.FontWeight = Common.util.FontUtil.getFontWeight(resultsRankingTemplate.realnameFontWeight);
            nameTextBlock.TextAlignment = Common.util.FontUtil.getFontTextAlignment(resultsRankingTemplate.realnameFontTextAlignment);
            nameTextBlock.FontFamily = Common.util.FontUtil.getFontFamily(resultsRankingTemplate.realnameFontFamily, "宋体");
            nameTextBlock.LineHeight = Common.util.FontUtil.getFontLineHeight(resultsRankingTemplate.realnameFontLineHeight, 36);
            nameTextBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            Panel.SetZIndex(nameTextBlock, 2);
            nameTextBlock.Focusable = false;
            if (!resultsRankingTemplate.isShowRealname)
            {
                nameTextBlock.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(nameTextBlock);


            //第五步：创建开始时间展示节点
            TextBlock startTimeTextBlock = new TextBlock();
            // Same pattern, using the startTime fields.
            startTimeTextBlock.Name = "startTime";
            startTimeTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            startTimeTextBlock.VerticalAlignment = VerticalAlignment.Top;
            startTimeTextBlock.Width = resultsRankingTemplate.startTimeWidth;
            startTimeTextBlock.Height = resultsRankingTemplate.startTimeHeight;
            Canvas.SetLeft(startTimeTextBlock, resultsRankingTemplate.startTimeLeft);
            Canvas.SetTop(startTimeTextBlock, resultsRankingTemplate.startTimeTop);
            startTimeTextBlock.Background = Brushes.Transparent;
            startTimeTextBlock.Padding = new Thickness(0);
            startTimeTextBlock.Margin = new Thickness(0);
            startTimeTextBlock.TextWrapping = TextWrapping.Wrap;
            startTimeTextBlock.Text = resultsRankingTemplate.startTimeContent;
            startTimeTextBlock.FontSize = Common.util.FontUtil.getFontSize(resultsRankingTemplate.startTimeFontSize, 24);
            startTimeTextBlock.Foreground = Common.util.FontUtil.getFontColor(resultsRankingTemplate.startTimeFontColor, "000000");
            startTimeTextBlock.FontWeight = Common.util.FontUtil.getFontWeight(resultsRankingTemplate.startTimeFontWeight);
            startTimeTextBlock.TextAlignment = Common.util.FontUtil.getFontTextAlignment(resultsRankingTemplate.startTimeFontTextAlignment);
            startTimeTextBlock.FontFamily = Common.util.FontUtil.getFontFamily(resultsRankingTemplate.startTimeFontFamily, "宋体");
            startTimeTextBlock.LineHeight = Common.util.FontUtil.getFontLineHeight(resultsRankingTemplate.startTimeFontLineHeight, 36);
            startTimeTextBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            Panel.SetZIndex(startTimeTextBlock, 2);
            startTimeTextBlock.Focusable = false;
            if (!resultsRankingTemplate.isShowStartTime)
            {
                startTimeTextBlock.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(startTimeTextBlock);


            //第六步：创建完成时长展示节点
            TextBlock takeTimeTextBlock = new TextBlock();
            // Same pattern, using the takeTime fields.
            takeTimeTextBlock.Name = "takeTime";
            takeTimeTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            takeTimeTextBlock.VerticalAlignment = VerticalAlignment.Top;
            takeTimeTextBlock.Width = resultsRankingTemplate.takeTimeWidth;
            takeTimeTextBlock.Height = resultsRankingTemplate.takeTimeHeight;
            Canvas.SetLeft(takeTimeTextBlock, resultsRankingTemplate.takeTimeLeft);
            Canvas.SetTop(takeTimeTextBlock, resultsRankingTemplate.takeTimeTop);
            takeTimeTextBlock.Background = Brushes.Transparent;
            takeTimeTextBlock.Padding = new Thickness(0);
            takeTimeTextBlock.Margin = new Thickness(0);
            takeTimeTextBlock.TextWrapping = TextWrapping.Wrap;
            takeTimeTextBlock.Text = resultsRankingTemplate.takeTimeContent;
            takeTimeTextBlock.FontSize = Common.util.FontUtil.getFontSize(resultsRankingTemplate.takeTimeFontSize, 24);
            takeTimeTextBlock.Foreground = Common.util.FontUtil.getFontColor(resultsRankingTemplate.takeTimeFontColor, "000000");
            takeTimeTextBlock.FontWeight = Common.util.FontUtil.getFontWeight(resultsRankingTemplate.takeTimeFontWeight);
            takeTimeTextBlock.TextAlignment = Common.util.FontUtil.getFontTextAlignment(resultsRankingTemplate.takeTimeFontTextAlignment);
            takeTimeTextBlock.FontFamily = Common.util.FontUtil.getFontFamily(resultsRankingTemplate.takeTimeFontFamily, "宋体");
            takeTimeTextBlock.LineHeight = Common.util.FontUtil.getFontLineHeight(resultsRankingTemplate.takeTimeFontLineHeight, 36);
            takeTimeTextBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            Panel.SetZIndex(takeTimeTextBlock, 2);
            takeTimeTextBlock.Focusable = false;
            if (!resultsRankingTemplate.isShowTakeTime)
            {
                takeTimeTextBlock.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(takeTimeTextBlock);


            //第七步：创建成绩展示节点
            TextBlock scoreTextBlock = new TextBlock();
            // Same pattern, using the score fields.
            scoreTextBlock.Name = "score";
            scoreTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            scoreTextBlock.VerticalAlignment = VerticalAlignment.Top;
            scoreTextBlock.Width = resultsRankingTemplate.scoreWidth;
            scoreTextBlock.Height = resultsRankingTemplate.scoreHeight;
            Canvas.SetLeft(scoreTextBlock, resultsRankingTemplate.scoreLeft);
            Canvas.SetTop(scoreTextBlock, resultsRankingTemplate.scoreTop);
            scoreTextBlock.Background = Brushes.Transparent;
            scoreTextBlock.Padding = new Thickness(0);
            scoreTextBlock.Margin = new Thickness(0);
            scoreTextBlock.TextWrapping = TextWrapping.Wrap;
            scoreTextBlock.Text = resultsRankingTemplate.scoreContent;
            scoreTextBlock.FontSize = Common.util.FontUtil.getFontSize(resultsRankingTemplate.scoreFontSize, 24);
            scoreTextBlock.Foreground = Common.util.FontUtil.getFontColor(resultsRankingTemplate.scoreFontColor, "000000");
            scoreTextBlock.FontWeight = Common.util.FontUtil.getFontWeight(resultsRankingTemplate.scoreFontWeight);
            scoreTextBlock.TextAlignment = Common.util.FontUtil.getFontTextAlignment(resultsRankingTemplate.scoreFontTextAlignment);
            scoreTextBlock.FontFamily = Common.util.FontUtil.getFontFamily(resultsRankingTemplate.scoreFontFamily, "宋体");
            scoreTextBlock.LineHeight = Common.util.FontUtil.getFontLineHeight(resultsRankingTemplate.scoreFontLineHeight, 36);
            scoreTextBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            Panel.SetZIndex(scoreTextBlock, 2);
            scoreTextBlock.Focusable = false;
            if (!resultsRankingTemplate.isShowScore)
            {
                scoreTextBlock.Visibility = Visibility.Hidden;
            }
            templateCanvas.Children.Add(scoreTextBlock);

            // Returns the finished row; the caller adds it to mainWrap.
            return templateCanvas;
        }

        /// <summary>
        /// Applies the control's own placement: size, a top-left margin as its position, and
        /// opacity; rows are not rebuilt, so the template and rank range stay as they were.
        /// </summary>
        internal void updateElementAttr(Model.DControl dControl, bool isDesign)
        {
            this.Width = dControl.width;
            this.Height = dControl.height;
            this.Margin = new Thickness(dControl.left,dControl.top,0,0);
            // Stored opacity is a percentage, so 75 becomes 0.75.
            this.Opacity = dControl.opacity / 100.0;

            currDControl = dControl;
            // Forces a layout pass so the new size and position apply at once.
            this.UpdateLayout();
        }


        /// <summary>
        /// Resizes the existing rows only; the cached template keeps its old width.
        /// </summary>
        public void updateTemplateWidth(int templateWidth)
        {
            // The foreach casts each child to Canvas, relying on mainWrap holding only rows made
            // by initOne.
            foreach (Canvas item in mainWrap.Children)
            {
                item.Width = templateWidth;
            }
        }

        public void updateTemplateHeight(int templateHeight)
        {
            foreach (Canvas item in mainWrap.Children)
            {
                item.Height = templateHeight;
            }
        }

        /// <summary>
        /// Rebuilds the background for all rows from a storage image id, using the same
        /// zero-or-below and missing-record rules as initList.
        /// </summary>
        public void updateTemplateBackgroundImageId(int templateStorageImageId)
        {
            ImageBrush bg = null;
            if (templateStorageImageId > 0)
            {
                Model.StorageImage storageImage = storageImageBll.get(templateStorageImageId);
                if (storageImage != null)
                {
                    // Loads the image through a BitmapImage on a Uri built from the project path
                    // and stored url, unlike initList, which reads it through FileUtil.readImage.
                    bg = new ImageBrush { 
                        ImageSource = new BitmapImage(new Uri(fullProjectPath + storageImage.url)),
                        Stretch = Stretch.Uniform 
                    };
                }
            }

            // Counts rows so the first one can be singled out.
            int i = 0;
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                // Without an image, row 0 gets the translucent tint and every other row's
                // background is set to null, clearing any earlier image; with an image all rows
                // share the one brush.
                if (bg == null)
                {
                    if (i == 0)
                    {
                        SolidColorBrush solidBrush = new SolidColorBrush();
                        solidBrush.Color = Color.FromArgb(80, 252, 249, 228);
                        oneCanvas.Background = solidBrush;
                    }
                    else
                    {
                        oneCanvas.Background = bg;
                    }
                }
                else
                {
                    oneCanvas.Background = bg;
                }
                ++i;
            }
        }

        /// <summary>
        /// Toggles visibility of the text block named feName in every row, using Hidden so the
        /// block stays findable for later toggles.
        /// </summary>
        public void updateIsShowTextBlock(bool isShow,string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                // The lookup is scoped to one row's canvas, so each row's own element is changed.
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                if (isShow)
                {
                    fe.Visibility = Visibility.Visible;
                }
                else
                {
                    fe.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Sets the same text on that named block in every row.
        /// </summary>
        public void updateTextBlockContent(string content, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.Text = content;
            }
        }

        /// <summary>
        /// The width, height, left and top setters below all follow one shape: find the named block
        /// in each row and set one layout value, leaving the cached template untouched.
        /// </summary>
        public void updateTextBlockWidth(int width, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.Width = width;
            }
        }

        public void updateTextBlockHeight(int height, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.Height = height;
            }
        }

        public void updateTextBlockLeft(int left, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                Canvas.SetLeft(fe, left);
            }
        }

        public void updateTextBlockTop(int top, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                Canvas.SetTop(fe, top);
            }
        }

        /// <summary>
        /// Passes 24 as the default, matching initOne, so an edit behaves like a fresh build for
        /// the same value.
        /// </summary>
        public void updateTextBlockFontSize(int fontSize,string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.FontSize = Common.util.FontUtil.getFontSize(fontSize,24);
            }
        }

        /// <summary>
        /// Uses the same black default as initOne.
        /// </summary>
        public void updateTextBlockFontColor(string fontColor, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.Foreground = Common.util.FontUtil.getFontColor(fontColor, "000000");
            }
        }

        /// <summary>
        /// Uses the same "宋体" default as initOne.
        /// </summary>
        public void updateTextBlockFontFamily(string fontFamily, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.FontFamily = Common.util.FontUtil.getFontFamily(fontFamily, "宋体");
            }
        }

        /// <summary>
        /// Uses the same 36 default as initOne; BlockLineHeight set at build time still applies.
        /// </summary>
        public void updateTextBlockFontLineHeight(int fontLineHeight, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.LineHeight = Common.util.FontUtil.getFontLineHeight(fontLineHeight, 36);
            }
        }

        /// <summary>
        /// Weight and alignment below go through FontUtil with no default, as in initOne.
        /// </summary>
        public void updateTextBlockFontWeight(string fontWeight, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.FontWeight = Common.util.FontUtil.getFontWeight(fontWeight);
            }
        }

        public void updateTextBlockFontTextAlignment(int fontTextAlignment, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, feName);
                fe.TextAlignment = Common.util.FontUtil.getFontTextAlignment(fontTextAlignment);
            }
        }

        /// <summary>
        /// Does the same as updateIsShowTextBlock with feName fixed to "realname".
        /// </summary>
        public void updateIsShowRealname(bool isShow)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                TextBlock fe = Common.util.FrameworkElementUtil.GetChildObject<TextBlock>(oneCanvas, "realname");
                if (isShow)
                {
                    fe.Visibility = Visibility.Visible;
                }
                else
                {
                    fe.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Same visibility toggle as for text blocks, but looks up an Image, so feName must be the
        /// avatar's name "headimg".
        /// </summary>
        public void updateIsShowHeadimg(bool isShow, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                if (isShow)
                {
                    fe.Visibility = Visibility.Visible;
                }
                else
                {
                    fe.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Width change for the avatar in every row; any existing rounded clip is stretched to
        /// match, keeping its height.
        /// </summary>
        public void updateHeadimgWidth(int imgWidth, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                fe.Width = imgWidth;
                // A rounded avatar's clip follows its new size.
                if (fe.Clip is RectangleGeometry clip) clip.Rect = new Rect(0, 0, imgWidth, clip.Rect.Height);
            }
        }

        /// <summary>
        /// Height counterpart of updateHeadimgWidth; the clip keeps its width.
        /// </summary>
        public void updateHeadimgHeight(int imgHeight, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                fe.Height = imgHeight;
                // A rounded avatar's clip follows its new size.
                if (fe.Clip is RectangleGeometry clip) clip.Rect = new Rect(0, 0, clip.Rect.Width, imgHeight);
            }
        }

        /// <summary>
        /// Left and top set the avatar's Canvas position in every row.
        /// </summary>
        public void updateHeadimgLeft(int imgLeft, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                Canvas.SetLeft(fe, imgLeft);
            }
        }

        public void updateHeadimgTop(int imgTop, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                Canvas.SetTop(fe, imgTop);
            }
        }

        /// <summary>
        /// Always installs a new clip, even for a radius of 0, which gives square corners but a
        /// non-null Clip that later width and height updates will resize.
        /// </summary>
        public void updateHeadimgRadius(int imgRadius, string feName)
        {
            foreach (Canvas oneCanvas in mainWrap.Children)
            {
                Image fe = Common.util.FrameworkElementUtil.GetChildObject<Image>(oneCanvas, feName);
                // Sizes the clip from ActualWidth and ActualHeight, the size from the last layout
                // pass, not from Width and Height.
                fe.Clip = new RectangleGeometry(new Rect(0, 0, fe.ActualWidth, fe.ActualHeight),
                imgRadius,
                imgRadius);
            }
        }


    }
}
