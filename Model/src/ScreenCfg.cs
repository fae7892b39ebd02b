namespace Model
{
    /// <summary>
    /// One screen of a multi-screen project: where it is reached and which pages it shows.
    /// </summary>
    public class ScreenCfg
    {
        public int id { get; set; }
        public string diyName { get; set; }
        public string ip { get; set; }
        public int port { get; set; }
        public int indexPageId { get; set; }
        public int screenSaverPageId { get; set; }
        public int noOperationBackToIndexPageTime { get; set; }
        public int noOperationLoadScreenSaverPageTime { get; set; }
        public string releaseScreenSaverPageSendMessageCode { get; set; }
    }
}
