/*
 * Immutable board coordinate. GetNeighbor returns a new Position one step away, so (3, 4) with
 * North gives (3, 3).
 */
using Sokoban7.Models.Game.Directions;

namespace Sokoban7.Models.Game
{
    public class Position
    {
        public int Y { get; private set; }
        public int X { get; private set; }

        public Position(int x, int y)
        {
            X = x;
            Y = y;
        }

        public Position GetNeighbor(IDirection direction)
        {
            return new Position(X + direction.Dx, Y + direction.Dy);
        }
    }
}
