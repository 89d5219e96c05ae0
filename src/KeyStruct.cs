/*
 * Holds three flags, one per key, all false by default.
 */
namespace PlatformHack
{
    public struct KeyStruct
    {
        public bool DKey;
        public bool KKey;
        public bool QKey;
    }
}
