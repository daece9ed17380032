namespace Sokoban7.Models
{
    /// <summary>
    /// A main menu entry: its text, the page it opens and that page's query string.
    /// </summary>
    public class MenuItem
    {
        public string Text { get; set; }
        public string View { get; set; }
        public string QueryString { get; set; }
    }
}
