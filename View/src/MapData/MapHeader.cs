using System;
using System.Collections.Generic;
using System.Linq;

namespace MapData
{
  public class MapHeader
  {
    private Int32 _levelCount;
    private List<LevelSetting> _levelSettings;

    public String Copyright;
    public String CopyrightDate;
    public String Name;
    
    //-------------------------------------------------------------- Constructor
    public MapHeader()
    {
    }
    
    //------------------------------------------------------------- Levels
    public Int32 LevelCount
    {
      set
      {
        // Counts below 2 throw: 1 or 0 fails, while 3 builds three settings.
        if(value < 2)
        {
          throw new Exception("Value 'Levels' in header must be from 2 to 10.");
        }
        
        _levelCount = value;
        // Each assignment discards the previous list, so earlier edits are replaced by entries at
        // -1.
        _levelSettings = new List<LevelSetting>(value);
        for(Int32 i = 0; i < value; ++i)
        {
          _levelSettings.Add(new LevelSetting());
        }
      }
      get {return _levelCount;}
    }
    
    //------------------------------------------------------------ LevelSettings
    public List<LevelSetting> LevelSettings
    {
      get
      {
        if(_levelSettings == null)
        {
          throw new Exception("You must define 'LevelSettings' before using it.");
        }
        return _levelSettings;
      }
    }
  }
}
