using System.Windows;

namespace Sokoban7.Helpers
{
    /// <summary>
    /// This class resolves Localized Strings within the different Views/PresentationModels.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// Instance of the Localized strings meant to be used within the various Views.
        /// </summary>
        private static AppResources _resources = new AppResources();


        /// <summary>
        /// Exposes the AppResources instance as a property.
        /// </summary>
        public AppResources Resources
        {
            // All instances share one static AppResources object.
            get
            {
                return _resources;
            }
        }
    }
}
