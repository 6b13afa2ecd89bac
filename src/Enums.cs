using System;

namespace Ixvotix.SignalLab
{
    /// <summary>
    /// Type of thread buffer synchronization.
    /// </summary>
    public enum SynchronizeType
    {
        None = 0
    }

    /// <summary>
    /// Whether a level is detected when the value is below it or above it.
    /// </summary>
    public enum LevelDetectMode
    {
        Below = 0,
        Above
    }
}
