/*
 * Unit step toward the top of the board: y decreases, x unchanged.
 */
namespace Sokoban7.Models.Game.Directions
{
    public class North : IDirection
    {
        public int Dy
        {
            get { return -1; }
        }

        public int Dx
        {
            get { return 0; }
        }
    }
}
