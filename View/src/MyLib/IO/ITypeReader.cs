/*
 * Reads typed values one at a time. Each Read returns a bool and passes the value out, and the
 * reader also reports progress and position.
 */
namespace MyLib.IO
{
    public interface ITypeReader
    {
        double ReadPercentage { get; }
        long CurrentPosition { get; }

        bool Read(out byte b);
        bool Read(out ushort uh);
        bool Read(out short h);
        bool Read(out int n);
        bool Read(out double f);
        bool Read(out string str);
        bool Read(out byte[] buffer);

        void Close();
    }
}
