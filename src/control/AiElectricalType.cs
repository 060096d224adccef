/*
 * Analog input signal ranges; value 3 is unused and not-applicable is 4.
 */
namespace display_viewer.control
{
    public enum AiElectricalType
    {
        Range0_20mA = 0,
        Range4_20mA = 1,
        Range0_10V = 2,
        RangeNA = 4
    }
}
