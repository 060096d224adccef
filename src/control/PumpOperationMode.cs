/*
 * Pump switch setting off, on or auto; SimulatorConfig stores it as its number.
 */
namespace display_viewer.control
{
    public enum PumpOperationMode
    {
        Off = 0,
        On = 1,
        Auto = 2
    }
}
