/*
 * Names eight compass directions plus Center, which has value eight.
 */
namespace PlatformHack
{
    public enum TileSetType
    {
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest,
        Center,
    }
}
