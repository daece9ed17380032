using Microsoft.Phone.Shell;
using SlickThought.Phone;
using Sokoban7.Helpers;
using Sokoban7.ViewModels;

namespace Sokoban7
{
    /// <summary>
    /// What App.xaml gives: the app's resources, and its lifetime objects joined to their handlers.
    /// </summary>
    public partial class App
    {
        private void InitializeComponent()
        {
            Resources.Add("Locator", new ViewModelLocator());
            Resources.Add("LocalizedStrings", new LocalizedStrings());

            var phoneApplicationService = new PhoneApplicationService();
            phoneApplicationService.Launching += ApplicationLaunching;
            phoneApplicationService.Activated += ApplicationActivated;
            phoneApplicationService.Deactivated += ApplicationDeactivated;
            phoneApplicationService.Closing += ApplicationClosing;
            ApplicationLifetimeObjects.Add(phoneApplicationService);

            var trialManager = new TrialManager();
            trialManager.Expired += TrialManagerExpired;
            ApplicationLifetimeObjects.Add(trialManager);
        }
    }
}
