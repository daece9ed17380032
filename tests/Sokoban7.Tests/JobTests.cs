/*
 * Drives each user-facing job end to end through AppTest: a test launches App, moves between pages
 * with the frame or with view model commands, and checks the frame's page, records read through
 * App.Database, and the console text that the phone's services print. Isolated storage is cleared
 * only when a test starts, so calling Launch again within one test acts as a restart over the same
 * saved data. MessageBox.Answer, set before a command, decides how that command's dialog is
 * answered. Read empties the captured output, so a later assertion sees only text printed after
 * it.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Sokoban7.Models;
using Sokoban7.ViewModels;
using Sokoban7.Views;
using Xunit;

namespace Sokoban7.Tests
{
    /// <summary>
    /// One test a job of the program, run as the phone runs the app.
    /// </summary>
    public class JobTests : AppTest
    {
        [Fact]
        public void LaunchStartsAnalyticsWithThePositionOpensStorageShowsTheTrialNoticeAndTheMainPage()
        {
            // Set before Launch, because the test's constructor clears the position and the app
            // and its services are created inside Launch.
            Environment.SetEnvironmentVariable("PHONE_LOCATION", "52.1,5.1,30,10");
            Launch();
            var output = Read();
            Assert.Contains("[analytics] session started", output);
            Assert.Contains("[analytics] location 52.1, 5.1 (accuracy 20)", output);
            // The constructor's default answer is OK, so the trial notice is accepted and the
            // store details page is expected to follow.
            Assert.Contains("Your trial has expired. Please purchase the full version -> OK", output);
            Assert.Contains("[store] details page", output);
            Assert.NotNull(App.Database);
            Assert.IsType<MainPage>(Frame.Content);
        }

        [Fact]
        public void MainMenuOpensTheLevelsPageAndThePivotPageOnTheEntrysItem()
        {
            Launch();
            var main = (MainViewModel)Frame.Content.DataContext;
            // Entry 0 opens the levels list; entries 1 to 3 open the pivot page on help, about and
            // my apps, in the order of items.
            main.NavigateToCommand.Execute(main.MainListView[0]);
            Assert.IsType<LevelsPage>(Frame.Content);
            var items = new Func<PivotPage, PivotItem>[] { p => p.PivotItemHelp, p => p.PivotItemAbout, p => p.PivotItemMyApps };
            for (var i = 0; i < items.Length; i++)
            {
                // Go back to the main page before opening the next entry.
                Frame.GoBack();
                main.NavigateToCommand.Execute(main.MainListView[i + 1]);
                var pivot = Assert.IsType<PivotPage>(Frame.Content);
                Assert.Same(items[i](pivot), pivot.PivotControl.SelectedItem);
            }
        }

        [Fact]
        public void FromTheFifthLaunchTheMainPageAsksForAReviewAndOkOpensTheStoreAndStopsTheAsking()
        {
            // Storage outlives each Launch within the test, so every call counts as one more run;
            // runs one to four must not ask.
            for (var run = 1; run <= 4; run++)
                Launch();
            Assert.DoesNotContain("review", Read());
            // On the fifth run the default OK answer opens the review page, and the sixth run no
            // longer asks.
            Launch();
            Assert.Contains("[store] review page", Read());
            Launch();
            Assert.DoesNotContain("review", Read());
        }

        [Fact]
        public void LevelsListShowsFiftyLevelsAndOpensOnlyTheOnesNotDimmed()
        {
            Launch();
            Navigate("/Views/LevelsPage.xaml");
            var levels = (LevelsViewModel)Frame.Content.DataContext;
            Assert.Equal(50, levels.Levels.Count);
            // On fresh storage only level 1 is at full opacity; level 2 is dimmed to 0.5.
            Assert.Equal(new[] { 1, 0.5 }, levels.Levels.Take(2).Select(level => level.Opacity));
            // A dimmed level does not open, so the levels page stays.
            levels.NavigateToCommand.Execute(levels.Levels[1]);
            Assert.IsType<LevelsPage>(Frame.Content);
            levels.NavigateToCommand.Execute(levels.Levels[0]);
            Assert.Equal("level 1", ((GameViewModel)Assert.IsType<GamePage>(Frame.Content).DataContext).Level);
        }

        [Fact]
        public void PlayShowsTheLevelsBoardAndMovesThePlayerPushingBoxesAndCounting()
        {
            Launch();
            // The box west of the player stands against a wall.
            var game = Play(1, "w");
            // The push west was blocked, so the board and the step count are unchanged.
            Assert.Equal(Level1, game.Labyrint.ToString());
            Assert.Equal(0, game.Labyrint.Steps);
            Move(game, "swn");
            Assert.Equal(Level1AfterSwn, game.Labyrint.ToString());
            // South, west and north make 3 steps, and only north pushes the box, so Moves counts
            // that 1 push.
            Assert.Equal((3, 1), (game.Labyrint.Steps, game.Labyrint.Moves));
        }

        [Fact]
        public void FinishingALevelPaidSavesItCompletedSharesItAndOpensTheNextLevel()
        {
            // Paid, so no trial game-over dialog comes between finishing and the next level.
            Launch(paid: true);
            var game = Play(1, Level1Solution);
            // Key 1 is turned into the invariant string "1" by Load, the same key Save took from
            // the record's selector.
            Assert.True(App.Database.Load<LevelState>(1).Completed);
            Assert.Contains("[share] Sokoban level 1 finished", Read());
            Assert.Equal("level 2", game.Level);
        }

        [Fact]
        public void FinishingALevelInTrialShowsGameOverWhereOkOpensTheStoreAndCancelSharesAndGoesOn()
        {
            Launch();
            // Drops the launch text, which already names the store page, so the store assertion
            // below can only be met by the game-over dialog.
            Read();
            var game = Play(1, Level1Solution);
            // Runs the work queued on the dispatcher, which the following assertions expect to
            // have shown the game-over dialog.
            DispatcherHelper.RunQueued(5000);
            var output = Read();
            Assert.Contains("You have reached the game over level.", output);
            Assert.Contains("[store] details page", output);
            // With OK the player goes to the store and stays on level 1.
            Assert.Equal("level 1", game.Level);

            game.RestartLevel.Execute(null);
            // Cancel on the same dialog instead offers sharing and moves on to level 2.
            MessageBox.Answer = MessageBoxResult.Cancel;
            Move(game, Level1Solution);
            DispatcherHelper.RunQueued(5000);
            Assert.Contains("Share your progress", Read());
            Assert.Equal("level 2", game.Level);
        }

        [Fact]
        public void RestartStartsTheLevelAgain()
        {
            Launch();
            var game = Play(1, "swn");
            game.RestartLevel.Execute(null);
            Assert.Equal(Level1, game.Labyrint.ToString());
            // Restart gives back the level's start board with the step count at zero.
            Assert.Equal(0, game.Labyrint.Steps);
        }

        [Fact]
        public void ShareScoreSharesLevelStepsAndPushesWhenTheUserSaysOk()
        {
            Launch();
            var game = Play(1, "swn");
            // Clears the launch text so the share checks see only what ShareScore printed.
            Read();
            game.ShareScore.Execute(null);
            var output = Read();
            Assert.Contains("[share] Sokoban level 1 finished: I just finished level 1", output);
            // The counts match the moves played: 3 steps for swn, 1 of them a push.
            Assert.Contains("It only took me 3 steps (1 box pushes).", output);
            MessageBox.Answer = MessageBoxResult.Cancel;
            game.ShareScore.Execute(null);
            // With Cancel nothing is shared.
            Assert.DoesNotContain("[share]", Read());
        }

        [Fact]
        public void LeavingTheGameSavesItAndTheLevelsListAndTheGameResumeItAfterARestart()
        {
            Launch();
            Play(1, "swn");
            // Leaving the game page is what saves the game; the next Launch then reads it from the
            // same storage.
            Frame.GoBack();
            Launch();
            Navigate("/Views/LevelsPage.xaml");
            var levels = (LevelsViewModel)Frame.Content.DataContext;
            // The list row for level 1 shows the saved 3 steps and 1 push.
            Assert.Equal((3, 1), (levels.Levels[0].Steps, levels.Levels[0].Moves));
            levels.NavigateToCommand.Execute(levels.Levels[0]);
            var game = (GameViewModel)Frame.Content.DataContext;
            Assert.Equal(Level1AfterSwn, game.Labyrint.ToString());
            Assert.Equal(3, game.Labyrint.Steps);
        }

        [Fact]
        public void DeactivateClosesStorageAndActivateOpensItAgainResumesTheGameAndRestartsAnalytics()
        {
            Launch();
            var game = Play(1, "swn");
            Read();
            PhoneApplicationService.Current.Deactivate();
            // Deactivate leaves the app without a database.
            Assert.Null(App.Database);
            // This restart is issued while storage is closed; after Activate the board must still
            // be the one from before Deactivate.
            game.RestartLevel.Execute(null);
            PhoneApplicationService.Current.Activate();
            Assert.Contains("[analytics] session started", Read());
            Assert.Equal(Level1AfterSwn, game.Labyrint.ToString());
            // Closing the app also leaves it without a database.
            PhoneApplicationService.Current.Close();
            Assert.Null(App.Database);
        }

        [Fact]
        public void PivotShowsTheHelpTextAndTheTwoAppsFromItsResources()
        {
            Launch();
            Navigate("/Views/PivotPage.xaml?Mode=MyApps");
            var pivot = (PivotViewModel)Frame.Content.DataContext;
            Assert.StartsWith("Sokoban (倉庫番, Japanese for \"warehouse keeper\")", pivot.HelpText);
            Assert.Equal(("Help", "Other apps"), (pivot.Help, pivot.OtherApps));
            // The help text and both app titles come from the app's resources.
            Assert.Equal(new[] { "Minesweeper 7", "Shortify" }, pivot.MyApps.Select(app => app.Title));
        }

        [Theory]
        [InlineData(false, Visibility.Visible, "buy now")]
        [InlineData(true, Visibility.Collapsed, "Share score")]
        public void TrialShowsTheBuyButtonsAndKeepsBuyNowInTheGamesMenu(bool paid, Visibility buyButtons, string lastMenuItem)
        {
            Launch(paid);
            Assert.Equal(buyButtons, MainViewModel.TrialVisibility);
            Navigate("/Views/GamePage.xaml?Level=1");
            // In trial the games menu ends with buy now; paid, it ends with Share score.
            Assert.Equal(lastMenuItem, ((GamePage)Frame.Content).AppBar.MenuItems.Last().Text);
            // Clears the launch text so the store page below must come from GoToMarketPlace.
            Read();
            ((GameViewModel)Frame.Content.DataContext).GoToMarketPlace.Execute(null);
            Assert.Contains("[store] details page", Read());
        }

        [Fact]
        public void AnErrorThatEscapesShowsTheErrorPageAndIsLogged()
        {
            Launch();
            Read();
            // No page exists at this address, so navigation fails and the error page shows the
            // failure, which analytics logs with the same text.
            Navigate("/Views/Missing.xaml");
            var page = Assert.IsType<ErrorPage>(Frame.Content);
            Assert.Contains("/Views/Missing.xaml", page.ExceptionText.Text);
            Assert.Contains("[analytics] error: " + page.ExceptionText.Text, Read());
        }

        [Fact]
        public void AdControlsAreGivenTheDevicesPosition()
        {
            Environment.SetEnvironmentVariable("PHONE_LOCATION", "52.1,5.1,30,10");
            Launch();
            var adControl = ((MainPage)Frame.Content).BottomAdControl;
            // The ad control gets the first two values of the position as latitude and longitude.
            Assert.Equal((52.1, 5.1), (adControl.Latitude, adControl.Longitude));
        }
    }
}
