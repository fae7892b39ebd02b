// Stand-in for HelixToolkit.Wpf (a 3D viewport and model importer), which no registry here serves:
// the members Common.control.Model3D uses. HelixViewport3D is a plain control hosting a Viewport3D
// whose camera turns, pans and zooms with the mouse; ModelImporter reads the v and f lines of an
// .obj file; the lights are plain light visuals.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D();

        public HelixViewport3D()
        {
            CameraController = new CameraController(this);
            Grid grid = new Grid();
            grid.Children.Add(viewport);
            grid.Children.Add(CameraController);
            Content = grid;
            Camera = new PerspectiveCamera();
        }

        public Visual3DCollection Children
        {
            get { return viewport.Children; }
        }

        public ProjectionCamera Camera
        {
            get { return (ProjectionCamera)viewport.Camera; }
            set { viewport.Camera = value; }
        }

        public CameraController CameraController { get; private set; }

        public MouseGesture RotateGesture { get; set; } = new MouseGesture(MouseAction.RightClick);

        public MouseGesture PanGesture { get; set; } = new MouseGesture(MouseAction.MiddleClick);

        /// <summary>
        /// Moves the camera back along its look direction until the whole scene is in view.
        /// </summary>
        public void ZoomExtents(double animationTime = 0)
        {
            Rect3D bounds = Rect3D.Empty;
            foreach (Visual3D child in Children)
            {
                ModelVisual3D mv = child as ModelVisual3D;
                if (mv != null && mv.Content != null)
                {
                    bounds.Union(mv.Transform.TransformBounds(mv.Content.Bounds));
                }
            }
            ProjectionCamera camera = Camera;
            if (bounds.IsEmpty || camera == null)
            {
                return;
            }
            Point3D center = new Point3D(bounds.X + bounds.SizeX / 2, bounds.Y + bounds.SizeY / 2, bounds.Z + bounds.SizeZ / 2);
            double radius = new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ).Length / 2;
            PerspectiveCamera pc = camera as PerspectiveCamera;
            double fov = pc != null ? pc.FieldOfView : 45;
            double distance = radius / Math.Tan(fov * Math.PI / 360);
            Vector3D dir = camera.LookDirection;
            dir.Normalize();
            camera.LookDirection = dir * distance;
            camera.Position = center - camera.LookDirection;
        }
    }

    /// <summary>
    /// The transparent layer over the viewport that turns the camera around the point it looks at
    /// (RotateGesture), moves it sideways (PanGesture) and moves it nearer or farther (mouse wheel).
    /// </summary>
    public class CameraController : Border
    {
        private readonly HelixViewport3D owner;
        private Point last;
        private bool rotating, panning;

        public CameraController(HelixViewport3D owner)
        {
            this.owner = owner;
            Background = Brushes.Transparent;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            rotating = owner.RotateGesture != null && owner.RotateGesture.Matches(this, e);
            panning = !rotating && owner.PanGesture != null && owner.PanGesture.Matches(this, e);
            if (rotating || panning)
            {
                last = e.GetPosition(this);
                CaptureMouse();
                e.Handled = true;
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            rotating = panning = false;
            ReleaseMouseCapture();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ProjectionCamera camera = owner.Camera;
            if ((!rotating && !panning) || camera == null)
            {
                return;
            }
            Point p = e.GetPosition(this);
            Vector delta = p - last;
            last = p;
            Vector3D up = camera.UpDirection;
            Vector3D right = Vector3D.CrossProduct(camera.LookDirection, up);
            up.Normalize();
            right.Normalize();
            if (rotating)
            {
                Point3D target = camera.Position + camera.LookDirection;
                Matrix3D m = Matrix3D.Identity;
                m.Rotate(new Quaternion(up, -delta.X * 0.5));
                m.Rotate(new Quaternion(right, -delta.Y * 0.5));
                camera.LookDirection = m.Transform(camera.LookDirection);
                camera.UpDirection = m.Transform(camera.UpDirection);
                camera.Position = target - camera.LookDirection;
            }
            else
            {
                double scale = camera.LookDirection.Length * 0.002;
                camera.Position = camera.Position - right * delta.X * scale + up * delta.Y * scale;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            ProjectionCamera camera = owner.Camera;
            if (camera != null)
            {
                camera.Position = camera.Position + camera.LookDirection * (e.Delta / 1200.0);
            }
        }
    }

    /// <summary>
    /// Reads the vertices (v) and faces (f) of a Wavefront .obj file into one grey mesh.
    /// </summary>
    public class ModelImporter
    {
        public Model3DGroup Load(string path)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();
            List<Point3D> vertices = new List<Point3D>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4 && parts[0] == "v")
                {
                    vertices.Add(new Point3D(parse(parts[1]), parse(parts[2]), parse(parts[3])));
                }
                else if (parts.Length >= 4 && parts[0] == "f")
                {
                    // A face of n corners becomes a fan of n-2 triangles; negative indices count back from the end.
                    int first = mesh.Positions.Count;
                    for (int i = 1; i < parts.Length; i++)
                    {
                        int index = int.Parse(parts[i].Split('/')[0], CultureInfo.InvariantCulture);
                        mesh.Positions.Add(vertices[index > 0 ? index - 1 : vertices.Count + index]);
                    }
                    for (int i = 2; i < parts.Length - 1; i++)
                    {
                        mesh.TriangleIndices.Add(first);
                        mesh.TriangleIndices.Add(first + i - 1);
                        mesh.TriangleIndices.Add(first + i);
                    }
                }
            }
            Material material = new DiffuseMaterial(Brushes.LightGray);
            Model3DGroup group = new Model3DGroup();
            group.Children.Add(new GeometryModel3D(mesh, material) { BackMaterial = material });
            return group;
        }

        private static double parse(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A name kept on any visual, as Model3D marks the light it places.
    /// </summary>
    public static class AttachedProperties
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.RegisterAttached("Name", typeof(string), typeof(AttachedProperties));

        public static string GetName(DependencyObject obj)
        {
            return (string)obj.GetValue(NameProperty);
        }

        public static void SetName(DependencyObject obj, string value)
        {
            obj.SetValue(NameProperty, value);
        }
    }

    /// <summary>
    /// A white light shining down from above.
    /// </summary>
    public class SunLight : ModelVisual3D
    {
        public SunLight()
        {
            Content = new DirectionalLight(Colors.White, new Vector3D(-0.3, -1, -0.5));
        }
    }

    /// <summary>
    /// A white light shining the way the default camera looks.
    /// </summary>
    public class DirectionalHeadLight : ModelVisual3D
    {
        public DirectionalHeadLight()
        {
            Content = new DirectionalLight(Colors.White, new Vector3D(0, -0.2, -1));
        }
    }

    /// <summary>
    /// A key, a fill and a back light.
    /// </summary>
    public class ThreePointLights : ModelVisual3D
    {
        public ThreePointLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1, -1, -1)));
            lights.Children.Add(new DirectionalLight(Colors.Gray, new Vector3D(1, -0.5, -1)));
            lights.Children.Add(new DirectionalLight(Colors.DimGray, new Vector3D(0, -0.5, 1)));
            Content = lights;
        }
    }

    /// <summary>
    /// A white spot light shining from in front of the scene.
    /// </summary>
    public class SpotHeadLight : ModelVisual3D
    {
        public SpotHeadLight()
        {
            Content = new SpotLight(Colors.White, new Point3D(0, 200, 500), new Vector3D(0, -0.4, -1), 60, 30);
        }
    }
}
