// Stand-in for the SlickThought trial manager (a trial licence, not rebuilt). No paid licence is ever found:
// it answers trial, and raises Expired when the host starts it as one of the app's lifetime objects. Only a
// test's own call may make it answer paid.
using System;
using System.Windows;

namespace SlickThought.Phone
{
    public class TrialExpirationEventArgs : EventArgs
    {
    }

    public class TrialManager : IApplicationService
    {
        public TrialManager()
        {
            Current = this;
        }

        public static TrialManager Current { get; private set; }

        public event EventHandler<TrialExpirationEventArgs> Expired;

        internal bool Paid { get; set; }

        public bool IsTrial()
        {
            return !Paid;
        }

        public void StartService()
        {
            if (IsTrial())
                Expired?.Invoke(this, new TrialExpirationEventArgs());
        }
    }
}
