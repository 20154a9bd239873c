/*
 * Flags whether an object is signed; the flag can be read and set.
 */
namespace View.DataObjects
{
    public interface ISignableObject
    {
        bool IsSigned { get; set; }
    }
}
