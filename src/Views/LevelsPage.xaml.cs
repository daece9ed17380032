/*
 * Each time the page is navigated to, every level view model in the LevelsViewModel data context
 * reloads its saved state. This keeps opacity, steps and moves current with progress made since
 * the last visit.
 */
using Microsoft.Phone.Controls;
using MarcoFranssen.Phone.Helpers;
using Sokoban7.ViewModels;

namespace Sokoban7.Views
{
    public partial class LevelsPage : PhoneApplicationPage
    {
        // Constructor
        public LevelsPage()
        {
            InitializeComponent();
            BottomAdControl.TrackGeoLocation();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
          base.OnNavigatedTo(e);
          var vm = DataContext as LevelsViewModel;
          foreach (var level in vm.Levels)
          {
            level.LoadState();
          }
        }
    }
}
