using System.Windows;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Sokoban7.ViewModels;

namespace Sokoban7.Views
{
    /// <summary>
    /// What PivotPage.xaml gives: the view model and the named elements, with the help item shown first.
    /// </summary>
    public partial class PivotPage
    {
        internal AdControl AdControl;
        internal Pivot PivotControl;
        internal PivotItem PivotItemHelp;
        internal PivotItem PivotItemAbout;
        internal PivotItem PivotItemMyApps;

        private void InitializeComponent()
        {
            DataContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).Pivot;
            AdControl = new AdControl();
            PivotItemHelp = new PivotItem { Header = AppResources.Help };
            PivotItemAbout = new PivotItem { Header = AppResources.About };
            PivotItemMyApps = new PivotItem { Header = AppResources.OtherApps };
            PivotControl = new Pivot { SelectedItem = PivotItemHelp };
        }
    }
}
