/*
 * Lists 50 selectable levels and navigates the root phone frame to the address of the level that
 * is tapped.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MarcoFranssen.Phone.Helpers;
using Microsoft.Phone.Controls;

namespace Sokoban7.ViewModels
{
    public class LevelsViewModel : ViewModelBase
    {
        public static Visibility TrialVisibility
        {
            get
            {
                return LicenseHelper.TrialVisibility;
            }
        }

        public ICommand GoToMarketPlace { get; private set; }

        public ObservableCollection<LevelViewModel> Levels{ get; set; }

        public ICommand NavigateToCommand { get; private set; }

        public LevelsViewModel()
        {
            CreateMenuItems();
            NavigateToCommand = new RelayCommand<LevelViewModel>(l =>
            {
             // A level whose Opacity is exactly 0.5 is ignored when tapped, so no navigation
             // happens for it.
             if(Math.Abs(l.Opacity-.5)==0) return;

                var frame = (PhoneApplicationFrame)Application.Current.RootVisual;
                frame.Navigate(new Uri(l.Url, UriKind.Relative));
            });
            GoToMarketPlace = new RelayCommand(LicenseHelper.GoToMarketPlace);
        }

        private void CreateMenuItems()
        {
            Levels = new ObservableCollection<LevelViewModel>();

            // Levels are numbered from 1 to 50 inclusive, one LevelViewModel each.
            for (var i = 1; i <= 50; i++)
            {
                Levels.Add(new LevelViewModel(i));
            }
        }
    }
}
