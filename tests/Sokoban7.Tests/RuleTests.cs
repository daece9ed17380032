/*
 * Checks the rules under those jobs: how Factory reads text into a board, how Labyrint moves,
 * pushes and decides a level is finished, the order in which a Field picks its display value, when
 * a level is dimmed, how XYList indexes, and when ReviewBugger asks. The model tests build boards
 * straight from text or level numbers; the tests that call Launch rely on App.Database and on the
 * storage AppTest clears.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using MarcoFranssen.Phone.Collections;
using MarcoFranssen.Phone.Helpers;
using Sokoban7.Models;
using Sokoban7.Models.Game;
using Sokoban7.Models.Game.Directions;
using Sokoban7.ViewModels;
using Sokoban7.Views;
using Xunit;

namespace Sokoban7.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests : AppTest
    {
        [Fact]
        public void FactoryTransposesABoardWiderThanTall()
        {
            // The sample is 12 columns by 7 rows; its player stands in row 1, column 2.
            var board = Factory.CreateBoard();
            // The sample's 12 columns by 7 rows come out 7 wide and 12 tall, so the board was
            // turned.
            Assert.Equal((7, 12), (board.Width, board.Height));
            // Turned, the player's column 2 in row 1 becomes column 1 of row 2; indexes are column
            // then row.
            Assert.True(board[1, 2].Player);
        }

        [Fact]
        public void FactoryPadsShortRowsAndReadsEachSymbol()
        {
            // The longest row gives width 4 and all four lines, blank ones included, give height
            // 4.
            var board = Factory.CreateBoard(Lines("#$@.", "+*", "", " "));
            Assert.Equal((4, 4), (board.Width, board.Height));
            Assert.True(board[0, 0].Wall && board[1, 0].Chest && board[2, 0].Player && board[3, 0].Finalfield);
            Assert.True(board[0, 1].Player && board[0, 1].Finalfield && board[1, 1].Chest && board[1, 1].Finalfield);
            // After the six symbols of the first two rows, every padded or blank field is empty
            // and no goal.
            Assert.True(board.Skip(6).All(field => field.IsEmpty && !field.Finalfield));
        }

        [Fact]
        public void FactoryDropsBlankLinesAndLinesStartingWithLFromALevelFile()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Levels/Microban/Level_900.txt");
            // A level file with its header line and a blank line among the board rows.
            File.WriteAllLines(path, new[] { "Level 900", "###", "", "#@#", "###" });
            try
            {
                // Only the three board rows remain.
                Assert.Equal(Lines("###", "#@#", "###"), new Labyrint(Factory.CreateBoard(900)).ToString());
            }
            finally
            {
                // Deleted even on failure so no other test can read level 900.
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("#", "$", "@")]
        [InlineData("#", "$", "$", "@")]
        public void LabyrintPushBlockedByAWallOrABoxChangesNothing(params string[] rows)
        {
            // The player stands below the box and pushes north into a wall or into a second box.
            var labyrint = new Labyrint(Factory.CreateBoard(Lines(rows)));
            labyrint.Move(new North());
            Assert.Equal(Lines(rows), labyrint.ToString());
            // A blocked push counts neither a step nor a push.
            Assert.Equal((0, 0), (labyrint.Steps, labyrint.Moves));
        }

        [Theory]
        [InlineData(true, "#", ".", "$", "@", "#")]
        [InlineData(false, "#", ".", "$", "@", ".")]
        public void LabyrintIsFinishedWhenEveryGoalHoldsABox(bool finished, params string[] rows)
        {
            var labyrint = new Labyrint(Factory.CreateBoard(Lines(rows)));
            // The box is not yet on the goal above it.
            Assert.False(labyrint.IsGameFinished());
            labyrint.Move(new North());
            // After the push north the single goal holds the box, but in the second case the goal
            // below the player stays empty.
            Assert.Equal(finished, labyrint.IsGameFinished());
        }

        [Fact]
        public void LabyrintToStringIsReadBackByTheFactory()
        {
            // Level 6 is wider than tall, so its board was transposed once already.
            var labyrint = new Labyrint(Factory.CreateBoard(6));
            labyrint.Move(new West());
            // The text after a move, read back by the factory and printed again, must match
            // exactly.
            Assert.Equal(labyrint.ToString(), new Labyrint(Factory.CreateBoard(labyrint.ToString())).ToString());
        }

        [Theory]
        [InlineData(true, true, true, true, DisplayValue.Wall)]
        [InlineData(false, false, false, true, DisplayValue.Final)]
        [InlineData(false, true, false, true, DisplayValue.Chest)]
        [InlineData(false, false, true, true, DisplayValue.Player)]
        [InlineData(false, false, false, false, DisplayValue.Empty)]
        public void FieldDisplayValueTakesWallThenBareGoalThenChestThenPlayer(bool wall, bool chest, bool player, bool goal, DisplayValue expected)
        {
            // Wall beats everything, a goal shows as Final only with nothing on it, a chest beats
            // the player, and with no flags set the field is Empty.
            var field = new Field(0, 0) { Wall = wall, Chest = chest, Player = player, Finalfield = goal };
            Assert.Equal(expected, field.DisplayValue);
        }

        [Fact]
        public void LevelIsDimmedUntilItAndTheLevelBeforeItHaveSavedProgress()
        {
            Launch();
            App.Database.Save(new LevelState { LevelId = 2, Steps = 4 });
            App.Database.Save(new LevelState { LevelId = 4, Steps = 4 });
            // Level 1 is always bright; levels 2 and 4 have records, but levels 1 and 3 before
            // them do not, so both stay dimmed.
            Assert.Equal(new[] { 1, 0.5, 0.5, 0.5, 0.5 }, Opacities());
            App.Database.Save(new LevelState { LevelId = 1, Steps = 4 });
            App.Database.Save(new LevelState { LevelId = 3 });
            // Now levels 1 to 4 each have a record and so does the level before, even level 3's
            // with no steps, while level 5 has none.
            Assert.Equal(new[] { 1, 1, 1, 1, 0.5 }, Opacities());
        }

        private static double[] Opacities()
        {
            return Enumerable.Range(1, 5).Select(id =>
            {
                // A fresh view model whose LoadState reads the records saved so far.
                var level = new LevelViewModel(id);
                level.LoadState();
                return level.Opacity;
            }).ToArray();
        }

        [Fact]
        public void GameStartsTheLevelFreshWhenItsSavedStateHasNoSteps()
        {
            Launch();
            // A saved board counts for nothing while its steps are zero.
            App.Database.Save(new LevelState { LevelId = 1, Steps = 0, Board = Level1AfterSwn });
            Assert.Equal(Level1, Play(1, "").Labyrint.ToString());
        }

        [Theory]
        [InlineData("HighScores")]
        [InlineData("Scores")]
        public void PivotShowsHelpForAnyOtherMode(string mode)
        {
            Launch();
            Navigate("/Views/PivotPage.xaml?Mode=" + mode);
            var page = (PivotPage)Frame.Content;
            // Any mode other than the named ones selects help.
            Assert.Same(page.PivotItemHelp, page.PivotControl.SelectedItem);
        }

        [Fact]
        public void XYListIndexesColumnXOfRowY()
        {
            // Three columns by two rows, filled row by row, so [x, y] is element y * 3 + x: [1, 0]
            // is 1, [0, 1] is 3 and [2, 1] is 5.
            var list = new XYList<int>(3, 2) { 0, 1, 2, 3, 4, 5 };
            Assert.Equal((1, 3, 5), (list[1, 0], list[0, 1], list[2, 1]));
        }

        [Fact]
        public void ReviewBuggerAsksFromTheFifthRunUntilAReviewIsGiven()
        {
            for (var run = 1; run <= 4; run++)
                ReviewBugger.CheckNumOfRuns();
            // Four runs are not yet enough.
            Assert.False(ReviewBugger.IsTimeForReview());
            ReviewBugger.CheckNumOfRuns();
            MessageBox.Answer = MessageBoxResult.Cancel;
            // Cancel declines the prompt, so the review stays due.
            ReviewBugger.PromptUser();
            Assert.True(ReviewBugger.IsTimeForReview());
            // The review command marks the review as given, which ends the asking.
            new PivotViewModel().ReviewCommand.Execute(null);
            Assert.False(ReviewBugger.IsTimeForReview());
        }
    }
}
