#region Using Directives

using ZalbeNex.Data.Properties;
using ZalbeNex.Data.Routes;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	/// <summary>
	/// Дискретный датчик открытия дверей
	/// </summary>
	public class OpenCoverSensor : DigitalSensorBase
	{
		#region Constructors (1)

		/// <summary>
		/// Конструктор
		/// </summary>
		public OpenCoverSensor()
		{
			Name = Resources.OpenCoverSensor_Name;
			Enabled = true;
			EnableMessage = true;
			ShowMessageDialog = false;
		}

		#endregion Constructors 
		#region Properties

		/// <summary>
		/// Определяет используется ли встроенный в модем дискретный входфдля работы с датчиком
		/// </summary>
		public bool InnerSensor { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Возвращает состояние датчика(Активен/Пассивен)
		/// </summary>
		/// <param name="state"> Состояние датчика </param>
		/// <returns> Описание состояния </returns>
		public override string GetStateString(bool state)
		{
			if (!state)
			{
				return Resources.OpenCoverSensor_Passive;
			}

			return Resources.OpenCoverSensor_Active;
		}

		/// <summary>
		/// Декодирует состояние из точки маршрута
		/// </summary>
		/// <param name="point"> Точка маршрута</param>
		/// <returns> Состояние</returns>
		public bool DecodeState(RoutePoint point)
		{
			// An external sensor reads bit DIN of DIG_IO. The built-in input reads STAT0.
			if (!InnerSensor)
			{
				return DecodeState(point.DIG_IO);
			}

			return DecodeState(point.STAT0);
		}

		public override bool DecodeState(ushort value)
		{
			if (!InnerSensor)
			{
				return base.DecodeState(value);
			}

			// The built-in input is active when bit 0 is clear, for example 0x0002 gives true. DIN
			// and Inverted are ignored on this path.
			return ((value & 1) == 0);
		}

		#endregion 
	}
}
