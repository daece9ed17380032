/*
 * View model for the pivot page. It exposes the trial visibility from LicenseHelper, text
 * properties, a command that opens the marketplace review, and the list of other apps.
 */
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Phone.Tasks;
using MarcoFranssen.Phone.Helpers;
using MarcoFranssen.Phone.ViewModels;
using System.Collections.ObjectModel;

namespace Sokoban7.ViewModels
{
    public class PivotViewModel : AboutViewModelBase
    {
      /// <summary>
      /// Static pass-through, so it is read again from LicenseHelper on every access.
      /// </summary>
      public static Visibility TrialVisibility
      {
        get { return LicenseHelper.TrialVisibility; }
      }

      public string Help { get; set; }

      public string HelpText { get; set; }

      public string OtherApps { get; set; }

      public PivotViewModel()
      {
        LoadValuesFromResource<AppResources>();
      }

      public ICommand ReviewCommand
        {
            get { 
                // Each get returns a new command. Executing it shows the marketplace review task
                // and then calls ReviewBugger.DidReview.
                return new RelayCommand(() => 
                   {
                       new MarketplaceReviewTask().Show();
                       ReviewBugger.DidReview();
                   }); }
        }

        /// <summary>
        /// Builds and returns a new collection on each call, holding two app entries in the order
        /// they are added.
        /// </summary>
        protected override ObservableCollection<MyAppViewModel> InitMyAppsCollection()
        {
            ObservableCollection<MyAppViewModel> collection = new ObservableCollection<MyAppViewModel>();

            collection.Add(new MyAppViewModel()
            {
                Title = "Minesweeper 7",
                Image = "/Images/minesweeper7.png",
                ContentIdentifier = "YOUR_MINESWEEPER_APP_ID",
                Description = "Metro style minesweeper, uses your phone theme, simple, fast and full functional trial without limitations. Choose for yours..."
            });

            collection.Add(new MyAppViewModel()
            {
              Title = "Shortify",
              Image = "/Images/shortify.png",
              ContentIdentifier = "YOUR_SHORTIFY_APP_ID",
              Description = "Easily shortify urls and share them with your friends. You can share them on Twitter, Facebook, LinkedIn, sms, email etc."
            });
            return collection;
        
        }
    }
}
