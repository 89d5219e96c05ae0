/*
 * Names three special tile kinds: Chest, Exit and Hive.
 */
namespace PlatformHack
{
    public enum SpecialTileType
    {
        Chest,
        Exit,
        Hive,
    }
}
