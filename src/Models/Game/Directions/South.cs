/*
 * Direction whose offsets are zero along X and one along Y.
 */
namespace Sokoban7.Models.Game.Directions
{
    public class South : IDirection
    {
        public int Dy
        {
            get { return 1; }
        }

        public int Dx
        {
            get { return 0; }
        }
    }
}
