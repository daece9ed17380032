using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight.Threading;
using Sokoban7.Models;
using Wintellect.Sterling;
using Wintellect.Sterling.Database;
using Wintellect.Sterling.IsolatedStorage;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using MarcoFranssen.Phone.Helpers;
using System.Device.Location;
using Sokoban7.Views;
using FlurryWP7SDK;

namespace Sokoban7
{
    public partial class App : Application
    {
        private const string FlurryApiKey = "YOUR_FLURRY_API_KEY"; //Flurry APIKey
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public static ISterlingDatabaseInstance Database { get; private set; }

        private static SterlingEngine _engine;
        private static SterlingDefaultLogger _logger;
        private static GeoCoordinate _location;
        private static GeoCoordinateWatcher _watcher;

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += ApplicationUnhandledException;

            // Captures the UI dispatcher; this runs in the constructor, on the UI thread, before
            // any viewmodel can need it.
            DispatcherHelper.Initialize();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters
                Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // Standard Silverlight initialization
            InitializeComponent();

            InitializePhoneApplication();
        }

        void ApplicationLaunching(object sender, LaunchingEventArgs e)
        {
          ReviewBugger.CheckNumOfRuns();
          // Launching and activation both build a fresh engine because deactivation and closing
          // dispose it and set Database to null.
          StartAnalyticsTracking();
          ActivateEngine();
        }

        private void ApplicationActivated(object sender, ActivatedEventArgs e)
        {
          StartAnalyticsTracking();
          ActivateEngine();
        }

        /// <summary>
        /// The location is looked up once per process; later sessions reuse the cached fix.
        /// Accuracy sent is the mean of both, e.g. horizontal 30 and vertical 10 give 20.
        /// </summary>
        private void StartAnalyticsTracking()
        {
          Api.StartSession(FlurryApiKey);
          // _location is static, so once a fix arrives the watcher is not started again while the
          // process lives; until then every session starts the same watcher.
          if (_location == null)
          {
            if (_watcher == null)
            {
              _watcher = new GeoCoordinateWatcher();
              _watcher.PositionChanged += (s, args) =>
              {
                // Stopped on the first fix so the location hardware does not keep running.
                _watcher.Stop();
                _location = args.Position.Location;
                Api.SetLocation(_location.Latitude,
                                _location.Longitude, (float)(_location.HorizontalAccuracy + _location.VerticalAccuracy) / 2);
              };
            }
            _watcher.Start();
          }
          else
          {
            Api.SetLocation(_location.Latitude,
                              _location.Longitude, (float)(_location.HorizontalAccuracy + _location.VerticalAccuracy) / 2);
          }
        }

        private void ApplicationDeactivated(object sender, DeactivatedEventArgs e)
        {
          DeactivateEngine();
        }

        private void ApplicationClosing(object sender, ClosingEventArgs e)
        {
          DeactivateEngine();
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void ApplicationUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
            // Marking it handled keeps the app alive so the error page can be shown instead of the
            // app closing.
            e.Handled = true;

            Api.LogError(e.ExceptionObject.Message, e.ExceptionObject);
            // ErrorPage reads this static field, so it is set before navigating there.
            ErrorPage.Exception = e.ExceptionObject;

            (RootVisual as PhoneApplicationFrame).Source = new Uri("/Views/ErrorPage.xaml", UriKind.Relative);
        }

        void TrialManagerExpired(object sender, SlickThought.Phone.TrialExpirationEventArgs e)
        {
          // The marketplace opens only when the message box returns OK.
          MessageBoxResult messageBoxResult = MessageBox.Show(AppResources.TrialExpired);
          if (messageBoxResult == MessageBoxResult.OK)
          {
            LicenseHelper.GoToMarketPlace();
          }
        }

        #region EngineHelpers

        /// <summary>
        /// Builds a new engine on every call; pairs with DeactivateEngine, which uses both fields
        /// without null checks.
        /// </summary>
        static void ActivateEngine()
        {
            _engine = new SterlingEngine();
            _logger = new SterlingDefaultLogger(SterlingLogLevel.Information);

            _engine.Activate();

            // Create the database instance and save it as a static property on the App class so you
            // can get to it from anywhere in the app.
            Database = _engine.SterlingDatabase.RegisterDatabase<SokobanDb>(driver: new IsolatedStorageDriver());
        }

        /// <summary>
        /// Expects ActivateEngine to have run first, since _logger and _engine are used without
        /// null checks.
        /// </summary>
        static void DeactivateEngine()
        {
            _logger.Detach();
            _engine.Dispose();
            // From here until the next activation, App.Database is null and any Load on it throws.
            Database = null;
            _engine = null;
        }

        #endregion

        #region Phone application initialization

        // Avoid double-initialization
        private bool _phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The constructor is the only caller; the flag still guards against building a second
            // frame.
            if (_phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new TransitionFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            _phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
