/*
 * Names four zombie kinds, weak through super, numbered zero to three.
 */
namespace PlatformHack
{
    public enum ZombieType
    {
        weak,
        strong,
        fast,
        super
    }
}
