using System.IO;

namespace MyLib.IO
{
  /// <summary>
  /// Reads raw bytes from a stream; the mirror of Writer.
  /// </summary>
  public class Reader: IReader
  {
    private Stream _stream;

    //--------------------------------------------------------------- Constructor
    public Reader(Stream stream)
    {
      _stream = stream;
    }

    //----------------------------------------------------------------------- Close
    public void Close()
    {
      _stream.Close();
    }

    //-------------------------------------------------------------------- Read
    /// <summary>
    /// Fills the buffer with exactly count bytes; false when the stream ends before that.
    /// </summary>
    public bool Read(byte[] buffer, int count)
    {
      int done = 0;
      while (done < count)
      {
        int n = _stream.Read(buffer, done, count - done);
        if (n <= 0)
        {
          return false;
        }
        done += n;
      }
      return true;
    }

    public long CurrentPosition
    {
      get { return _stream.Position; }
    }

    /// <summary>
    /// 0 for a stream whose length is not known.
    /// </summary>
    public double ReadPercentage
    {
      get { return _stream.CanSeek && _stream.Length > 0 ? 100.0 * _stream.Position / _stream.Length : 0; }
    }
  }
}
