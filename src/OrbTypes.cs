/*
 * Names six orb kinds, numbered zero to five in order.
 */
namespace PlatformHack
{
    public enum OrbTypes
    {
        Health,
        XP,
        Power,
        Melee,
        Ranged,
        Artifact,
    }
}
