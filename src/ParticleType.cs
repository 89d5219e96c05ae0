/*
 * Names five particle kinds, numbered zero to four in order.
 */
namespace PlatformHack
{
    public enum ParticleType
    {
        Light,
        Fire,
        Lightning,
        Ice,
        Power,
    }
}
