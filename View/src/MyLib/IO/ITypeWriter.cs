/*
 * Writes the same value kinds that ITypeReader reads, with Close ending the output.
 */
namespace MyLib.IO
{
    public interface ITypeWriter
    {
        void Write(byte b);
        void Write(ushort uh);
        void Write(short h);
        void Write(int n);
        void Write(double f);
        void Write(string str);
        void Write(byte[] buf);

        void Close();
    }
}
