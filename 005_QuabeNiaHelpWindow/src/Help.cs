namespace QuabeNia.HelpWindow
{
    /// <summary>
    /// The newest help: its version and where to download it.
    /// </summary>
    public class Help
    {
        public string Version { get; set; }
        public string Url { get; set; }
    }
}
