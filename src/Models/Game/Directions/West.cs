/*
 * Unit step toward the left of the board: x decreases, y unchanged.
 */
namespace Sokoban7.Models.Game.Directions
{
    public class West : IDirection
    {
        public int Dy
        {
            get { return 0; }
        }

        public int Dx
        {
            get { return -1; }
        }
    }
}
