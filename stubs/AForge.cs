// Stand-in for AForge.Video.DirectShow (camera device access through DirectShow), which no
// registry here serves: the members EditPhotoAreaWindow uses. This machine has no camera, so the
// device collection is always empty.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public string Name { get; }
        public string MonikerString { get; }
    }

    /// <summary>
    /// The devices of a filter category; empty, as no device can be enumerated here.
    /// </summary>
    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        public FilterInfoCollection(Guid category) : base(new FilterInfo[0])
        {
        }
    }

    public class VideoCapabilities
    {
        public Size FrameSize { get; }
    }

    public class VideoCaptureDevice
    {
        public VideoCapabilities[] VideoCapabilities { get; } = new VideoCapabilities[0];

        public VideoCaptureDevice(string deviceMoniker)
        {
        }
    }
}
