/*
 * Functions assignable to a digital output. Values are explicit: starts for pumps 3-6 use 22-25
 * and VFD reverse uses 26-31. The dry-running alarm relay takes 32, the highest, although it is
 * listed among the other alarm relays.
 */
namespace display_viewer.control
{
    public enum DoFunction
    {
        NoFunction = 0,
        SystemReady = 1,
        SystemOperation = 2,
        SystemWarning = 3,
        SystemAlarm = 4,

        Pump1Start = 5,
        Pump2Start = 6,
        Pump3Start = 22,
        Pump4Start = 23,
        Pump5Start = 24,
        Pump6Start = 25,

        MixerStart = 7,
        CustomRelay = 8,

        AlarmRelayCustom = 9,
        AlarmRelayHighLevel = 10,
        AlarmRelayCritical = 11,
        AlarmRelayAllAlarms = 12,
        AlarmRelayAllAlarmsAndWarnings = 13,
        AlarmRelayDryRunning = 32,

        UserIo1 = 14,
        UserIo2 = 15,
        UserIo3 = 16,
        UserIo4 = 17,
        UserIo5 = 18,
        UserIo6 = 19,
        UserIo7 = 20,
        UserIo8 = 21,

        VfdReversePump1 = 26,
        VfdReversePump2 = 27,
        VfdReversePump3 = 28,
        VfdReversePump4 = 29,
        VfdReversePump5 = 30,
        VfdReversePump6 = 31
    }
}
