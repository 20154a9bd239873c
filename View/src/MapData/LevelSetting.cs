/*
 * Mutable holder of three integer level fields, each starting at -1 until assigned.
 */
using System;

namespace MapData
{
  public class LevelSetting
  {
    //------------------------------------------------------------- Constructor
    public LevelSetting()
    {
    }
    
    public Int32 EndRangeBit = -1;
    public Int32 Index = -1;
    public Int32 StartRangeBit = -1;
  }
}
