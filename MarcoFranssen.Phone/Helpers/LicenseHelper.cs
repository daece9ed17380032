using System.Windows;
using Microsoft.Phone.Tasks;
using SlickThought.Phone;

namespace MarcoFranssen.Phone.Helpers
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Buy buttons are shown only while the app runs as a trial.
        /// </summary>
        public static Visibility TrialVisibility
        {
            get { return TrialManager.Current.IsTrial() ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Opens this app's page in the marketplace.
        /// </summary>
        public static void GoToMarketPlace()
        {
            new MarketplaceDetailTask().Show();
        }
    }
}
