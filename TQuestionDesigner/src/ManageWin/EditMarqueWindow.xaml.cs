/*
 * Edits the list of images shown by a carousel control. Each image is a fixed-size tile in the
 * imgList panel, and one extra empty tile at the end is the slot for adding images. A tile's Tag
 * holds its TurnPictureImagesDto, or null for the empty slot. The move, remove, link, title and
 * image-choosing handlers find their tile by walking up the visual tree, then read or change that
 * Tag. Choosing images inserts or updates database rows at once, while removing an image only
 * marks its dto. Submit deletes the marked rows, saves the rest in on-screen order and redraws the
 * carousel.
 */
using Bll;
using Common;
using Common.control;
using Common.Data;
using Common.util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Label = System.Windows.Controls.Label;

namespace TQuestionDesigner.ManageWin
{
    /// <summary>
    /// EditMarqueWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditMarqueWindow : Window
    {
        //存储图片表；
        StorageImageBll storageImageBll = new StorageImageBll();
        /// <summary>
        /// This is used for the immediate inserts and updates made while choosing images, and for
        /// the final delete and save on submit.
        /// </summary>
        private readonly TurnPictureImagesBll turnPictureImagesBll = new TurnPictureImagesBll();

        DControlBll dControlBll = new DControlBll();

        private readonly FrameworkElement currElement;
        /// <summary>
        /// Taken from the element's Tag, its id ties new image rows to this control.
        /// </summary>
        private readonly Model.DControl currDControl;

        private readonly manage.Editing editing;
        public EditMarqueWindow(manage.Editing editing, FrameworkElement currElement)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.editing = editing;
            this.currElement = currElement;
            currDControl = (Model.DControl)currElement.Tag;

            //初始化页面数据;
            List<Model.dto.TurnPictureImagesDto> list = turnPictureImagesBll.getByDControlId(currDControl.id);
            // Stored urls are relative to the project. The full project path is put in front only
            // for display.
            string prefix = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);
            //改成url全路径;
            foreach (Model.dto.TurnPictureImagesDto dto in list)
            {
                dto.url = prefix + dto.url;
            }
            list = TurnPictureUtil.setUrlToDefualtSysimg(list);
            init(list);
        }

        /// <summary>
        /// Tiles keep the order returned by the query. The trailing null tile is added last so
        /// there is always a place to add new images.
        /// </summary>
        private void init(List<Model.dto.TurnPictureImagesDto> list)
        {
            foreach (Model.dto.TurnPictureImagesDto dto in list)
            {
                Canvas canvasItem = initOneImage(dto);
                imgList.Children.Add(canvasItem);
            }
            //末尾增加默认的图片
            Canvas nullCanvasItem = initOneImage(null);
            imgList.Children.Add(nullCanvasItem);
        }

        /// <summary>
        /// 初始化图片canvas视图
        /// </summary>
        private Canvas initOneImage(Model.dto.TurnPictureImagesDto dto)
        {
            Canvas canvas = new Canvas();
            canvas.Name = "imgCanvas";
            // Tile layout is 140 wide and 170 high: a 140-high image button on top and a 30-high
            // title label at the bottom.
            canvas.Width = 140;
            canvas.Height = 170;
            canvas.Margin = new Thickness(4, 10, 4, 10);
            // The Tag is how every handler finds this tile's image data; null marks the empty add
            // slot.
            canvas.Tag = dto;

            string imgPath = dto?.url;
            // The path goes through FileUtil.notExistsShowDefault with the add-image icon as the
            // second argument. For the empty slot the item path is null.
            string url = FileUtil.notExistsShowDefault(imgPath, AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage);

            //图片;
            Button button = new Button();
            button.Name = "imgBtn";
            button.Width = 140;
            button.Height = 140;
            button.Background = new ImageBrush { ImageSource = FileUtil.readImage2(url,200), Stretch = Stretch.Uniform };
            // Clicking the image opens the image chooser for this tile.
            button.Click += new RoutedEventHandler(editTurnPictureImageSelectorClick);
            //底
            Canvas bgCanvas = new Canvas();
            bgCanvas.Name = "bg";
            bgCanvas.Background = Brushes.Black;
            bgCanvas.Width = 140;
            bgCanvas.Height = 24;
            bgCanvas.Opacity = 0.6;
            // Placing it at bottom 30 puts the toolbar strip directly above the 30-high title
            // label.
            bgCanvas.SetValue(Canvas.BottomProperty, 30.0);
            bgCanvas.SetValue(Canvas.LeftProperty, 0.0);
            bgCanvas.Visibility = Visibility.Visible;
            if (dto == null)
            {
                // The empty slot shows no toolbar, so its move, remove and link buttons are not
                // shown.
                bgCanvas.Visibility = Visibility.Hidden;
            }
            //向左
            Button lbtn = new Button();
            lbtn.Width = lbtn.Height = 20;
            lbtn.BorderThickness = new Thickness(0);
            lbtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/" + "Resources" + "/" + "ico-index-left.png"), Stretch = Stretch.Uniform };
            // The left-move, remove and link buttons sit at 0, 40 and 80 from the left. The
            // right-move button is pinned to the right edge.
            lbtn.SetValue(Canvas.LeftProperty, 0.0);
            lbtn.SetValue(Canvas.TopProperty, 2.0);
            bgCanvas.Children.Add(lbtn);
            lbtn.Click += new RoutedEventHandler(lbtnClick);
            //向右
            Button rbtn = new Button();
            rbtn.Width = rbtn.Height = 20;
            rbtn.BorderThickness = new Thickness(0);
            rbtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/" + "Resources" + "/" + "ico-index-right.png"), Stretch = Stretch.Uniform };
            rbtn.SetValue(Canvas.RightProperty, 0.0);
            rbtn.SetValue(Canvas.TopProperty, 2.0);
            bgCanvas.Children.Add(rbtn);
            rbtn.Click += new RoutedEventHandler(rbtnClick);
            //删除
            Button removeBtn = new Button();
            removeBtn.Width = removeBtn.Height = 20;
            removeBtn.BorderThickness = new Thickness(0);
            removeBtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/" + "Resources" + "/" + "ico-image-remove.png"), Stretch = Stretch.Uniform };
            removeBtn.SetValue(Canvas.LeftProperty, 40.0);
            removeBtn.SetValue(Canvas.TopProperty, 2.0);
            bgCanvas.Children.Add(removeBtn);
            removeBtn.Click += new RoutedEventHandler(removeBtnClick);
            //链接
            Button linkBtn = new Button();
            linkBtn.Width = linkBtn.Height = 20;
            linkBtn.BorderThickness = new Thickness(0);
            // The link icon shows whether the dto is linked. The empty slot's link button gets no
            // background.
            if (dto != null)
            {
                if (dto.isLink)
                {
                    linkBtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/" + "Resources" + "/" + "ico-image-link-active.png"), Stretch = Stretch.Uniform };
                }
                else
                {
                    linkBtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + "/" + "Resources" + "/" + "ico-image-link.png"), Stretch = Stretch.Uniform };
                }
            }
            linkBtn.SetValue(Canvas.LeftProperty, 80.0);
            linkBtn.SetValue(Canvas.TopProperty, 2.0);
            bgCanvas.Children.Add(linkBtn);
            linkBtn.Click += new RoutedEventHandler(linkBtnClick);

            canvas.Children.Add(button);
            canvas.Children.Add(bgCanvas);

            //标题
            Label titleLabel = new Label();
            titleLabel.Width = 140;
            titleLabel.Height = 30;
            titleLabel.Content = dto?.storageImageTitle;
            titleLabel.SetValue(Canvas.LeftProperty, 0.0);
            titleLabel.SetValue(Canvas.BottomProperty, 0.0);

            titleLabel.ToolTip = titleLabel.Content;
            // The label carries the same dto object as the tile, so edits made through the label
            // are seen through the tile's Tag.
            titleLabel.Tag = dto;
            titleLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            canvas.Children.Add(titleLabel);
            titleLabel.PreviewMouseLeftButtonUp += titleLabel_PreviewMouseLeftButtonUp;
            return canvas;
        }

        //编辑图片标题
        private void titleLabel_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Label label = (Label)sender;
            var turnPictureImagesDto = (Model.dto.TurnPictureImagesDto)label.Tag;
            // The title window receives this dto and the label, so any changes it makes are made
            // to that shared object.
            EditTurnPictureImageTitleWindow window = new EditTurnPictureImageTitleWindow(turnPictureImagesDto, label);
            Boolean dialogResult = (Boolean)window.ShowDialog();
            if (dialogResult)
            {
                //保存成功后更新canvas的tag;
                Canvas canvas = (Canvas)label.Parent;
                // After a successful save, the tile's Tag is set again to the same dto.
                canvas.Tag = turnPictureImagesDto;
            }
        }
        /// <summary>
        /// 删除按钮;
        /// </summary>
        private void removeBtnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            //bg;
            Canvas canvas = (Canvas)VisualTreeHelper.GetParent(button);
            Canvas parentCanvas = (Canvas)VisualTreeHelper.GetParent(canvas);//imgCanvas;

            Object canvasTag = parentCanvas.Tag;
            // The empty slot has no data to clear.
            if (canvasTag == null) return;
            Model.dto.TurnPictureImagesDto dto = (Model.dto.TurnPictureImagesDto)canvasTag;
            //清空图片;
            dto.url = "";
            // A zero storage image id is the marker Submit uses to delete the row. Nothing is
            // removed from the database before then.
            dto.storageImageId = 0;
            parentCanvas.Tag = dto;
            //清空图片Button的背景，直接更改就好不需要重新获取！
            Button imgBtn = (Button)FrameworkElementUtil.getByName(parentCanvas, "imgBtn");
            // Only the image goes back to the add icon; the title label keeps its text.
            imgBtn.Background = new ImageBrush { ImageSource = FileUtil.readImage(AppDomain.CurrentDomain.BaseDirectory + Params.icoAddImage), Stretch = Stretch.Uniform };
        }

        /// <summary>
        /// 图片链接;
        /// </summary>
        private void linkBtnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            Canvas canvas = (Canvas)VisualTreeHelper.GetParent(button);
            Canvas parentCanvas = (Canvas)VisualTreeHelper.GetParent(canvas);
            Model.dto.TurnPictureImagesDto dto = (Model.dto.TurnPictureImagesDto)parentCanvas.Tag;

            // The dialog is modal and its result is not read here. Any change is made by the
            // dialog itself through the dto and button it receives.
            EditTurnPictureLinkToWindow window = new EditTurnPictureLinkToWindow(button, dto);
            window.ShowDialog();
        }
        /// <summary>
        /// 图片右移
        /// </summary>
        private void rbtnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            Canvas canvas = (Canvas)VisualTreeHelper.GetParent(button);
            Canvas parentCanvas = (Canvas)VisualTreeHelper.GetParent(canvas);

            int childrenCount = imgList.Children.Count;
            int index = imgList.Children.IndexOf(parentCanvas);

            // The tile moves one place right unless it is already the last child. For example,
            // index 0 of 3 children is removed and put back at 1.
            if (index < childrenCount - 1)
            {
                imgList.Children.Remove(parentCanvas);
                imgList.Children.Insert(index + 1, parentCanvas);
            }

        }
        /// <summary>
        /// 图片左移
        /// </summary>
        private void lbtnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            Canvas canvas = (Canvas)VisualTreeHelper.GetParent(button);
            Canvas parentCanvas = (Canvas)VisualTreeHelper.GetParent(canvas);
            int index = imgList.Children.IndexOf(parentCanvas);
            // The first tile cannot move left. Otherwise it moves back one place, for example from
            // index 2 to 1.
            if (index >= 1)
            {
                imgList.Children.Remove(parentCanvas);
                imgList.Children.Insert(index - 1, parentCanvas);
            }
        }

        //编辑图片
        private void editTurnPictureImageSelectorClick(object sender, RoutedEventArgs e)
        {
            //题型图片所在文件夹相对地址;
            string prefix = FileUtil.getFullProjectPath(App.localStorage.currentProject.name);

            //获取当前按钮;
            Button button = (Button)sender;
            // The image button sits directly in the tile, so one parent step reaches it. The index
            // is where new tiles will be inserted.
            Canvas canvas = (Canvas)VisualTreeHelper.GetParent(button);
            int index = imgList.Children.IndexOf(canvas);

            Object canvasTag = canvas.Tag;
            Label titleLabel = Common.util.FrameworkElementUtil.GetChildObject<Label>(canvas);

            //弹框;
            List<Model.StorageImage> selectorImgList = new List<Model.StorageImage>();
            // The chooser fills selectorImgList. The selected images are read from it only when
            // the dialog returns true.
            EditTurnPictureImageSelectorWindow selectorWindow = new EditTurnPictureImageSelectorWindow(selectorImgList);

            if (selectorWindow.ShowDialog().GetValueOrDefault())
            {
                // This counts non-null selections. The first one fills or replaces the clicked
                // tile, and every later one becomes a new tile.
                int selectImgIndex = 0;

                foreach (Model.StorageImage storageImage in selectorImgList)
                {
                    if (storageImage != null)
                    {
                        selectImgIndex++;
                        // Extra selections are inserted as new rows and tiles at index, which then
                        // moves forward so they keep the chooser's order. For example, with three
                        // images chosen on the empty slot at index 2, the new tiles land at 2, 3
                        // and 4 and the empty slot moves to 5.
                        if (selectImgIndex > 1)
                        {//新增
                         //初始化页面数据;
                            Model.dto.TurnPictureImagesDto dto = new Model.dto.TurnPictureImagesDto();
                            dto.storageImageId = storageImage.id;
                            dto.dControlId = currDControl.id;
                            dto.url = storageImage.url;
                            dto.storageImageTitle = FileUtil.getFilenameTitle(storageImage.origFilename);
                            // The row is written right away, before Submit. Its id is copied back
                            // so that later updates and deletes hit this row.
                            Model.TurnPictureImages ins = turnPictureImagesBll.insert(dto);
                            dto.id = ins.id;
                            //加上前缀才好显示图片;
                            dto.url = prefix + dto.url;
                            Canvas canvasItem = initOneImage(dto);
                            imgList.Children.Insert(index, canvasItem);
                            index++;
                        }
                        else if (canvasTag == null)
                        {//新增
                            // Choosing on the empty slot adds a new tile in front of it rather
                            // than filling the slot, so the slot stays free.
                            Model.dto.TurnPictureImagesDto dto = new Model.dto.TurnPictureImagesDto();
                            dto.storageImageId = storageImage.id;
                            dto.dControlId = currDControl.id;
                            dto.url = storageImage.url;
                            dto.storageImageTitle = FileUtil.getFilenameTitle(storageImage.origFilename);
                            Model.TurnPictureImages ins = turnPictureImagesBll.insert(dto);
                            dto.id = ins.id;
                            //加上前缀才好显示图片;
                            dto.url = prefix + dto.url;
                            Canvas canvasItem = initOneImage(dto);
                            imgList.Children.Insert(index, canvasItem);
                            index++;
                        }
                        else
                        {
                            //修改;
                            Model.dto.TurnPictureImagesDto dto = (Model.dto.TurnPictureImagesDto)canvasTag;
                            //初始化页面数据;
                            dto.storageImageId = storageImage.id;
                            // Choosing on an existing tile replaces its image within the same dto
                            // and row.
                            dto.dControlId = currDControl.id;
                            //先替换成临时地址，否则history那边保存错误;
                            dto.url = storageImage.url;
                            dto.storageImageTitle = FileUtil.getFilenameTitle(storageImage.origFilename);
                            //覆盖引用;
                            canvas.Tag = dto;
                            // The update runs while url is still the relative storage path; the
                            // project prefix is added only afterwards, for display.
                            turnPictureImagesBll.update(dto);
                            //加上前缀才好显示图片;
                            dto.url = prefix + dto.url;
                            //改变页面数据;
                            //替换图片;
                            button.Background = new ImageBrush { ImageSource = FileUtil.readImage2(dto.url, currDControl.width), Stretch = Stretch.Uniform };
                            // Moving index forward puts any further selections right after the
                            // replaced tile.
                            index++;
                            //替换文字;
                            titleLabel.Content = dto.storageImageTitle;
                        }

                    }
                }
            }
        }

        private void Submit_Button_Click(object sender, RoutedEventArgs e)
        {
            List<Model.dto.TurnPictureImagesDto> turnPictureImagesDtoList = new List<Model.dto.TurnPictureImagesDto>();
            // Tiles are visited in on-screen order, so the order after any moves is the order that
            // gets saved.
            foreach (Canvas canvasItem in imgList.Children)
            {
                object canvasTag = canvasItem.Tag;
                // This skips the empty add slot, whose Tag is null.
                if (canvasTag == null) continue;
                //删除图片;
                Model.dto.TurnPictureImagesDto dto = (Model.dto.TurnPictureImagesDto)canvasTag;
                // Tiles cleared by the remove button are deleted from the database here.
                if (dto.storageImageId == 0)
                {
                    //从数据库中删除
                    turnPictureImagesBll.delete(dto.id);
                }
                else
                    turnPictureImagesDtoList.Add(dto);
            }
            // The remaining dtos are passed along with the control, in display order.
            turnPictureImagesBll.updateByDControlId(currDControl, turnPictureImagesDtoList);

            // currElement must be a Marque for this cast to succeed.
            Marque moveMarque = (Marque)currElement;
            //更新轮播题控制器视图
            moveMarque.updateElement(currDControl, true, turnPictureImagesDtoList);
            this.Close();
        }
    }
}
