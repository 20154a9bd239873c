using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Ingit.GWX5
{
    /// <summary>
    /// Mouse handling modes of the engine; 0 switches mouse handling off, so values must not be
    /// renumbered.
    /// </summary>
    [TypeLibType((short)0)]
    public enum GWX_MouseType
    {
        /// события мыши не обрабатываются
        GWX_MouseTypeNull = 0,
        /// движение мыши
        GWX_MouseTypeMove = 1,    
        /// нажатие клавиши мыши
        GWX_MouseTypeUp = 2,        
        /// нажатие-движение клавиши мыши
        GWX_MouseTypeUpDown = 3,    
        /// отпускание клавиши мыши
        GWX_MouseTypeDown = 4,    
        /// отпускание-движение клавиши мыши
        GWX_MouseTypeDownUp = 5,
        /// вращение "колесиком"
        GWX_MouseTypeRotate = 6,    
        /// центрирование карты в точку щелчка
        GWX_MouseTypeCenter = 7,
	/// нажатие на объект и позиционирование
        GWX_MouseTypeLocate = 8,
    }
}
