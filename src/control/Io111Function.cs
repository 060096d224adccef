/*
 * Measurement functions of an IO 111 module, numbered 0 to 9 in declaration order.
 */
namespace display_viewer.control
{
    public enum Io111Function
    {
        Temperature = 0,
        TemperaturePt100 = 1,
        TemperaturePt1000 = 2,
        TemperatureMainBearings = 3,
        TemperatureSupportBearings = 4,
        WaterInOil = 5,
        Resistance = 6,
        Vibration = 7,
        Moisture = 8,
        ThermalSwitch = 9
    }
}
