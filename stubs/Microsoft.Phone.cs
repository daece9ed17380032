// Stand-in for the Windows Phone 7 SDK (Microsoft.Phone and Microsoft.Phone.Controls): the frame that navigates
// between the app's pages, the page, the pivot, the application service that raises the lifetime events when
// the host (the phone) says, the application bar, and the launchers, which print what the phone would open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        private readonly Stack<PhoneApplicationPage> _backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationPage Content { get; private set; }

        public bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        public Uri Source
        {
            set { Navigate(value); }
        }

        /// <summary>
        /// Shows a new instance of the page class that the path names in the app's assembly
        /// (/Views/GamePage.xaml?Level=3 gives Views.GamePage with Level 3 in its query string).
        /// </summary>
        public void Navigate(Uri source)
        {
            // On the phone, Navigate returns a bool and the new page arrives asynchronously; in
            // this stub, the old page is left and the new one shown before the call returns.
            Application.Execute(() =>
            {
                var parts = source.OriginalString.Split('?');
                var app = Application.Current.GetType();
                // On the phone, the path names a XAML file; in this stub, it names a class:
                // "/Views/GamePage.xaml" under an app in namespace Sokoban7 becomes
                // Sokoban7.Views.GamePage.
                var pageType = app.Assembly.GetType(app.Namespace + Path.ChangeExtension(parts[0], null).Replace('/', '.'));
                if (pageType == null)
                {
                    var args = new NavigationFailedEventArgs(new InvalidOperationException("No XAML was found at the location '" + parts[0] + "'."));
                    NavigationFailed?.Invoke(this, args);
                    if (!args.Handled)
                        throw args.Exception;
                    return;
                }

                var page = (PhoneApplicationPage)Activator.CreateInstance(pageType, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
                foreach (var pair in parts.Length > 1 ? parts[1].Split('&') : new string[0])
                {
                    var keyValue = pair.Split('=');
                    page.NavigationContext.QueryString[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : "";
                }

                if (Content != null)
                {
                    Content.OnNavigatedFrom(new NavigationEventArgs());
                    _backStack.Push(Content);
                }
                Show(page);
            });
        }

        public void GoBack()
        {
            Application.Execute(() =>
            {
                Content.OnNavigatedFrom(new NavigationEventArgs());
                Show(_backStack.Pop());
            });
        }

        internal void Leave()
        {
            Content.OnNavigatedFrom(new NavigationEventArgs());
        }

        internal void Return()
        {
            Content.OnNavigatedTo(new NavigationEventArgs());
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            var args = new NavigationEventArgs();
            Navigated?.Invoke(this, args);
            page.OnNavigatedTo(args);
        }
    }

    public class PhoneApplicationPage : UserControl
    {
        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class Pivot : FrameworkElement
    {
        public object SelectedItem { get; set; }
    }

    public class PivotItem : FrameworkElement
    {
        public object Header { get; set; }
    }
}

namespace Microsoft.Phone.Shell
{
    using Microsoft.Phone.Controls;

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService : IApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        private static PhoneApplicationFrame Frame
        {
            get { return (PhoneApplicationFrame)Application.Current.RootVisual; }
        }

        public void StartService()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        /// <summary>
        /// The phone leaves the page shown, then the app is deactivated.
        /// </summary>
        public void Deactivate()
        {
            Frame.Leave();
            Deactivated?.Invoke(this, new DeactivatedEventArgs());
        }

        /// <summary>
        /// The app is activated again, then the phone returns to the page it left.
        /// </summary>
        public void Activate()
        {
            Activated?.Invoke(this, new ActivatedEventArgs());
            Frame.Return();
        }

        /// <summary>
        /// The phone leaves the page shown, then the app closes.
        /// </summary>
        public void Close()
        {
            Frame.Leave();
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class ApplicationBar
    {
        public List<ApplicationBarMenuItem> MenuItems { get; } = new List<ApplicationBarMenuItem>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class ShareLinkTask
    {
        public Uri LinkUri { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public void Show()
        {
            Console.WriteLine("[share] {0}: {1} {2}", Title, Message, LinkUri);
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Console.WriteLine("[store] review page of this app");
        }
    }

    public class MarketplaceDetailTask
    {
        public void Show()
        {
            Console.WriteLine("[store] details page of this app");
        }
    }
}
