/*
 * Base for on/off sensors that read one bit out of a 16-bit input word. The decoding methods shift
 * the word right by the bit number, keep the lowest bit and flip it when Inverted is set. The
 * state then maps to ActiveString or PassiveString, or to "---" when the sensor is not Enabled.
 * DetectSignalChange keeps OldState and State in step with the latest reading.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	/// <summary>
	/// Абстрактный класс для устройства(Дискретный датчик)
	/// </summary>
	public abstract class DigitalSensorBase : SensorBase, IDigitalSensor
	{
		public bool Inverted { get; set; }
		public bool EnableMessage { get; set; }
		private bool _messageOnEnabled = true;
		public bool EnableMessageOnEnabled
		{
			get { return _messageOnEnabled; }
			set { _messageOnEnabled = value; }
		}

		private bool _messageOnDisabled = true;
		public bool EnableMessageOnDisabled
		{
			get { return _messageOnDisabled; }
			set { _messageOnDisabled = value; }
		}

		protected DigitalSensorBase()
		{
		}

		public bool OldState { get; set; }

		public bool State { get; set; }

		public bool ShowMessageDialog { get; set; }

		private string _activeString = "датчик включен";

		public string ActiveString
		{
			get { return _activeString; }
			set { _activeString = value; }
		}
		private string _passiveString = "датчик выключен";

		public string PassiveString
		{
			get { return _passiveString; }
			set { _passiveString = value; }
		}

		public int DIN { get; set; }

		public virtual string GetStateString(bool state)
		{
			// This overload ignores Enabled and never returns "---".
			if (!state)
			{
				return PassiveString;
			}

			return ActiveString;
		}

		public string GetStateString(int index, ushort data)
		{
			// Shift binds tighter than the mask, so with data 4 (binary 100) and index 2 the
			// shifted value is 1 and the state is active.
			var state = (data >> index & 1) > 0;
			if (Inverted) state = !state;
			var result = state ? _activeString : _passiveString;
			if (!Enabled) result = "---";
			return result;
		}


		public virtual bool DecodeState(ushort value)
		{
			var state = (value >> DIN & 1) > 0;
			if (Inverted) state = !state;
			return state;
		}

		public override Dictionary<string, object> GetValue(RoutePoint point)
		{
			// Keyed by the sensor's Name; the value is the bit of DIG_IO at position DIN, after
			// inversion.
			return new Dictionary<string, object> { { Name, DecodeState(point.DIG_IO) } };
		}

		public bool DecodeState(ushort value, int index)
		{
			var state = (value >> index & 1) > 0;
			if (Inverted) state = !state;
			return state;
		}

		/// <summary>
		/// Возвращает состояние датчика(Активен/Пассивен)
		/// </summary>
		/// <returns></returns>
		public virtual string GetStateString()
		{
			string result = State ? _activeString : _passiveString;
			if (!Enabled) result = "---";
			return result;
		}
		#region IDigitalSensor Members
		/// <summary>
		/// Определяет наступило ли изменение сигнала 
		/// </summary>
		/// <param name="newState"> Новое состояние </param>
		/// <returns> Результат </returns>
		public bool DetectSignalChange(bool newState)
		{
			var result = false;
			// Only a differing reading updates OldState and State and returns true; a repeated
			// reading leaves both untouched. OldState starts false, so a first false reading
			// reports no change.
			if (newState != OldState)
			{
				result = true;
				OldState = newState;
				State = newState;
			}

			return result;
		}
		#endregion
	}
}
