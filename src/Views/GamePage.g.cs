using System.Windows;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Shell;
using Sokoban7.ViewModels;

namespace Sokoban7.Views
{
    /// <summary>
    /// What GamePage.xaml gives: the view model and the named elements; the app bar's third item is buy now.
    /// </summary>
    public partial class GamePage
    {
        internal AdControl AdControl;
        internal ApplicationBar AppBar;

        private void InitializeComponent()
        {
            DataContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).Game;
            AdControl = new AdControl();
            AppBar = new ApplicationBar();
            AppBar.MenuItems.Add(new ApplicationBarMenuItem { Text = AppResources.RestartLevel });
            AppBar.MenuItems.Add(new ApplicationBarMenuItem { Text = AppResources.ShareScore });
            AppBar.MenuItems.Add(new ApplicationBarMenuItem { Text = AppResources.BuyNow });
        }
    }
}
