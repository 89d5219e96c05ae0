using Xunit;

namespace PlatformHack.Tests
{
    /// <summary>
    /// The tests that start the game share one window system and MonoGame's static state, so they
    /// run one at a time.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }
}
