/*
 * Writes raw byte arrays to an output, with Close to finish.
 */
namespace MyLib.IO
{
    public interface IWriter
    {
        void Write(byte[] data);
        void Close();
    }
}
