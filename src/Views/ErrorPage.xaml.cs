/*
 * Shows the message of the exception held in the static Exception property when this page is
 * opened.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace Sokoban7.Views
{
    public partial class ErrorPage : PhoneApplicationPage
    {
        public ErrorPage()
        {
            InitializeComponent();
        }

        public static Exception Exception { get; set; }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Exception must be assigned before navigating here, because its Message is read
            // without a null check.
            ExceptionText.Text = Exception.Message;
            base.OnNavigatedTo(e);
        }
    }
}
