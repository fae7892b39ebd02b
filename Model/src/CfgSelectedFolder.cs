/*
 * Remembers one selected folder id for each of four media kinds: image, file, video and 3D model.
 */
namespace Model
{
    public class CfgSelectedFolder
    {
        public int id { get; set; }
        public int imageFolderId { get; set; }
        public int fileFolderId { get; set; }
        public int videoFolderId { get; set; }
        public int model3DFolderId { get; set; }
    }
}
