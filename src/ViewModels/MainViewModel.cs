/*
 * Backs the main page with a four-entry menu whose navigate command hands the tapped item to
 * Menu.OnNavigateCommand, plus a marketplace command and trial visibility.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Phone.Controls;
using Sokoban7.Models;
using Sokoban7.Views;
using System.Windows;
using MarcoFranssen.Phone.Helpers;
using SlickThought.Phone;

namespace Sokoban7.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public static Visibility TrialVisibility
        {
            get
            {
                return LicenseHelper.TrialVisibility;
            }
        }

        public ICommand GoToMarketPlace { get; private set; }

        public Menu MainListView { get; set; }

        public ICommand NavigateToCommand { get; private set; }

        public MainViewModel()
        {
            // Must run first, because the navigate command binds to a method of MainListView,
            // which is null until this call creates it.
            CreateMenuItems();
            NavigateToCommand = new RelayCommand<MenuItem>(MainListView.OnNavigateCommand);
            GoToMarketPlace = new RelayCommand(LicenseHelper.GoToMarketPlace);
        }

        private void CreateMenuItems()
        {
            MainListView = new Menu();

            // An empty query string here leads to /Views/LevelsPage.xaml; the three Pivot entries
            // differ only by their Mode value.
            MainListView.AddMenuItem(AppResources.MenuPlay, "Levels", "");
            MainListView.AddMenuItem(AppResources.MenuHelp, "Pivot", "?Mode=Help");
            MainListView.AddMenuItem(AppResources.MenuAbout, "Pivot", "?Mode=About");
            MainListView.AddMenuItem(AppResources.MenuApps, "Pivot", "?Mode=MyApps");
        }
    }
}
