/*
 * A WPF user control that shows one 3D model file in a Helix viewport, with a loading indicator
 * over it, a camera restored from and saved back to comma-separated strings on a DControl, a light
 * picked by name, and an optional spin animation. The constructor resolves the model path through
 * FileUtil.notExistsShowDefault and shows the indicator. Loaded hooks input, sets gestures by
 * mode, starts the model load and applies camera and light. The load waits on a worker thread,
 * then imports the file on model3D's dispatcher. The shared storyboard sb is rebuilt by
 * loadAnimation, paused and resumed by right-button and touch input, and cleared on Unloaded.
 * updateElement and updateElementAttr re-apply the model or the layout, light and animation on a
 * live control.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Model;
using Common.MultiThread;
using System.Threading;
using Common.util;

namespace Common.control
{
    /// <summary>
    /// Model3D.xaml 的交互逻辑
    /// </summary>
    public partial class Model3D : UserControl
    {
        /// <summary>
        /// Holds at most one rotation animation; loadAnimation clears and refills it, and the press
        /// and release handlers pause and resume it.
        /// </summary>
        Storyboard sb = new Storyboard();
        /// <summary>
        /// 当前元素
        /// </summary>
        private DControl currDControl = null;
        /// <summary>
        /// 是否在设计的编辑状态
        /// </summary>
        bool isDesign = true;
        /// <summary>
        /// 模型绝对路径
        /// </summary>
        string objFullPath = "";

        /// <summary>
        /// Supplies the screen width and height that updateElementAttr needs to turn
        /// left/top/width/height into right and bottom margins.
        /// </summary>
        Cfg pageCfg = null;
        /// <summary>
        /// InitializeComponent has to run before showLoading, which sizes and fills
        /// dispatcherContainer.
        /// </summary>
        public Model3D(DControl ctl, string objFullPath, bool isDesign, Cfg pageCfg)
        {
            currDControl = ctl;
            this.isDesign = isDesign;
            // The default model path is built under the application base directory, so it does not
            // depend on the current working directory.
            this.objFullPath = FileUtil.notExistsShowDefault(objFullPath, AppDomain.CurrentDomain.BaseDirectory + Data.Params.Model3DNotExists);
            this.pageCfg = pageCfg;
            InitializeComponent();
            this.showLoading();
            this.Loaded += Model3D_Loaded;
            this.Unloaded += Model3D_Unloaded;
        }

        /// <summary>
        /// 平移相机后的位置转换为右侧参数
        /// </summary>
        private void Model3D_MouseMove(object sender, MouseEventArgs e)
        {
            // These strings are what loadCameraInfo parses back by splitting on ','; the invariant
            // culture keeps ',' as the separator and '.' as the decimal point in every culture.
            currDControl.lookDirection = this.pCamera.LookDirection.ToString(CultureInfo.InvariantCulture);
            currDControl.upDirection = this.pCamera.UpDirection.ToString(CultureInfo.InvariantCulture);
            currDControl.position = this.pCamera.Position.ToString(CultureInfo.InvariantCulture);
            // The updated DControl is exposed through Tag after every mouse move, so the saved
            // camera follows each pan or rotation.
            this.Tag = currDControl;
        }

        private void Model3D_Loaded(object sender, RoutedEventArgs e)
        {
            // These subscriptions are undone in Model3D_Unloaded, so each load/unload cycle
            // attaches them once.
            viewport.PreviewMouseRightButtonDown += viewport_PreviewMouseRightButtonDown;
            viewport.PreviewMouseRightButtonUp += viewport_PreviewMouseRightButtonUp;
            viewport.PreviewTouchDown += viewport_PreviewTouchDown;
            viewport.PreviewTouchUp += viewport_PreviewTouchUp;
            this.MouseMove += Model3D_MouseMove;
            // With Focusable off, the camera controller does not take keyboard focus.
            this.viewport.CameraController.Focusable = false;
            // In design mode rotation uses the right button, which also fires the pause handler,
            // so the spin pauses while the user rotates; pan moves to the middle button. Otherwise
            // left click rotates and pan keeps the viewport default.
            if (this.isDesign)
            {
                viewport.RotateGesture = new MouseGesture(MouseAction.RightClick);
                viewport.PanGesture = new MouseGesture(MouseAction.MiddleClick);
            }
            else
            {
                viewport.RotateGesture = new MouseGesture(MouseAction.LeftClick);
            }
            // Turning off stylus press-and-hold keeps a long touch from being turned into a right
            // click.
            viewport.SetValue(Stylus.IsPressAndHoldEnabledProperty, false);
            // loadModel3D returns at once and the model content arrives later, so the camera and
            // light below are applied before the model exists.
            loadModel3D();
            this.loadCameraInfo();
            this.loadLight();
        }

        private async void showLoading()
        {
            // The loading container takes the element's configured size, so the 80-pixel indicator
            // is centred over the control's area.
            dispatcherContainer.Width = currDControl.width;
            dispatcherContainer.Height = currDControl.height;
            await this.dispatcherContainer.SetChildAsync(() =>
            {
                return new MyLoadingLib.CirclePointRingLoading()
                {
                    IsActive = true,
                    IsLarge = false,
                    Foreground = FontUtil.getFontColor("3ca9fe", "000000"),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = 80
                };
            }, null);
        }

        private void loadCameraInfo()
        {
            //强制赋值默认
            pCamera.LookDirection = new Vector3D(1.1452692932839, -114.829612193929, -491.808669408265);
            pCamera.UpDirection = new Vector3D(-0.00971190972096947, 0.973757729698242, -0.227379776282961);
            pCamera.Position = new Point3D(-1.1452692932839, 186.514862193929, 491.808619408265);

            if (!string.IsNullOrWhiteSpace(currDControl.lookDirection))
            {
                string[] arr = currDControl.lookDirection.Split(',');
                if (arr.Length == 3)
                {
                    pCamera.LookDirection = new Vector3D(Convert.ToDouble(arr[0], CultureInfo.InvariantCulture),
                        Convert.ToDouble(arr[1], CultureInfo.InvariantCulture),
                        Convert.ToDouble(arr[2], CultureInfo.InvariantCulture));
                }
            }
            if (!string.IsNullOrWhiteSpace(currDControl.upDirection))
            {
                string[] arr = currDControl.upDirection.Split(',');
                if (arr.Length == 3)
                {
                    pCamera.UpDirection = new Vector3D(Convert.ToDouble(arr[0], CultureInfo.InvariantCulture), Convert.ToDouble(arr[1], CultureInfo.InvariantCulture), Convert.ToDouble(arr[2], CultureInfo.InvariantCulture));
                }
            }
            if (!string.IsNullOrWhiteSpace(currDControl.position))
            {
                string[] arr = currDControl.position.Split(',');
                if (arr.Length == 3)
                {
                    pCamera.Position = new Point3D(Convert.ToDouble(arr[0], CultureInfo.InvariantCulture), Convert.ToDouble(arr[1], CultureInfo.InvariantCulture), Convert.ToDouble(arr[2], CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// 加载光源
        /// </summary>
        private void loadLight()
        {
            // Earlier lights tagged "light2" are removed first, so repeated calls from
            // updateElementAttr replace the light instead of stacking another one.
            Visual3DCollection children = viewport.Children;
            List<Visual3D> removeVsuals = new List<Visual3D>();
            foreach (Visual3D item in children)
            {
                if (AttachedProperties.GetName(item) == "light2")
                {
                    removeVsuals.Add(item);
                }
            }
            foreach (Visual3D item in removeVsuals)
            {
                children.Remove(item);
            }
            // The stored name picks a Helix light visual: AmbientLight gives a SunLight,
            // DirectionalLight a DirectionalHeadLight, PointLight ThreePointLights and SpotLight a
            // SpotHeadLight. Any other value adds no tagged light.
            if (currDControl.light == "AmbientLight")
            {
                SunLight sl = new SunLight();
                AttachedProperties.SetName(sl, "light2");
                viewport.Children.Add(sl);
            }
            else if (currDControl.light == "DirectionalLight")
            {
                DirectionalHeadLight dhl = new DirectionalHeadLight();
                AttachedProperties.SetName(dhl, "light2");
                viewport.Children.Add(dhl);
            }
            else if (currDControl.light == "PointLight")
            {
                ThreePointLights tpl = new ThreePointLights();
                AttachedProperties.SetName(tpl, "light2");
                viewport.Children.Add(tpl);
            }
            else if (currDControl.light == "SpotLight")
            {
                SpotHeadLight shl = new SpotHeadLight();
                AttachedProperties.SetName(shl, "light2");
                viewport.Children.Add(shl);
            }
        }

        private void Model3D_Unloaded(object sender, RoutedEventArgs e)
        {
            viewport.PreviewMouseRightButtonDown -= viewport_PreviewMouseRightButtonDown;
            viewport.PreviewMouseRightButtonUp -= viewport_PreviewMouseRightButtonUp;
            viewport.PreviewTouchDown -= viewport_PreviewTouchDown;
            viewport.PreviewTouchUp -= viewport_PreviewTouchUp;
            this.MouseMove -= Model3D_MouseMove;
            // Loaded stays hooked: loading the control again rehooks the handlers above and
            // rebuilds the model, camera and lights.
            this.model3D.Content = null;
            // The storyboard is emptied and stopped, so a later load starts from a fresh
            // loadAnimation.
            sb.Children.Clear();
            sb.Stop();
        }

        /// <summary>
        /// 开启线程加载模型
        /// </summary>
        private async void loadModel3D()
        {
            //开线程解析模型
            ModelClass md = new ModelClass();
            // ModelClass carries the path and the target model and viewport into the worker thread
            // as its single start argument.
            md.objFullPath = objFullPath;
            md.model3D = this.model3D;
            md.viewport = this.viewport;
            // An STA background thread that does not keep the process alive when the application
            // exits.
            Thread thread = new Thread(new ParameterizedThreadStart(newModel3DThreadFun));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start(md);
        }

        /// <summary>
        /// 触发时加载模型界面解析线程
        /// </summary>
        private void newModel3DThreadFun(Object state)
        {
            // The worker only waits half a second; the file import itself runs in the posted
            // callback on model3D's dispatcher thread.
            Thread.Sleep(500);
            ModelClass md = (ModelClass)state;
            ModelImporter import = new ModelImporter();
            //绑定dispatcher代表谁来产生这个对象
            model3D.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The group is created inside the callback, so it belongs to the same dispatcher
                // as model3D and can be assigned as its content.
                // The path is read when the callback runs, so a model set by updateElement in the
                // meantime is the one loaded.
                md.model3D.Content = import.Load(this.objFullPath);
                // Freezing makes the imported group read-only.
                md.model3D.Content.Freeze();
                // The spin starts only once content is set, so it never rotates an empty model.
                this.loadAnimation();
                if (dispatcherContainer != null)
                {
                    this.dispatcherContainer.Visibility = Visibility.Hidden;
                }
            }));
        }

        /// <summary>
        /// Clearing and stopping first keeps repeated calls from running two rotations at once. One
        /// turn of 0 to 360 degrees lasts turnPictureSpeed seconds, so 10 gives 36 degrees a
        /// second. It repeats forever when loop is set, otherwise it runs once; FillBehavior.Stop
        /// then returns the angle to its base value. The property path only resolves when
        /// model3D.Transform is a RotateTransform3D whose Rotation is an AxisAngleRotation3D.
        /// </summary>
        private void loadAnimation()
        {
            //动画
            sb.Children.Clear();
            sb.Stop();
            if (currDControl.autoplay)
            {
                DoubleAnimation animAngle = new DoubleAnimation();
                animAngle.Duration = new Duration(TimeSpan.FromSeconds(currDControl.turnPictureSpeed));
                animAngle.From = 0;
                animAngle.To = 360;
                if (currDControl.loop)
                {
                    animAngle.RepeatBehavior = RepeatBehavior.Forever;
                }
                else
                {
                    animAngle.RepeatBehavior = new RepeatBehavior(1);
                }
                Storyboard.SetTarget(animAngle, model3D);
                Storyboard.SetTargetProperty(animAngle, new PropertyPath("(Visual3D.Transform).(RotateTransform3D.Rotation).(AxisAngleRotation3D.Angle)"));
                this.sb.Children.Clear();
                this.sb.Children.Add(animAngle);
                this.sb.FillBehavior = FillBehavior.Stop;
                this.sb.Begin();
            }
        }

        /// <summary>
        /// Releasing the right button resumes the spin paused by the matching press handler.
        /// </summary>
        private void viewport_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            sb.Resume();
        }

        private void viewport_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            sb.Pause();
        }

        /// <summary>
        /// A touch lift resumes what the touch press paused, the same as with the right mouse
        /// button.
        /// </summary>
        private void viewport_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            sb.Resume();
        }

        private void viewport_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            sb.Pause();
        }



        /// <summary>
        /// Unlike the first load, this imports on the calling thread with no delay and no loading
        /// indicator. It then fits the camera to the new model with ZoomExtents and an animation
        /// time of 1. The animation is not restarted here.
        /// </summary>
        public void updateElement(DControl dControl, string objFullPath)
        {
            this.currDControl = dControl;
            this.objFullPath = FileUtil.notExistsShowDefault(objFullPath, AppDomain.CurrentDomain.BaseDirectory + Data.Params.Model3DNotExists);
            ModelImporter import = new ModelImporter();
            model3D.Content = import.Load(this.objFullPath);
            viewport.ZoomExtents(1);
        }

        public void updateElementAttr(DControl dControl)
        {
            this.currDControl = dControl;
            this.Width = currDControl.width;
            this.Height = currDControl.height;
            // Right and bottom margins are the space left to the screen edge, e.g. screen width
            // 1920, left 100 and width 400 give a right margin of 1420. They become negative when
            // the element reaches past the screen.
            int right = this.pageCfg.screenWidth - currDControl.left - currDControl.width;
            int bottom = this.pageCfg.screenHeight - currDControl.top - currDControl.height;
            this.Margin = new Thickness(currDControl.left, currDControl.top, right, bottom);
            // Stored opacity runs from 0 to 100 and is scaled to WPF's 0 to 1, so 75 becomes 0.75.
            Opacity = currDControl.opacity / 100d;
            this.loadLight();
            this.loadAnimation();
        }
    }
}
