/*
 * Mixer stopped, running or not present, numbered 0 to 2.
 */
namespace display_viewer.control
{
    public enum MixerState
    {
        Stopped = 0,
        Running = 1,
        NotPresent = 2
    }
}
