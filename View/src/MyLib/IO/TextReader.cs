using System.IO;
using System.Text;

namespace MyLib.IO
{
  /// <summary>
  /// Reads a text stream line by line in the system's code page (a byte-order mark overrides it),
  /// keeping the last line and its number for error reports.
  /// </summary>
  public class TextReader: ITextReader
  {
    private Stream       _stream;
    private StreamReader _reader;

    //--------------------------------------------------------------- Constructor
    public TextReader(Stream stream)
    {
      _stream = stream;
      _reader = new StreamReader(stream, Encoding.Default, true);
    }

    public string CurrentLine { get; private set; }

    /// <summary>
    /// 1 for the first line; 0 before any line is read.
    /// </summary>
    public int LineNumber { get; private set; }

    /// <summary>
    /// 0 for a stream whose length is not known.
    /// </summary>
    public double ProgressPercentage
    {
      get { return _stream.CanSeek && _stream.Length > 0 ? 100.0 * _stream.Position / _stream.Length : 0; }
    }

    public string ReadNextLine()
    {
      CurrentLine = _reader.ReadLine();
      if (CurrentLine != null)
      {
        LineNumber++;
      }
      return CurrentLine;
    }

    public void Close()
    {
      _reader.Close();
    }
  }
}
