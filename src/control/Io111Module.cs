/*
 * Selects one of six modules; numbering is zero-based, so No1 is 0.
 */
namespace display_viewer.control
{
    public enum Io111Module
    {
        No1 = 0,
        No2 = 1,
        No3 = 2,
        No4 = 3,
        No5 = 4,
        No6 = 5
    }
}
