/*
 * Functions assignable to a digital input. Numbers are explicit and run 0 to 50 without gaps.
 * Related members are split, though: the pump 1-2 switches, contactor feedback and motor
 * protection are numbered low, while their pump 3-6 counterparts start at 24, 32 and 36.
 */
namespace display_viewer.control
{
    public enum DiFunction
    {
        NoFunction = 0,
        ExternalFault = 1,
        AlarmReset = 2,
        AlarmRelayReset = 3,

        OnOffPump1 = 4,
        AutoManPump1 = 5,
        OnOffPump2 = 6,
        AutoManPump2 = 7,

        FloatSwitch1 = 8,
        FloatSwitch2 = 9,
        FloatSwitch3 = 10,
        FloatSwitch4 = 11,
        FloatSwitch5 = 12,

        ContactorFeedbackPump1 = 13,
        ContactorFeedbackPump2 = 14,
        ContactorFeedbackMixer = 15,
        FailPhase = 16,

        EnergyCounter = 17,
        VolumeCounter = 18,

        MotorProtectionPump1 = 19,
        MotorProtectionPump2 = 20,
        AntiSeizing = 21,

        DailyEmptying = 22,
        FoamDraining = 23,

        /// <summary>
        /// As for pumps 1 and 2, on/off takes the even number and auto/manual the following odd
        /// one.
        /// </summary>
        OnOffPump3 = 24,
        AutoManPump3 = 25,
        OnOffPump4 = 26,
        AutoManPump4 = 27,
        OnOffPump5 = 28,
        AutoManPump5 = 29,
        OnOffPump6 = 30,
        AutoManPump6 = 31,

        ContactorFeedbackPump3 = 32,
        ContactorFeedbackPump4 = 33,
        ContactorFeedbackPump5 = 34,
        ContactorFeedbackPump6 = 35,

        MotorProtectionPump3 = 36,
        MotorProtectionPump4 = 37,
        MotorProtectionPump5 = 38,
        MotorProtectionPump6 = 39,
        Interlock = 40,

        VfdReadyPump1 = 41,
        VfdReadyPump2 = 42,
        VfdReadyPump3 = 43,
        VfdReadyPump4 = 44,
        VfdReadyPump5 = 45,
        VfdReadyPump6 = 46,

        OverflowSwitch = 47,
        UserDefCounter1 = 48,
        UserDefCounter2 = 49,
        UserDefCounter3 = 50
    }
}
