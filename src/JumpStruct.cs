using System;

namespace PlatformHack
{
    /// <summary>
    /// Store information about the jump, especially for space jumps
    /// </summary>
    public struct JumpStruct
    {
        public int curNumJump; // which jump we're on
        public int totalNumJump; // total jumps allowed
        public bool isJumping; // is the jump active (allows for hold jump behavior)
        public bool wasJumping; // was the jump active last frame
        public float jumpTime; // used in the hold jump calculation
        public TimeSpan jumpTimer; // last jump time for spacing the jumps out
    }
}
