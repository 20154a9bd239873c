/*
 * Thin IWriter over a Stream that writes whole byte arrays and, on Close, flushes before closing.
 */
using System.IO;

namespace MyLib.IO
{
  public class Writer: IWriter
  {
    private Stream _stream;

    //--------------------------------------------------------------- Constructor
    public Writer(Stream stream)
    {
      _stream = stream;
    }
    
    //----------------------------------------------------------------------- Close
    public void Close()
    {
      // Flushing first pushes any buffered bytes out before the stream is closed.
      _stream.Flush();
      _stream.Close();
    }
    
    //-------------------------------------------------------------------- Write
    public void Write(byte[] data)
    {
      _stream.Write(data, 0, data.Length);
    }
  }
}
