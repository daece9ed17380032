/*
 * Drives the game page: it owns the current Labyrint, turns the four direction commands into
 * moves, and checks after each move whether the level is solved. Level state goes through
 * App.Database, where LoadState restores a saved board or starts a fresh one and SaveState stores
 * the counters and board text. When a level is solved it is saved as completed, then the share
 * dialog is offered and the next level starts, or in trial mode a delayed prompt first offers the
 * marketplace. Bound view properties are refreshed by name whenever Labyrint is replaced.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Phone.Tasks;
using Sokoban7.Models;
using Sokoban7.Models.Game;
using Sokoban7.Models.Game.Directions;
using System.Threading;
using MarcoFranssen.Phone.Helpers;
using SlickThought.Phone;

namespace Sokoban7.ViewModels
{
    public class GameViewModel : ViewModelBase
    {
        /// <summary>
        /// Number of the level being played; set by NewGame and LoadState and raised by one after
        /// each solved level.
        /// </summary>
        private int _level;

        public int ActiveLevel
        {
            get { return _level; }
        }

        public Visibility TrialVisibility
        {
            get { return LicenseHelper.TrialVisibility; }
        }

        public ICommand GoToMarketPlace{ get; private set; }

        public GameViewModel()
        {
            // Exposes the most recently created instance through the static Current property.
            Current = this;

            if (IsInDesignMode)
            {
                // In the designer a board from Factory.CreateBoard() is shown and no commands are
                // created.
                Labyrint = new Labyrint(Factory.CreateBoard());
            }
            else
            {
                MoveNorth = new RelayCommand(() => MakeMoveAndCheckGameFinished(new North()));
                MoveEast = new RelayCommand(() => MakeMoveAndCheckGameFinished(new East()));
                MoveSouth = new RelayCommand(() => MakeMoveAndCheckGameFinished(new South()));
                MoveWest = new RelayCommand(() => MakeMoveAndCheckGameFinished(new West()));
                ShareScore = new RelayCommand(ShareScoreDialog);
                GoToMarketPlace = new RelayCommand(LicenseHelper.GoToMarketPlace);
                // Restart rebuilds the level from its number, dropping the current board and
                // counters.
                RestartLevel = new RelayCommand(()=> NewGame(_level));
            }
        }

        public ICommand ShareScore { get; private set; }
        public ICommand RestartLevel{ get; private set; }
        public ICommand MoveNorth { get; private set; }
        public ICommand MoveEast { get; private set; }
        public ICommand MoveSouth { get; private set; }
        public ICommand MoveWest { get; private set; }

        #region Properties

        /// <summary>
        ///   Gets the Current property.
        /// </summary>
        public static GameViewModel Current { get; private set; }

        #endregion

        public Labyrint Labyrint
        {
            get;
            private set;
        }

        public double LabyrintWidth
        {
            // The board width in fields times the size of one field; for example, 11 columns at 40
            // gives 440.
            get { return Labyrint.Width*FieldWidth; }
        }

        public double FieldWidth
        {
            // Up to 9 columns gives 50 per field, 10 to 12 gives 40 and more than 12 gives 30.
            get { return Labyrint.Width > 9 ? (Labyrint.Width >12 ? 30 : 40) : 50 ; }
        }

        public string Level
        {
            get { return "level " + _level; }
        }

        /// <summary>
        /// A stored record is reused only if it has at least one step; a missing record or one with
        /// zero steps starts a new game for the requested level.
        /// </summary>
        public void LoadState(int level)
        {
            var levelstate = App.Database.Load<LevelState>(level);

            if (levelstate != null)
            {
                if (levelstate.Steps > 0)
                {
                    _level = levelstate.LevelId;

                    // The board is rebuilt from the text written by SaveState, and the counters
                    // are restored through their internal setters.
                    Labyrint = new Labyrint(Factory.CreateBoard(levelstate.Board))
                    {
                        Steps = levelstate.Steps,
                        Moves = levelstate.Moves
                    };

                    // These names must be raised by hand because Labyrint is replaced rather than
                    // changed, and the width values are derived from it.
                    RaiseChangedProperties(
                        new string[]
                            {
                                "Labyrint",
                                "Level",
                                "LabyrintWidth",
                                "FieldWidth"
                            });
                }
                else
                {
                    NewGame(level);
                }

                return;
            }

            NewGame(level);
        }

        public void SaveState(bool completed = false)
        {
            // The board is stored through Labyrint.ToString, the same text that LoadState hands
            // back to Factory.CreateBoard.
            var levelstate = new LevelState
            {
                LevelId = _level,
                Steps = Labyrint.Steps,
                Moves = Labyrint.Moves,
                Board = Labyrint.ToString(),
                Completed = completed
            };

            App.Database.Save(levelstate);
            // Flush follows Save so the record is written out at once rather than only held by the
            // database object.
            App.Database.Flush();
        }

        private void NewGame(int level)
        {
            _level = level;

            // A new board from the level number, with both counters starting from the new Labyrint
            // instance.
            Labyrint = new Labyrint(Factory.CreateBoard(_level));

            RaiseChangedProperties(
                new string[]
                    {
                        "Labyrint",
                        "Level",
                        "LabyrintWidth",
                        "FieldWidth"
                    });
        }

        private void MakeMoveAndCheckGameFinished(IDirection direction)
        {
            Labyrint.Move(direction);
            if (Labyrint.IsGameFinished())
            {
                // The finished level is saved as completed before the dialogs run or the level
                // number changes.
                SaveState(true);
                
                if(TrialManager.Current.IsTrial())
                {
                    Action gameOver = () =>
                                          {
                                              DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                                                          {
                                                                           var result = MessageBox.Show(AppResources.PlayAgain+" "+AppResources.TrialGameOver, AppResources.Trial, MessageBoxButton.OKCancel);
                                                                                   if (result == MessageBoxResult.OK)
                                                                                   {
                                                                                       LicenseHelper.GoToMarketPlace();
                                                                                   }
                                                                                   else
                                                                                   {
                                                                                       ShareScoreDialog();
                                                                                       NewGame(_level + 1);
                                                                                   }
                                                                          });
                                          };
                    
                    // In trial mode the prompt runs from a timer callback and is then sent to the
                    // UI thread, so the move command returns before the message box appears.
                    ExecuteDelayed(gameOver);
                }
                else
                {
                    
                    // Runs before NewGame, so when the dialog is shown on the UI thread, _level
                    // and Labyrint still describe the finished level.
                    ShareScoreDialog();
                    NewGame(_level+1);
                }
            }
        }

        private void ShareScoreDialog()
        {
            // MessageBox and ShareLinkTask need the UI thread; CheckBeginInvokeOnUI runs the
            // action at once when already on it and queues it otherwise.
            DispatcherHelper.CheckBeginInvokeOnUI(
                () =>
                    {
                        var result = MessageBox.Show(AppResources.ShareLevelFinishedDialogMessage, AppResources.ShareLevelFinishedDialogTitle, MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            // share
                            var task = new ShareLinkTask
                                           {
                                               LinkUri = new Uri("http://apps.example/category/windows-phone/", UriKind.Absolute),
                                               Title = String.Format(AppResources.ShareLevelFinishedTitle, _level),
                                               Message = String.Format(AppResources.ShareLevelFinishedMessage, _level, Labyrint.Steps, Labyrint.Moves)
                                           };
                            task.Show();
                        }
                    }
                );
        }

        /// <summary>
        /// Fires the handler once after delay milliseconds on a thread-pool thread, since a period
        /// of 0 means one callback, then disposes the timer from inside the callback.
        /// </summary>
        private static void ExecuteDelayed(Action handler, int delay=10)
        {
            // Declared before assignment so the lambda can capture the variable and dispose its
            // own timer.
            Timer timer = null;
            timer = new Timer(arg =>
                                  {
                                      handler();
                                      timer.Dispose();
                                  }, null, delay, 0);

        }

        private void RaiseChangedProperties(params string[] properties)
        {
            foreach (var property in properties)
            {
                RaisePropertyChanged(property);
            }
        }
    }
}
