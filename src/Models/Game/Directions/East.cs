/*
 * Direction whose offsets are one along X and zero along Y.
 */
namespace Sokoban7.Models.Game.Directions
{
    public class East : IDirection
    {
        public int Dy
        {
            get { return 0; }
        }

        public int Dx
        {
            get { return 1; }
        }
    }
}
