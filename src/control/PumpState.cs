/*
 * Pump stopped or running, with stop disabled as 2 and not present as 3.
 */
namespace display_viewer.control
{
    public enum PumpState
    {
        Stopped = 0,
        Running = 1,
        StopDisabled = 2,
        NotPresent = 3
    }
}
