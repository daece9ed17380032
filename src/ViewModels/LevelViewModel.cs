/*
 * Holds one level's display data for the level list: its title, its navigation URL with the level
 * as a query value, and the saved steps and moves. Opacity dims levels that are not yet unlocked.
 * LoadState reads the data from App.Database, so it works only while the engine is activated.
 */
using GalaSoft.MvvmLight;
using Sokoban7.Models;

namespace Sokoban7.ViewModels
{
    public class LevelViewModel : ViewModelBase
    {
        private int _levelId;
        private int _steps;
        private int _moves;
        private double _opacity;

        public LevelViewModel(int level)
        {
            // Sample designer values: level 3 gives Steps 1743 % 17 = 9 and Moves 39 % 8 = 7.
            if(IsInDesignMode)
            {
                Steps = level*581%17;
                Moves = level*13%8;
            }
            _levelId = level;
            Opacity = 1;
            Level = string.Format("Level {0}", level);
            Url = string.Format("/Views/GamePage.xaml?Level={0}", level);
        }

        public string Level { get; set; }

        public string Url { get; set; }

        public int Steps
        {
            get { return _steps; }
            set
            {
                if (_steps == value)
                    return; 
                _steps = value;
                RaisePropertyChanged("Steps");
            }
        }

        public int Moves
        {
            get { return _moves; }
            set
            {
                if (_moves ==value)
                    return; 
                _moves = value;
                RaisePropertyChanged("Moves");
            }
        }

        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (_opacity == value)
                    return;
                _opacity = value;
                RaisePropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Resets Opacity to 1, then reads this level's saved state. When there is no record,
        /// levels above 1 are dimmed to 0.5 and Steps and Moves keep their earlier values; level 1
        /// always stays fully visible.
        /// </summary>
        public void LoadState()
        {
          Opacity = 1;
          var state = App.Database.Load<LevelState>(_levelId);
          if (state == null)
          {
            if (_levelId > 1)
              Opacity = 0.5;
            return;
          }
          // A level above 1 that has its own record stays fully visible when the previous level
          // also has a record.
          if (_levelId > 1)
          {
            // check if a state of the previous level exists
            var statePrev = App.Database.Load<LevelState>(_levelId - 1);
            if (statePrev != null)
            {
              Opacity = 1;
            }
            else
            {
              statePrev = App.Database.Load<LevelState>(_levelId - 1);
              if (statePrev == null || !statePrev.Completed)
                Opacity = 0.5;
            }
          }
          Steps = state.Steps;
          Moves = state.Moves;
        }
    }
}
