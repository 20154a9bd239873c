/*
 * Byte-level source that fills a buffer and reports read progress.
 */
namespace MyLib.IO
{
    public interface IReader
    {
        double ReadPercentage { get; }
        long CurrentPosition { get; }
        bool Read(byte [] buffer, int count);
        void Close();
    }
}
