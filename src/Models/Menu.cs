/*
 * Main menu entries that navigate the root phone frame to a view page chosen by each item.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Phone.Controls;
using System.Windows;

namespace Sokoban7.Models
{
    public class Menu : ObservableCollection<MenuItem>
    {
        public void AddMenuItem(String text, string view, string mode)
        {
            Add(new MenuItem { Text = text, View = view, QueryString = mode });
        }

        public void OnNavigateCommand(MenuItem menuItem)
        {
            var frame = (PhoneApplicationFrame)Application.Current.RootVisual;
            // A View of "Pivot" with QueryString "?Mode=Help" becomes the relative address
            // /Views/PivotPage.xaml?Mode=Help.
            frame.Navigate(new Uri(String.Format("/Views/{0}Page.xaml{1}", menuItem.View, menuItem.QueryString), UriKind.Relative));
        }
    }
}
