/*
 * Pivot page code-behind that picks the pivot item to show from the Mode query parameter.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using MarcoFranssen.Phone.Helpers;
using Sokoban7.Models;

namespace Sokoban7.Views
{
    public partial class PivotPage : PhoneApplicationPage
    {
        public PivotPage()
        {
            InitializeComponent();
            AdControl.TrackGeoLocation();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The indexer throws if the page is opened without a Mode parameter.
            string mode = NavigationContext.QueryString["Mode"];

            switch (mode)
            {
                // Help and HighScores leave the pivot on the item it already shows, and any other
                // unknown mode selects the Help item.
                case "Help":
                case "HighScores":
                    break;
                case "About":
                    PivotControl.SelectedItem = PivotItemAbout;
                    break;
                case "MyApps":
                    PivotControl.SelectedItem = PivotItemMyApps;
                    break;
                default:
                    PivotControl.SelectedItem = PivotItemHelp;
                    break;
            }

        }
    }
}
