/*
 * Functions assignable to an analog output, numbered 0 to 10 in declaration order.
 */
namespace display_viewer.control
{
    public enum AoFunction
    {
        NoFunction = 0,
        Level = 1,
        VfdPump1 = 2,
        VfdPump2 = 3,
        VfdPump3 = 4,
        VfdPump4 = 5,
        VfdPump5 = 6,
        VfdPump6 = 7,
        UserDefined1 = 8,
        UserDefined2 = 9,
        UserDefined3 = 10
    }
}
