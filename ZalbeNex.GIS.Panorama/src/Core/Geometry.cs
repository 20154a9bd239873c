using System;
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
	/// <summary>Рамка, заданная двумя точками (длинное число)</summary> 
	public struct DFrame
	{
		/// <summary>
		/// Empty is true only when all four coordinates are exactly zero; a zero-size frame at any
		/// other position is not Empty.
		/// </summary>
		public double  X1,Y1,X2,Y2;
		public bool Empty
		{
			get { return (X1.Equals(0)) && (X2.Equals(0)) && (Y1.Equals(0)) && (Y2.Equals(0)); }
		}

	}

	/// <summary>Описание графического объекта</summary> 
	[StructLayout(LayoutKind.Sequential)]
	public struct RSCOBJECT
	{
		/// <summary>Размер объекта</summary> 
		public UInt32 Length;
		/// <summary>Класс объекта</summary> 
		public UInt32 Code;
		/// <summary>Тип координат</summary> 
		public UInt32 Local;
		/// <summary>Номер сегмента карты</summary> 
		public UInt32 Segment;
		/// <summary>Знаменатель масштаба сегмента</summary> 
		public UInt32 Scale;
		/// <summary>Направление (-1=подпись слева вверх; 0=подпись по центру; 1=подпись справа вверх; 2=подпись справа строго горизонтальна; 3=подпись справа строго по вертикали; 4=подпись справа вниз; 5=подпись по центру вниз; 6=подпись слева вниз; 7=подпись слева строго горизонтальна; 100=фоновый рисунок)</summary> 
		public UInt32 Direct;
		/// <summary>Координнаты объекта</summary> 
		public UInt32 Bot;
		/// <summary>Координнаты в вершине</summary> 
		public UInt32 Top;
		/// <summary>имя</summary> 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;
		/// <summary>ключ</summary> 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Key;
		public void Init()
		{
			// This gives a one-space string; 32 is only buffer capacity. It keeps Name and Key
			// non-null before the struct is marshalled into the fixed 32-char fields.
			System.Text.StringBuilder S1 = new System.Text.StringBuilder(" ", 32);
			this.Name = S1.ToString();
			System.Text.StringBuilder S2 = new System.Text.StringBuilder(" ", 32);
			this.Key = S2.ToString();
		}
	}
	[StructLayout(LayoutKind.Sequential)]
	/// <summary>Структура, возвращаемая функцией GetBordScr</summary> 
	public struct RECT
	{
		public Int32 left;
		public Int32 top;
		public Int32 right;
		public Int32 bottom;
		/// <summary>Конструктор</summary>
		/// <param name="x">Координата по оси x</param>
		/// <param name="y">Координата по оси y</param>
		/// <param name="w">Ширина</param>
		/// <param name="h">Высота</param>
		public RECT(int x, int y, int w, int h)
		{
			left = x;
			top = y;
			// Right and bottom are origin plus size: RECT(10, 20, 100, 50) gives right 110, bottom
			// 70.
			right = x + w;
			bottom = y + h;
		}
		/// <summary>Обнуление полей</summary>
		public void Clear()
		{
			left = 0;
			top = 0;
			right = 0;
			bottom = 0;
		}
	}
	/// <summary>Двумерные координаты точки (длинное число)</summary> 
	public struct DOUBLEPOINT
	{
		public Double X,Y;
		public void Point(double x,double y)
		{ X = x; Y = y; }
	}

	/// <summary>Идентификатор объекта на карте</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MapObjDesc
	{
		/// <summary>Номер слоя</summary> 
		public Int32 ListNumber;
		/// <summary>Номер объекта в слое</summary> 
		public Int32 ObjectNumber;
		/// <summary>Номер карты</summary>
		public Int32 nMap;
		/// <summary>Номер контура (0 - нет выборки контура)</summary> 
		public Int32 SelectNumber;
		/// <summary>Ключ объекта (индекс)</summary> 
		public Int32 BaseKey;
		#region Public Methods

		public void Clear()
		{
			ListNumber = 0;
			ObjectNumber = 0;
			// nMap becomes -1 here, while default(MapObjDesc) leaves it 0.
			nMap = -1;
			SelectNumber = 0;
			BaseKey = 0;
		}
		#endregion Public Methods
	}

	//структура описаний семантики объекта
	[StructLayout(LayoutKind.Sequential)]
	public struct RscSemantic
	{		
		public int Code;                   //код семантики
		public int Type;                   //тип семантики
		public int Reply;                  //запрет корректировки семантики
		public int Enable;                       //доступность изменения семантики
		public int Service;                      //признак служебной
		public int Reserv;                       //признак резервной
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;                //наименование семантики
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=8)]
		public string Unit;                //наименование измерения
		public double Minimum;                    //минимальное значение
		public double Default;                    //значение по умолчанию
		public double Maximum;                    //максимальное значение
		public int Size;                         //количество цифр
		public int Decimal;                      //количество десятичных разрядов
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
		public string ShortName;
		public void Init()
		{
			// Each string is a single space; the lengths only match the field sizes as capacity.
			System.Text.StringBuilder S1 = new System.Text.StringBuilder(" ", 32);
			this.Name = S1.ToString();
			System.Text.StringBuilder S2 = new System.Text.StringBuilder(" ", 8);
			this.Unit = S2.ToString();
			System.Text.StringBuilder S3 = new System.Text.StringBuilder(" ", 16);
			this.ShortName = S3.ToString();
		}
	}

	/// <summary>Представление координат в формате Дд"ММ,ММММ'</summary> 
	public struct GEODEGREE
	{
		/// <summary>Дд - градусы</summary> 
		public Int32 Degree; 
		/// <summary>ММ - минуты</summary> 
		public Int32 Minute; 
		/// <summary>'ММММ - секунды</summary> 
		public Single Second;

		/// <summary>Преобрзование в градусы десятичной формы</summary> 
		public Double ToDegree() 
		{ 
			double d = 0;
			// Minute and Second must have the same sign as Degree, as FromDegree produces. The sum
			// is computed in float, then widened. Example: 55°45'30" = 55 + (2700 + 30) / 3600 =
			// 55.758333.
			d= this.Degree + (double)(this.Minute * 60 + this.Second) / 3600;
			return d; 
		}
		public static GEODEGREE FromDegree(double coord)
		{
			var g = new GEODEGREE();
			// The cast truncates toward zero, so every part keeps the sign of coord. Example:
			// 55.758333 gives 2730 s, so Minute 45 and Second about 30. -37.5 gives Degree -37,
			// Minute -30, Second 0.
			g.Degree = (Int32)coord;
			double fullsec = (coord - Math.Truncate(coord)) * 3600;
			g.Minute = (Int32)(fullsec / 60);
			g.Second = (Single)(fullsec - g.Minute * 60);
			
			return g;
		}
	}	//		GEODEGREE
}
