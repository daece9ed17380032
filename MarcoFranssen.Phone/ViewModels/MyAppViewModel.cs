namespace MarcoFranssen.Phone.ViewModels
{
    /// <summary>
    /// One of the maker's other apps, as the about pages list them.
    /// </summary>
    public class MyAppViewModel
    {
        public string Title { get; set; }

        public string Image { get; set; }

        public string ContentIdentifier { get; set; }

        public string Description { get; set; }
    }
}
