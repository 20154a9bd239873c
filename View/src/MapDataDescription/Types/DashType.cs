/*
 * Line dash styles, coded 0 to 4, from solid through dash-dot-dot.
 */
namespace MapDataDescription.Types
{
    public enum DashType
    {
        SOLID      = 0,
        DASH       = 1,
        DOT        = 2,
        DASHDOT    = 3,
        DASHDOTDOT = 4
    }
}
