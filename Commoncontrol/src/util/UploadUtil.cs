using System;
using System.IO;

namespace Common.util
{
    public class UploadUtil
    {
        /// <summary>
        /// Copies an image file into the project's upload folder under a new unique name and returns
        /// its url relative to the project folder, e.g. "/upload/image/3f2a….gif".
        /// </summary>
        public static string uploadImage(string filename, string projectName)
        {
            return upload(filename, projectName, "image");
        }

        /// <summary>
        /// As uploadImage, under the upload folder of that kind: "file", "video", "model3D" or "image".
        /// </summary>
        public static string upload(string filename, string projectName, string kind)
        {
            string url = "/upload/" + kind + "/" + Guid.NewGuid().ToString("N") + Path.GetExtension(filename);
            string fullPath = FileUtil.getFullProjectPath(projectName) + url;
            FileUtil.createDirectoryIfNotExits(FileUtil.getDirectory(fullPath));
            FileUtil.copyTo(filename, fullPath);
            return url;
        }
    }
}
