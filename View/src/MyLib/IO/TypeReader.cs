/*
 * Builds typed reads on an IReader that delivers exact byte counts. Each number is its fixed size
 * in bytes converted by BitConverter in the machine's byte order; a byte array is a UInt16 length
 * followed by that many bytes; a string is such an array decoded as UTF-8. Every Read returns
 * false, with a zero or null value, when the stream ends early.
 */
using System;
using System.Text;

namespace MyLib.IO
{
  /// <summary>
  /// Reads the typed values that TypeWriter writes: arrays and strings carry a UInt16 length
  /// prefix, strings are UTF-8.
  /// </summary>
  public class TypeReader: ITypeReader
  {
    private Encoding _encoding;
    private IReader  _reader;

    //--- Constructor ---
    public TypeReader(IReader reader)
    {
      _reader = reader;
      _encoding = Encoding.UTF8;
    }

    //--- Public ---
    public void Close()
    {
      _reader.Close();
    }

    public long CurrentPosition
    {
      get { return _reader.CurrentPosition; }
    }

    public double ReadPercentage
    {
      get { return _reader.ReadPercentage; }
    }

    //--- Private
    private byte[] read(int count)
    {
      byte[] buffer = new byte[count];
      // On a short stream the partly filled buffer is dropped and null returned, though the bytes
      // already consumed stay consumed.
      return _reader.Read(buffer, count) ? buffer : null;
    }

    //--- Read ---
    public bool Read(out byte[] buffer)
    {
      UInt16 length;
      // With a length prefix of 5 and five bytes following, the result is a 5-byte array; if only
      // three follow, the result is null and false. A prefix of 0 gives an empty array and true,
      // which is why the longest array is 65535 bytes.
      buffer = Read(out length) ? read(length) : null;
      return buffer != null;
    }

    public bool Read(out byte val)
    {
      byte[] buffer = read(1);
      val = buffer != null ? buffer[0] : (byte)0;
      return buffer != null;
    }

    public bool Read(out double val)
    {
      byte[] buffer = read(sizeof(double));
      val = buffer != null ? BitConverter.ToDouble(buffer, 0) : 0;
      return buffer != null;
    }

    public bool Read(out Int16 val)
    {
      byte[] buffer = read(sizeof(Int16));
      val = buffer != null ? BitConverter.ToInt16(buffer, 0) : (Int16)0;
      return buffer != null;
    }

    public bool Read(out Int32 val)
    {
      byte[] buffer = read(sizeof(Int32));
      val = buffer != null ? BitConverter.ToInt32(buffer, 0) : 0;
      return buffer != null;
    }

    public bool Read(out string st)
    {
      byte[] bytes;
      // A zero-length array decodes to "", so an empty string reads back as "" with true, not as
      // null.
      st = Read(out bytes) ? _encoding.GetString(bytes) : null;
      return st != null;
    }

    public bool Read(out UInt16 val)
    {
      byte[] buffer = read(sizeof(UInt16));
      val = buffer != null ? BitConverter.ToUInt16(buffer, 0) : (UInt16)0;
      return buffer != null;
    }
  }
}
