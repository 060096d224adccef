/*
 * Pump alarm kinds; only the first is numbered, so the rest are 1-5 by position.
 */
namespace display_viewer.control
{
    public enum PumpAlarms
    {
        OnOffAutoIllegal = 0,
        CommonPhaseError,
        OvertemperaturePtcIO351,
        ComErrorIO111,
        IO111Warning,
        IO111Alarm
    }
}
