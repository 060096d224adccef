/*
 * Which sensor controls the pit level, with None as 3.
 */
namespace display_viewer.control
{
    public enum PitLevelControlType
    {
        FloatSwitch = 0,
        PressureSensor = 1,
        UltraSonicSensor = 2,
        None = 3
    }
}
