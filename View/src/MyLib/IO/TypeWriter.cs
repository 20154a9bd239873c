/*
 * Serializes values into an IWriter as raw bytes. Numbers go through BitConverter, so they use the
 * machine's byte order and fixed sizes of 2, 4 or 8 bytes. A single byte is written as is, with no
 * prefix. Byte arrays and strings carry a UInt16 length prefix, and strings are UTF-8 encoded
 * first.
 */
using System;
using System.Text;

namespace MyLib.IO
{
  public class TypeWriter: ITypeWriter
  {
    private Encoding _encoding;
    private IWriter  _writer;

    //--- Constructor ---
    public TypeWriter(IWriter writer)
    {
      _writer = writer;
      initialize();
    }
    
    //--- Public ---
    public void Close()
    {
      _writer.Close();
    }
    
    //--- Private
    private void initialize()
    {
      _encoding = Encoding.UTF8;
    }
    
    //--- Write ---
    public void Write(byte[] buffer)
    {
      // The length prefix is cast checked to UInt16, so a length above 65535 throws an
      // OverflowException before anything is written.
      Write(checked((UInt16)buffer.Length));
      _writer.Write(buffer);
    }
    
    public void Write(byte val)
    {
      byte[] buffer = {val};
      _writer.Write(buffer);
    }
    
    public void Write(double val)
    {
      _writer.Write(BitConverter.GetBytes(val));
    }
    
    public void Write(Int16 val)
    {
      _writer.Write(BitConverter.GetBytes(val));
    }
    
    public void Write(Int32 val)
    {
      _writer.Write(BitConverter.GetBytes(val));
    }
    
    public void Write(string st)
    {
      // The prefix counts encoded bytes, not characters: "é" encodes to two bytes, giving a prefix
      // of 2.
      byte[] bytes = _encoding.GetBytes(st);
      Write(bytes);
    }
    
    public void Write(UInt16 val)
    {
      _writer.Write(BitConverter.GetBytes(val));
    }
  }
}
