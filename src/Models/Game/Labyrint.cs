/*
 * Holds one Sokoban board and applies player moves to it, counting player steps and chest pushes
 * and raising property-change notifications so bound views refresh. The board is a flat,
 * width-indexed XYList of Field objects, and the field carrying the player is cached so each move
 * starts from it without a search. Move checks the neighbouring field in the given direction and,
 * if needed, the field beyond it, then updates the Player and Chest flags in place. ToString turns
 * the board into one text row per board row, and IsGameFinished checks the goal fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using MarcoFranssen.Phone.Collections;
using Sokoban7.Models.Game.Directions;

namespace Sokoban7.Models.Game
{
    public class Labyrint : INotifyPropertyChanged
    {
        private readonly XYList<Field> _board;
        private readonly int _cols;
        /// <summary>
        /// Cached reference to the single field whose Player flag is set, kept in step with the
        /// flags by MovePlayer.
        /// </summary>
        private Field _playerField;
        /// <summary>
        /// Set only by GetMemento, which overwrites both flags on each call before passing them to
        /// the Memento.
        /// </summary>
        private bool _canReplacePlayer;
        private bool _canReplaceChest;
        /// <summary>
        /// Moves counts chest pushes only, while Steps counts every change of player field,
        /// including pushes.
        /// </summary>
        private int _moves;
        private int _steps;

        public int Moves
        {
            get { return _moves; }
            // Internal so saved counts can be restored from outside; no event is raised when the
            // value does not change.
            internal set
            {
                if (_moves == value)
                    return;
                
                _moves = value;
                OnPropertyChanged("Moves");
            }
        }

        public int Steps
        {
            get { return _steps; }
            internal set
            {
                if (_steps == value)
                    return;
                
                _steps = value;
                OnPropertyChanged("Steps");
            }
        }

        public int Width
        {
            get { return _cols; }
        }

        public Labyrint(XYList<Field> board)
        {
            _board = board;
            _cols = _board.Width;
            // Single throws unless exactly one field on the board has its Player flag set.
            _playerField = _board.Single(f => f.Player);
        }

        public IEnumerable<Field> Board
        {
            get { return _board; }
        }

        public Position PlayerPosition
        {
            get { return _playerField.Position; }
        }

        /// <summary>
        /// If the neighbour is IsEmpty the player just steps; if it holds a chest, the chest is
        /// pushed only when the field beyond it is IsEmpty, otherwise nothing changes and no
        /// counter moves.
        /// </summary>
        public void Move(IDirection direction)
        {
            var p = PlayerPosition.GetNeighbor(direction);
            var f = GetField(p);

            if(f.IsEmpty)
            {
                MovePlayer(f);
            }
            else if(f.Chest)
            {
                // The field two steps away in the direction of the move, where the pushed chest
                // would land.
                var nf = GetField(p.GetNeighbor(direction));
                if (nf.IsEmpty)
                {
                    f.Chest = false;
                    nf.Chest = true;
                    MovePlayer(f);
                    // A push raises both counters: Steps inside MovePlayer, Moves here.
                    Moves++;
                }
            }
        }

        public bool IsGameFinished()
        {
            // True when no goal field is left without a chest; a board with no goal fields at all
            // also counts as finished.
            return _board.Count(f => f.Finalfield && !f.Chest) <= 0;
        }

        private Field GetField(Position pos)
        {
            return _board[pos.X, pos.Y];
        }

        private void MovePlayer(Field destinationField)
        {
            // The old field is cleared before the cache is redirected, so the player flag stays on
            // exactly one field.
            _playerField.Player = false;
            destinationField.Player = true;
            _playerField = destinationField;
            Steps++;
        }

        /// <summary>
        /// Performs the same checks as Move without changing the board, reporting whether the
        /// player and a chest could be moved in that direction.
        /// </summary>
        public Memento GetMemento(IDirection direction)
        {
            _canReplacePlayer = false;
            _canReplaceChest = false;

            var p = PlayerPosition.GetNeighbor(direction);
            var f = GetField(p);

            if (f.IsEmpty)
            {
                _canReplacePlayer = true;
            }
            else if (f.Chest)
            {
                var p1 = f.Position.GetNeighbor(direction);
                var nf = GetField(p1);
                if (nf.IsEmpty)
                {
                    _canReplacePlayer = true;
                    _canReplaceChest = true;
                }
            }

            return new Memento(direction, _canReplacePlayer, _canReplaceChest);
        }

        public class Memento
        {
            private XYList<Field> board;

            public Memento(IDirection direction, bool canReplacePlayer, bool canReplaceChest)
            {
         
            }

            private XYList<Field> GetBoard()
            {
                return board;
            }     
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if(handler == null)return;
            handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            // Fields are read row by row; col restarts at 1 and a line break is added after every
            // _cols fields, so a width of 3 over 6 fields gives two lines of three characters.
            var sb = new StringBuilder();
            int col = 1;
            foreach (var field in Board)
            {
                if(col > _cols)
                {
                    col = 1;
                    sb.Append(Environment.NewLine);
                }

                // Order matters: walls come first, then player and chest on a goal field ('+',
                // '*'), then a bare goal, so a player or chest standing on a goal is never written
                // as '@' or '$'.
                if(field.Wall)
                {
                    sb.Append('#');
                }
                else if (field.Finalfield && field.Player)
                {
                    sb.Append('+');
                }
                else if (field.Finalfield && field.Chest)
                {
                    sb.Append('*');
                }
                else if (field.Finalfield)
                {
                    sb.Append('.');
                }
                else if (field.Player)
                {
                    sb.Append('@');
                }
                else if(field.Chest)
                {
                    sb.Append('$');
                }
                else
                {
                    sb.Append(' ');
                }
                col++;
            }
            return sb.ToString();
        }
    }
}
