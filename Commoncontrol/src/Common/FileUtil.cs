using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    public class FileUtil
    {
        /// <summary>
        /// The folder of the named project under the application folder, without a trailing separator.
        /// </summary>
        public static string getFullProjectPath(string projectName)
        {
            return AppDomain.CurrentDomain.BaseDirectory + "myproject\\" + projectName;
        }

        /// <summary>
        /// Creates the folder a path lies in (its part up to the last separator) when missing.
        /// </summary>
        public static void createDirectoryIfNotExits(string path)
        {
            string directory = getDirectory(path);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        public static bool directoryIsExits(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Copies a file, overwriting the target.
        /// </summary>
        public static void copyTo(string fromFullPath, string toFullPath)
        {
            File.Copy(fromFullPath, toFullPath, true);
        }

        /// <summary>
        /// Gives the folder oldDir the name newName beside it; false when that fails.
        /// </summary>
        public static bool renameDir(string oldDir, string newName)
        {
            try
            {
                string dir = oldDir.TrimEnd('\\', '/');
                Directory.Move(dir, getDirectory(dir) + newName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void deleteFolder(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// The part of a path up to and including its last separator.
        /// </summary>
        public static string getDirectory(string path)
        {
            int separator = path.LastIndexOfAny(new char[] { '\\', '/' });
            return separator < 0 ? "" : path.Substring(0, separator + 1);
        }

        /// <summary>
        /// The file name of a path, with its extension.
        /// </summary>
        public static string getFilename(string path)
        {
            return path.Substring(getDirectory(path).Length);
        }

        /// <summary>
        /// The file name of a path without its extension.
        /// </summary>
        public static string getFilenameTitle(string path)
        {
            string filename = getFilename(path);
            int dot = filename.LastIndexOf('.');
            return dot < 0 ? filename : filename.Substring(0, dot);
        }

        public static bool imageIsExists(string fullPath)
        {
            return File.Exists(fullPath);
        }

        /// <summary>
        /// The path when that file exists, else the default.
        /// </summary>
        public static string notExistsShowDefault(string fullPath, string defaultFullPath)
        {
            return File.Exists(fullPath) ? fullPath : defaultFullPath;
        }

        /// <summary>
        /// An image read whole into memory, so the file stays free to move or delete.
        /// </summary>
        public static BitmapImage readImage(string fullPath)
        {
            return readImage2(fullPath, 0);
        }

        /// <summary>
        /// The same, decoded to the given pixel width (0: its own width).
        /// </summary>
        public static BitmapImage readImage2(string fullPath, int width)
        {
            BitmapImage image = new BitmapImage();
            using (FileStream stream = File.OpenRead(fullPath))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.DecodePixelWidth = width;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Sets the image as the button's background.
        /// </summary>
        public static void readImage2Button(Button button, string fullPath, int width, Stretch stretch)
        {
            button.Background = new ImageBrush { ImageSource = readImage2(fullPath, width), Stretch = stretch };
        }

        /// <summary>
        /// Sets the image as the Image element's source.
        /// </summary>
        public static void readImage2Image(Image image, string fullPath, int width, Stretch stretch)
        {
            image.Source = readImage2(fullPath, width);
            image.Stretch = stretch;
        }

        /// <summary>
        /// The pixel width and height of an image file.
        /// </summary>
        public static Size getImageInfo(string fullPath)
        {
            using (FileStream stream = File.OpenRead(fullPath))
            {
                BitmapFrame frame = BitmapFrame.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                return new Size(frame.PixelWidth, frame.PixelHeight);
            }
        }

        /// <summary>
        /// Opens a file with its program, or a folder in the file browser.
        /// </summary>
        public static void openFile(string path)
        {
            Process.Start(path);
        }
    }
}
