using System.Windows;
using Microsoft.Advertising.Mobile.UI;
using Sokoban7.ViewModels;

namespace Sokoban7.Views
{
    /// <summary>
    /// What LevelsPage.xaml gives: the view model and the named elements.
    /// </summary>
    public partial class LevelsPage
    {
        internal AdControl BottomAdControl;

        private void InitializeComponent()
        {
            DataContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).Levels;
            BottomAdControl = new AdControl();
        }
    }
}
