/*
 * Vehicle icon enums: one colour scheme and four states, moving or stopped, selected or not.
 */
namespace ZalbeNex.Data.Drawing
{
    public enum VehicleImageSheme
    {
        Blue
    }

    public enum VehicleImageType
    {
        Stopped,
        StoppedSelected,
        Moving,
        MovingSelected
    }
}
