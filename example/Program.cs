// The start: a console host that does the phone's part and no more. It creates the app, starts its lifetime
// objects, opens the first page and delivers each command read from standard input as the user's tap; after
// each it prints the screen of the page shown. The commands are listed in README.md.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Sokoban7;
using Sokoban7.ViewModels;
using Sokoban7.Views;

var app = new App();
var frame = app.RootFrame;
// While this is true, Deliver accepts only "activate", PrintScreen shows no page, and no Close is
// raised at the end.
var deactivated = false;
// Each lifetime object is started in the order that App.g.cs adds them, so Launching is raised
// before the trial manager's Expired. Execute routes any exception to UnhandledException.
foreach (var service in app.ApplicationLifetimeObjects)
    Application.Execute(service.StartService);
frame.Navigate(new Uri("/Views/MainPage.xaml", UriKind.Relative));
PrintScreen();

string line;
while ((line = Console.ReadLine()) != null)
{
    // The count of 2 keeps the rest of the line as one argument: "go /Views/GamePage.xaml?Level=3"
    // yields "go" and the whole path.
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    // A "back" with an empty back stack ends the session. While the app is deactivated, "back"
    // goes to Deliver instead, which refuses it.
    if (words[0] == "back" && !deactivated && !frame.CanGoBack)
        break;
    if (Deliver(words[0], words.Length > 1 ? words[1] : null))
        PrintScreen();
    else
        Console.WriteLine("The page shown has no use for '{0}'.", line.Trim());
}
// A session that ends while deactivated is not closed, so the page is not left a second time and
// Closing is not raised.
if (!deactivated)
    Application.Execute(PhoneApplicationService.Current.Close);

bool Deliver(string command, string argument)
{
    if (deactivated)
    {
        if (command != "activate")
            return false;
        deactivated = false;
        Application.Execute(PhoneApplicationService.Current.Activate);
        return true;
    }

    // The guarded cases below test this view model's type. For example, "level" on the main page
    // matches none of them, maps to no name below, and so returns false.
    var viewModel = frame.Content.DataContext;
    int number;
    switch (command)
    {
        case "ok":
        case "cancel":
            // Nothing is shown here; the answer is kept for the next OK/Cancel box a later tap
            // opens.
            MessageBox.Answer = command == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            return true;
        case "back":
            frame.GoBack();
            return true;
        case "deactivate":
            deactivated = true;
            Application.Execute(PhoneApplicationService.Current.Deactivate);
            return true;
        case "go" when argument != null:
            frame.Navigate(new Uri(argument, UriKind.Relative));
            return true;
        // Numbers are 1-based as printed: "menu 2" taps MainListView[1]. A number out of range or
        // a word that is not a number falls through and is reported as unusable.
        case "menu" when viewModel is MainViewModel main && int.TryParse(argument, out number) && number >= 1 && number <= main.MainListView.Count:
            return Tap(main.NavigateToCommand, main.MainListView[number - 1]);
        case "level" when viewModel is LevelsViewModel levels && int.TryParse(argument, out number) && number >= 1 && number <= levels.Levels.Count:
            return Tap(levels.NavigateToCommand, levels.Levels[number - 1]);
    }

    var name = command switch
    {
        "n" => "MoveNorth",
        "e" => "MoveEast",
        "s" => "MoveSouth",
        "w" => "MoveWest",
        "restart" => "RestartLevel",
        "share" => "ShareScore",
        "buy" => "GoToMarketPlace",
        "review" => "ReviewCommand",
        _ => null
    };
    // The command is found by property name on the view model's runtime type, so a view model
    // without that property makes the command unusable and returns false.
    var property = name == null || viewModel == null ? null : viewModel.GetType().GetProperty(name);
    return property != null && Tap((ICommand)property.GetValue(viewModel), null);
}

// A tap runs on the UI thread; then the work that a timer handed to the UI thread runs before the next command.
bool Tap(ICommand command, object parameter)
{
    Application.Execute(() =>
    {
        command.Execute(parameter);
        // Waits up to 100 ms for the first action a timer queued, then runs any further queued
        // actions without waiting.
        DispatcherHelper.RunQueued(100);
    });
    return true;
}

void PrintScreen()
{
    if (deactivated)
    {
        Console.WriteLine("(the app is deactivated)");
        return;
    }
    var page = frame.Content;
    Console.WriteLine("== {0}", page.GetType().Name);
    // A page type not listed here prints only its name.
    switch (page)
    {
        case MainPage:
            var menu = ((MainViewModel)page.DataContext).MainListView;
            for (var i = 0; i < menu.Count; i++)
                Console.WriteLine("{0}. {1}", i + 1, menu[i].Text);
            break;
        case LevelsPage:
            foreach (var level in ((LevelsViewModel)page.DataContext).Levels)
                Console.WriteLine("{0}: {1} steps, {2} moves{3}", level.Level, level.Steps, level.Moves, level.Opacity < 1 ? " (dimmed)" : "");
            break;
        case GamePage gamePage:
            var game = (GameViewModel)page.DataContext;
            Console.WriteLine("{0}: {1} steps, {2} moves", game.Level, game.Labyrint.Steps, game.Labyrint.Moves);
            Console.WriteLine(game.Labyrint);
            Console.WriteLine("menu: {0}", string.Join(", ", gamePage.AppBar.MenuItems.Select(item => item.Text)));
            break;
        case PivotPage pivotPage:
            var pivot = (PivotViewModel)page.DataContext;
            var selected = pivotPage.PivotControl.SelectedItem;
            Console.WriteLine("[{0}]", ((PivotItem)selected).Header);
            // The selected pivot item decides the text. Any item other than help or my apps, such
            // as about, prints the resource strings.
            if (selected == pivotPage.PivotItemHelp)
                Console.WriteLine(pivot.HelpText);
            else if (selected == pivotPage.PivotItemMyApps)
                foreach (var myApp in pivot.MyApps)
                    Console.WriteLine("{0}: {1}", myApp.Title, myApp.Description);
            else
                Console.WriteLine("{0}, {1}, {2}", AppResources.AppTitle, AppResources.Copyright, AppResources.SupportEmail);
            break;
        case ErrorPage errorPage:
            Console.WriteLine(errorPage.ExceptionText.Text);
            break;
    }
}
