namespace Sokoban7.Models.Game
{
    /// <summary>
    /// What a field shows.
    /// </summary>
    public enum DisplayValue
    {
        Empty,
        Wall,
        Final,
        Chest,
        Player,
        ChestFinal,
        PlayerFinal
    }
}
