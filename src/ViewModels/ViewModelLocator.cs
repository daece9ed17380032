/*
 * Creates the four page view models. The fields are static, so every locator instance shares them,
 * and constructing another locator replaces the view models that all instances return.
 */
namespace Sokoban7.ViewModels
{
    public class ViewModelLocator
    {
        private static MainViewModel _main;
        private static LevelsViewModel _levels;
        private static GameViewModel _game;
        private static PivotViewModel _pivot;

        public ViewModelLocator()
        {
            _main = new MainViewModel();
            _levels = new LevelsViewModel();
            _game = new GameViewModel();
            _pivot = new PivotViewModel();
        }

        public MainViewModel Main
        {
            get { return _main; }
        }

        public LevelsViewModel Levels
        {
            get { return _levels; }
        }

        public GameViewModel Game
        {
            get { return _game; }
        }

        public PivotViewModel Pivot
        {
            get { return _pivot; }
        }
    }
}
