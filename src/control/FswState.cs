/*
 * On or off state of a float switch, or not present.
 */
namespace display_viewer.control
{
    public enum FswState
    {
        SwitchOff = 0,
        SwitchOn = 1,
        NotPresent = 2
    }
}
