/*
 * Saved record for one level: its number, the step and push counts, the board as text and whether
 * the level was completed.
 */
namespace Sokoban7.Models
{
    public class LevelState
    {
        public int LevelId { get; set; }
        public int Steps{ get; set; }
        public int Moves { get; set; }
        public string Board { get; set; }
        public bool Completed { get; set; }
    }
}
