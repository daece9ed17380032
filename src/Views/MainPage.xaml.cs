/*
 * Main page code-behind that starts ad geolocation tracking and asks the user for a review when
 * ReviewBugger says it is time.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Phone.Controls;
using Sokoban7.Models;
using Sokoban7.ViewModels;
using MarcoFranssen.Phone.Helpers;
using SlickThought.Phone;

namespace Sokoban7.Views
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
            BottomAdControl.TrackGeoLocation();

            if(ReviewBugger.IsTimeForReview())          
                ReviewBugger.PromptUser();
        }
    }
}
