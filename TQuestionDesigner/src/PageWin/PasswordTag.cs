namespace TQuestionDesigner.PageWin
{
    /// <summary>
    /// The digits typed so far and the stored designer password, kept in the dots panel's Tag.
    /// </summary>
    public class PasswordTag
    {
        public string inputPassword { get; set; }
        public string rightPassword { get; set; }
    }
}
