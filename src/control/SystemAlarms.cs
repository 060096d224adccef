namespace display_viewer.control
{
    public enum SystemAlarms
    {
        FswInconsistency = 0,
        ConflictingLevels = 1,
        HardwareFault = 2,
        ExternalError = 3,
        MainSupplyFault = 4,
        ComErrorIO351 = 5,
        CIUCardFailure = 6,
        ScadaCallbackError = 7,
        SimCardFault = 8
    }
}
