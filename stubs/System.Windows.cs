// Stand-in for Silverlight's System.Windows (the phone's UI runtime): the application object, the message box
// and the few element, control and navigation types that the app uses. Nothing is drawn; a message box prints
// its caption and text and answers as the host said.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Resources;

namespace System.Windows
{
    public interface IApplicationService
    {
        void StartService();
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();

        public List<IApplicationService> ApplicationLifetimeObjects { get; } = new List<IApplicationService>();

        public SilverlightHost Host { get; } = new SilverlightHost();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Runs work on the UI thread as the phone does: an exception that escapes it (a navigation, a tap) is
        /// raised as UnhandledException, and rethrown when no handler marks it handled.
        /// </summary>
        public static void Execute(Action work)
        {
            try
            {
                work();
            }
            catch (Exception exception)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(exception);
                Current.UnhandledException?.Invoke(Current, args);
                if (!args.Handled)
                    throw;
            }
        }

        /// <summary>
        /// Reads a file shipped beside the app by its relative path; null where there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }
    }

    public class SilverlightHost
    {
        public HostSettings Settings { get; } = new HostSettings();
    }

    public class HostSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2 }

    public enum MessageBoxButton { OK = 0, OKCancel = 1 }

    public enum Visibility { Visible, Collapsed }

    public static class MessageBox
    {
        /// <summary>
        /// How the host answers the next OK/Cancel boxes: OK unless told Cancel.
        /// </summary>
        public static MessageBoxResult Answer { get; set; } = MessageBoxResult.OK;

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            var result = button == MessageBoxButton.OK ? MessageBoxResult.OK : Answer;
            Console.WriteLine("[message box] {0}: {1} -> {2}", caption, messageBoxText, result);
            return result;
        }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }
}
