using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Controls;
using SlickThought.Phone;
using Sokoban7.ViewModels;
using Xunit;

// App, the view model locator and the database are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sokoban7.Tests
{
    /// <summary>
    /// Starts each test from clean storage, with the phone's answers at their defaults, and runs the app as the
    /// phone does: App created, its lifetime objects started, the main page opened.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string Level1Solution = "swneeeswnwwssenwnennwsesseenwswnn";

        protected static readonly string Level1 = Lines("####  ", "# .#  ", "#  ###", "#*@  #", "#  $ #", "#  ###", "####  ");

        // Level 1 after south, west and north: the last step pushes the box off its goal.
        protected static readonly string Level1AfterSwn = Lines("####  ", "# .#  ", "#$ ###", "#+   #", "#  $ #", "#  ###", "####  ");

        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();

        protected AppTest()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
            Environment.SetEnvironmentVariable("PHONE_LOCATION", null);
            MessageBox.Answer = MessageBoxResult.OK;
            Console.SetOut(_output);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
        }

        protected App App { get; private set; }

        protected PhoneApplicationFrame Frame
        {
            get { return App.RootFrame; }
        }

        /// <summary>
        /// What the app and the phone's services printed so far; Read also forgets it.
        /// </summary>
        protected string Read()
        {
            var text = _output.ToString();
            _output.GetStringBuilder().Clear();
            return text;
        }

        protected void Launch(bool paid = false)
        {
            App = new App();
            TrialManager.Current.Paid = paid;
            foreach (var service in App.ApplicationLifetimeObjects)
                service.StartService();
            Navigate("/Views/MainPage.xaml");
        }

        protected void Navigate(string uri)
        {
            Frame.Navigate(new Uri(uri, UriKind.Relative));
        }

        protected GameViewModel Play(int level, string moves)
        {
            Navigate("/Views/GamePage.xaml?Level=" + level);
            return Move((GameViewModel)Frame.Content.DataContext, moves);
        }

        protected static string Lines(params string[] rows)
        {
            return string.Join(Environment.NewLine, rows);
        }

        protected static GameViewModel Move(GameViewModel game, string moves)
        {
            foreach (var move in moves)
            {
                var command = move == 'n' ? game.MoveNorth : move == 'e' ? game.MoveEast : move == 's' ? game.MoveSouth : game.MoveWest;
                command.Execute(null);
            }
            return game;
        }
    }
}
