/*
 * Groups an alarm under the system, pump 1 or pump 2.
 */
namespace display_viewer.control
{
    public enum AlarmCategory
    {
        System = 0,
        Pump1 = 1,
        Pump2 = 2
    }
}
