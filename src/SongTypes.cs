/*
 * Names the music tracks; Menu is zero and Wasteland is nine.
 */
namespace PlatformHack
{
    public enum SongTypes
    {
        Menu,
        Boss,
        Script,
        Village1,
        Village2,
        Forest1,
        Forest2,
        Mountain,
        Desert,
        Wasteland,
    }
}
