/*
 * Abstract base of map objects holding attribute fields, a type code starting at -1 and Borders
 * that start empty. Subclasses call onDataAdded to fold each geometry's borders into Borders.
 * Initialize runs their setObjectDescription.
 */
using System;
using MapData.ObjectData;

namespace MapData.Objects
{
  public abstract class AObject
  {
    private Int32 _type = -1;
    
    public String Email;
    public Int32  EndLevel;
    public String Fax;
    public String HouseNumber;
    public String Label;
    public String Phone;
    public String StreetDesc;
    public String Text;
    public String WebPage;

    public Int32 CityIdx = -1;
    public Int32 Object_Id = -1;

    public AObject()
    {
      Borders = new Data.Borders();
    }
    
    //-------------------------------------------------------- Initialize
    public void Initialize()
    {
      setObjectDescription();
    }
    
    public Int32 Type
    {
      get {return _type;}
      set
      {
        // Assigning the current value leaves the field unchanged.
        if(_type != value)
        {
          _type = value;
        }
      }
    }
    
    public Data.Borders Borders { get; private set; }

    protected void onDataAdded(AData data)
    {
      // Each added data block's borders are folded into the object's Borders.
      Borders.Include(data.Borders);
    }
    
    protected abstract void setObjectDescription();
  }
}
