using System.ComponentModel;

namespace Sokoban7.Models.Game
{
    /// <summary>
    /// A field represents a player,chest,wall it self. It contains a position.  
    /// </summary>
    public class Field : INotifyPropertyChanged
    {
        // Immutable.
        private readonly Position _position;

        // Mutable.
        private bool _hasPlayer;
        private bool _hasChest;
        private bool _isWall;
        private bool _isFinalfield;


        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(int x, int y)
        {
            _position = new Position(x, y);
        }

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public Position Position
        {
            get { return _position; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            // Finalfield is ignored, so a bare goal counts as empty.
            get { return !_isWall && !_hasChest && !_hasPlayer; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fieldhas a <see cref="Player"/>.
        /// </summary>
        /// <value><c>true</c> if  this fieldhas a <see cref="Player"/>; otherwise, <c>false</c>.</value>
        public bool Player
        {
            get { return _hasPlayer; }
            set
            {
                if (value == _hasPlayer)
                    return;
                _hasPlayer = value;
                // Only DisplayValue is announced; a binding to Player itself does not refresh. The
                // same holds for the other flags.
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fieldhas a <see cref="Chest"/>.
        /// </summary>
        /// <value><c>true</c> if  this fieldhas a <see cref="Chest"/>; otherwise, <c>false</c>.</value>
        public bool Chest
        {
            get { return _hasChest; }
            set
            {
                if (value == _hasChest)
                    return;
                _hasChest = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fieldhas a <see cref="Wall"/>.
        /// </summary>
        /// <value><c>true</c> if  this fieldhas a <see cref="Wall"/>; otherwise, <c>false</c>.</value>
        public bool Wall
        {
            get { return _isWall; }
            set
            {
                if (value == _isWall)
                    return;
                _isWall = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fieldhas a <see cref="Finalfield"/>.
        /// </summary>
        /// <value><c>true</c> if  this fieldhas a <see cref="Finalfield"/>; otherwise, <c>false</c>.</value>
        public bool Finalfield
        {
            get { return _isFinalfield; }
            set
            {
                if (value == _isFinalfield)
                    return;
                _isFinalfield = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// Wall wins; a goal with neither chest nor player shows Final; otherwise a chest shows
        /// Chest and a player shows Player, with or without a goal, e.g. chest on goal returns
        /// Chest.
        /// </summary>
        public DisplayValue DisplayValue
        {
            get
            {
                if (Wall)
                    return DisplayValue.Wall;
                if (Finalfield && !(Chest || Player))
                    return DisplayValue.Final;
                if (Chest)
                    return DisplayValue.Chest;
                if (Player)
                    return DisplayValue.Player;
                if (Chest && Finalfield)
                    return DisplayValue.ChestFinal;
                if (Player && Finalfield)
                    return DisplayValue.PlayerFinal;
                
                
                // Finalfield is being drawn separately.
               
                return DisplayValue.Empty;


            }
        }


        /// <summary>
        /// Shallow copy: the clone shares the Position instance and also copies the PropertyChanged
        /// delegate, so the original's subscribers hear the clone's changes.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            var propertyChangedHandler = PropertyChanged;
            if (propertyChangedHandler == null)
                return;
            propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
