/*
 * Relative paths to fallback media; a caller puts the application folder in front, as ABCDButton
 * does with AButtonNotExists, and passes the result to FileUtil.notExistsShowDefault so a missing
 * project file shows the shipped placeholder.
 */
namespace Common.Data
{
    /// <summary>
    /// Default media shown when a project's own file is missing: paths relative to the application
    /// folder, of files the designer ships in its Resources folder.
    /// </summary>
    public class Params
    {
        /// <summary>
        /// Being const, these paths are compiled into each calling assembly, so changing one means
        /// rebuilding those assemblies; image fallbacks sit under sysimg, the GIF fallback keeps a
        /// .gif extension and the 3D model one is an .obj under sysmodel.
        /// </summary>
        public const string ImageNotExists = "Resources\\sysimg\\image-not-exists.png";
        public const string icoAddImage = "Resources\\sysimg\\ico-add-image.png";
        public const string ButtonNotExists = "Resources\\sysimg\\button-not-exists.png";
        public const string AButtonNotExists = "Resources\\sysimg\\a-button-not-exists.png";
        public const string AnswerRightImageNotExists = "Resources\\sysimg\\answer-right-not-exists.png";
        public const string AnswerWrongImageNotExists = "Resources\\sysimg\\answer-wrong-not-exists.png";
        public const string CAudioImageMouseDownNotExists = "Resources\\sysimg\\caudio-mousedown-not-exists.png";
        public const string HeadimgNotExists = "Resources\\sysimg\\headimg-not-exists.png";
        public const string GifNotExists = "Resources\\sysimg\\gif-not-exists.gif";
        public const string Model3DNotExists = "Resources\\sysmodel\\model3d-not-exists.obj";

        /// <summary>
        /// Audio fallbacks are .wav files under sysaudio.
        /// </summary>
        public const string BackgroundMusicNotExists = "Resources\\sysaudio\\background-music-not-exists.wav";
        public const string ButtonAudioNotExists = "Resources\\sysaudio\\button-audio-not-exists.wav";
        public const string FlyScreenAudioNotExists = "Resources\\sysaudio\\fly-screen-audio-not-exists.wav";
        public const string RightAudioNotExists = "Resources\\sysaudio\\right-audio-not-exists.wav";
        public const string WrongAudioNotExists = "Resources\\sysaudio\\wrong-audio-not-exists.wav";
        /// <summary>
        /// User1Audio to User4Audio share that folder but are not named as missing-file fallbacks.
        /// </summary>
        public const string User1Audio = "Resources\\sysaudio\\user1.wav";
        public const string User2Audio = "Resources\\sysaudio\\user2.wav";
        public const string User3Audio = "Resources\\sysaudio\\user3.wav";
        public const string User4Audio = "Resources\\sysaudio\\user4.wav";
    }
}
