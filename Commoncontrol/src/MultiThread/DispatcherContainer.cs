using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Common.MultiThread
{
    /// <summary>
    /// Shows an element that lives on another thread's dispatcher, so it keeps moving (e.g. a
    /// loading ring) while this window's thread is busy.
    /// </summary>
    public class DispatcherContainer : FrameworkElement
    {
        private readonly HostVisual hostVisual = new HostVisual();
        private UIElement child;
        private Dispatcher ownDispatcher;

        public DispatcherContainer()
        {
            AddVisualChild(hostVisual);
            Unloaded += (s, e) => ownDispatcher?.BeginInvokeShutdown(DispatcherPriority.Normal);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return hostVisual;
        }

        /// <summary>
        /// Builds the child with create on the given dispatcher (null: a new thread of its own) and
        /// shows it in this container, laid out to the container's size.
        /// </summary>
        public async Task SetChildAsync(Func<UIElement> create, Dispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                dispatcher = ownDispatcher = await runNewDispatcher();
            }
            Size size = new Size(double.IsNaN(Width) ? ActualWidth : Width, double.IsNaN(Height) ? ActualHeight : Height);
            await dispatcher.InvokeAsync(() =>
            {
                child = create();
                VisualTarget target = new VisualTarget(hostVisual);
                target.RootVisual = child;
                layoutChild(size);
            });
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Size size = sizeInfo.NewSize;
            child?.Dispatcher.InvokeAsync(() => layoutChild(size));
        }

        private void layoutChild(Size size)
        {
            child.Measure(size);
            child.Arrange(new Rect(size));
        }

        private static Task<Dispatcher> runNewDispatcher()
        {
            TaskCompletionSource<Dispatcher> tcs = new TaskCompletionSource<Dispatcher>();
            Thread thread = new Thread(() =>
            {
                tcs.SetResult(Dispatcher.CurrentDispatcher);
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return tcs.Task;
        }
    }
}
