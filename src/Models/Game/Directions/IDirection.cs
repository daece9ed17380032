namespace Sokoban7.Models.Game.Directions
{
    /// <summary>
    /// A step of one field: Dx columns to the right and Dy rows down.
    /// </summary>
    public interface IDirection
    {
        int Dx { get; }
        int Dy { get; }
    }
}
