// Stand-in for MVVM Light's GalaSoft.MvvmLight.Threading.DispatcherHelper, which the .NET Standard MVVM Light
// lacks. The UI thread is the host's thread: work handed to it from another thread (a timer) waits in a queue
// until the host runs it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static Thread _uiThread;

        public static void Initialize()
        {
            _uiThread = Thread.CurrentThread;
        }

        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (Thread.CurrentThread == _uiThread)
                action();
            else
                Queue.Add(action);
        }

        /// <summary>
        /// The host runs the work handed to the UI thread, waiting up to the timeout for the first.
        /// </summary>
        public static void RunQueued(int millisecondsTimeout)
        {
            Action action;
            while (Queue.TryTake(out action, millisecondsTimeout))
            {
                action();
                millisecondsTimeout = 0;
            }
        }
    }
}
