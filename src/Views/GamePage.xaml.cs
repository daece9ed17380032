/*
 * Game page code-behind that loads the level named in the query string into the bound
 * GameViewModel on arrival and saves its state on leaving.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using MarcoFranssen.Phone.Helpers;
using Sokoban7.ViewModels;
using SlickThought.Phone;

namespace Sokoban7.Views
{
    public partial class GamePage : PhoneApplicationPage
    {
        private GameViewModel _viewmodel;

        public GamePage()
        {
            InitializeComponent();

            AdControl.TrackGeoLocation();

            // Trial users keep the full app bar; in the full version the third menu item is
            // removed.
            if (TrialManager.Current.IsTrial())
                return;

            AppBar.MenuItems.RemoveAt(2);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            _viewmodel = DataContext as GameViewModel;
            
            if(_viewmodel == null)
                return;

            // The Level query parameter must be present and numeric; the indexer and int.Parse
            // both throw otherwise.
            string level = NavigationContext.QueryString["Level"];
            _viewmodel.LoadState(int.Parse(level));

        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            _viewmodel = DataContext as GameViewModel;

            if(_viewmodel == null)
                return;

            // Stores the active level, which may be higher than the starting one after solved
            // levels, under the key OnNavigatedTo reads, then saves the state as not completed.
            NavigationContext.QueryString["Level"] = _viewmodel.ActiveLevel.ToString(CultureInfo.InvariantCulture);
            _viewmodel.SaveState();
        }
    }
}
