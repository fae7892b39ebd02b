using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Common.util;
using Model;
using Model.dto;

namespace Common.control
{
    /// <summary>
    /// The element's images on a ring seen from the front, rowNum of them across its front half;
    /// each image is heightWidthPercent percent as high as it is wide. When autoplay the ring turns
    /// by one image every turnPictureSpeed seconds.
    /// </summary>
    public partial class Wall3D : UserControl
    {
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;
        /// <summary>
        /// The images in order, their url a full path.
        /// </summary>
        List<TurnPictureImagesDto> images = null;

        Cfg pageCfg = null;

        AnimationClock turnClock = null;

        public Wall3D(DControl ctl, List<TurnPictureImagesDto> images, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.images = images;
            this.isDesign = isDesign;
            this.pageCfg = pageCfg;
            InitializeComponent();
            PreviewMouseLeftButtonDown += Wall3D_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += Wall3D_PreviewMouseLeftButtonUp;
            Unloaded += (sender, e) => turnClock?.Controller.Pause();
            Loaded += (sender, e) => turnClock?.Controller.Resume();
            loadWall();
        }

        /// <summary>
        /// Outside the designer the wall stands still while it is pressed; in the designer a press
        /// selects the element.
        /// </summary>
        private void Wall3D_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign) turnClock?.Controller.Pause();
        }

        private void Wall3D_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isDesign) turnClock?.Controller.Resume();
        }

        /// <summary>
        /// Builds the ring, the camera, the light and the turning from the images and the DControl.
        /// </summary>
        private void loadWall()
        {
            int rowNum = Math.Max(3, currDControl.rowNum);
            // The ring has room for every image and at least rowNum on its front half; when there
            // are fewer images they repeat.
            int slots = Math.Max(images.Count, rowNum * 2);
            double angle = 2 * Math.PI / slots;
            double radius = 1;
            double panelWidth = 2 * radius * Math.Tan(angle / 2) * 0.95;
            double panelHeight = panelWidth * (currDControl.heightWidthPercent > 0 ? currDControl.heightWidthPercent : 100) / 100d;

            Model3DGroup group = new Model3DGroup();
            for (int i = 0; i < slots && images.Count > 0; i++)
            {
                ImageBrush brush = ElementUtil.imageBrush(images[i % images.Count].url, Math.Max(1, currDControl.width / rowNum));
                group.Children.Add(createPanel(i * angle, radius, panelWidth, panelHeight, brush));
            }
            wall.Content = group;

            // The camera looks at the ring from three radii away and sees all of its width.
            double distance = 3 * radius;
            pCamera.Position = new Point3D(0, 0, distance);
            pCamera.FieldOfView = 2 * Math.Atan(radius * 1.1 / distance) * 180 / Math.PI;
            loadLight(distance);

            turn.BeginAnimation(AxisAngleRotation3D.AngleProperty, null);
            turnClock = null;
            if (currDControl.autoplay && images.Count > 0)
            {
                // As in the carousel windows, a speed of 0 or less is 8 seconds.
                int speed = currDControl.turnPictureSpeed > 0 ? currDControl.turnPictureSpeed : 8;
                DoubleAnimation animAngle = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(speed * slots)));
                animAngle.RepeatBehavior = RepeatBehavior.Forever;
                turnClock = animAngle.CreateClock();
                turn.ApplyAnimationClock(AxisAngleRotation3D.AngleProperty, turnClock);
            }
        }

        /// <summary>
        /// One image on the ring at the given angle (radians, 0 facing the camera), facing outwards.
        /// </summary>
        private GeometryModel3D createPanel(double angle, double radius, double width, double height, Brush brush)
        {
            Vector3D across = new Vector3D(Math.Cos(angle), 0, -Math.Sin(angle)) * (width / 2);
            Vector3D up = new Vector3D(0, height / 2, 0);
            Point3D center = new Point3D(radius * Math.Sin(angle), 0, radius * Math.Cos(angle));
            MeshGeometry3D mesh = new MeshGeometry3D();
            mesh.Positions.Add(center - across - up);
            mesh.Positions.Add(center + across - up);
            mesh.Positions.Add(center + across + up);
            mesh.Positions.Add(center - across + up);
            mesh.TextureCoordinates.Add(new Point(0, 1));
            mesh.TextureCoordinates.Add(new Point(1, 1));
            mesh.TextureCoordinates.Add(new Point(1, 0));
            mesh.TextureCoordinates.Add(new Point(0, 0));
            foreach (int index in new int[] { 0, 1, 2, 0, 2, 3 })
            {
                mesh.TriangleIndices.Add(index);
            }
            DiffuseMaterial material = new DiffuseMaterial(brush);
            return new GeometryModel3D(mesh, material) { BackMaterial = material };
        }

        /// <summary>
        /// The light named by the DControl, shining from the camera; any other value lights the
        /// wall evenly.
        /// </summary>
        private void loadLight(double distance)
        {
            Point3D from = new Point3D(0, 0, distance);
            Vector3D direction = new Vector3D(0, 0, -1);
            if (currDControl.light == "DirectionalLight")
            {
                light.Content = new DirectionalLight(Colors.White, direction);
            }
            else if (currDControl.light == "PointLight")
            {
                light.Content = new PointLight(Colors.White, from);
            }
            else if (currDControl.light == "SpotLight")
            {
                light.Content = new SpotLight(Colors.White, from, direction, 45, 30);
            }
            else
            {
                light.Content = new AmbientLight(Colors.White);
            }
        }

        /// <summary>
        /// Applies size, place, opacity, rotation and corner radius and builds the wall anew from
        /// the DControl.
        /// </summary>
        public void updateElementAttr(DControl dControl, bool isDesign)
        {
            currDControl = dControl;
            this.isDesign = isDesign;
            ElementUtil.place(this, currDControl, pageCfg);
            ElementUtil.rotate(this, currDControl.rotateAngle);
            Clip = GeometryUtil.getClip(currDControl.clip, currDControl.radius, currDControl.width, currDControl.height);
            loadWall();
        }
    }
}
