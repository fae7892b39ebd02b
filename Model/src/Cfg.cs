/*
 * A plain settings row whose auto-properties a reader fills column by column, with no logic of its
 * own.
 */
namespace Model
{
    /// <summary>
    /// The project's settings row (id 1).
    /// </summary>
    public class Cfg
    {
        public int id { get; set; }
        public int screenWidth { get; set; }
        public int screenHeight { get; set; }
        public string password { get; set; }
        /// <summary>
        /// When this is true, MainWindow_Loaded opens EnterDesignerPasswordWindow right after
        /// reloadWindow has loaded this cfg.
        /// </summary>
        public bool isEnabledDesignerPassword { get; set; }
        public string designerPassword { get; set; }
        public bool isButtonAudioEnabled { get; set; }
        public int buttonAudioStorageFileId { get; set; }
        public string buttonAudiouUrl { get; set; }
        public bool isFlyScreenAudioEnabled { get; set; }
        public int flyScreenAudioStorageFileId { get; set; }
        public string cameraName { get; set; }
        public string cameraWH { get; set; }
    }
}
