namespace Rambo.Views.ClanGlobalMap
{
    /// <summary>
    /// Item ids of the fixed places on a clan's map. Item ids count from 1, and the ship, the clan
    /// map's first item, holds the first.
    /// </summary>
    public enum MapPosition
    {
        ClanShip = 1
    }
}
