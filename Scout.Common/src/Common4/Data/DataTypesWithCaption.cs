/*
 * Builds descriptive metadata for each value of the DataType enum: a caption, a measurement
 * string, an allowed MinValue to MaxValue range, a Factor, a display Precision and a short code.
 * The constructor fills these from one switch over the enum. The static DataTypes property lazily
 * caches one instance per enum value, and GetDataTypeByShortUniqueName searches that cache by
 * short code. Instances raise PropertyChanged on every property set. They compare by value,
 * convert implicitly to DataType, and can be compared directly with a DataType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Scout.Common.Enums;
using Scout.Common.Properties;

namespace Scout.Common.Common4.Data
{
	public class DataTypesWithCaption : INotifyPropertyChanged
	{
	    /// <summary>
	    /// Cache behind DataTypes; it stays null until the first read of that property and then
	    /// holds the same list for the rest of the process.
	    /// </summary>
	    private static List<DataTypesWithCaption> _dataTypesList;

		#region NotifyPropertyChanged

	    /// <summary>
	    /// Backing fields for the notifying properties below; Equals and GetHashCode read these
	    /// fields directly rather than going through the properties.
	    /// </summary>
	    private string _caption;
        private string _measureString;
        private int _maxValue;
        private int _minValue;
        private double _factor;
        private double _precision;
        private DataType _dataType;
        private string _shortUniqueName;

        /// <summary>
        /// Returns the shared cached list, so callers that change an item or the list itself change
        /// what every later caller sees.
        /// </summary>
        public static List<DataTypesWithCaption> DataTypes
	    {
	        get
	        {
	            // The list is filled only once, on first access, with one entry per value returned
	            // by Enum.GetValues, in that method's order.
	            if (_dataTypesList == null)
	            {
	                _dataTypesList = new List<DataTypesWithCaption>();
	                foreach (DataType type in Enum.GetValues(typeof(DataType)).Cast<DataType>())
	                {
	                    _dataTypesList.Add(new DataTypesWithCaption(type));
	                }
	            }
	            return _dataTypesList;
	        }
	    }

		/// <summary>
		/// Looks up by the exact, case-sensitive short code, so "FRQ" and "FRQex" resolve to
		/// different entries, and a null code never matches because every instance starts with an
		/// empty code.
		/// </summary>
		public static DataTypesWithCaption GetDataTypeByShortUniqueName(string shortUniqueName)
		{
			// The cache is scanned twice, once by Exists and once by First, and both scans use the
			// same predicate.
			if (!DataTypes.Exists(x => x.ShortUniqueName == shortUniqueName))
			{
				// An unknown code yields a fresh Off instance rather than the cached one; it is
				// equal to the cached Off by value but not by reference.
				return new DataTypesWithCaption(DataType.Off);
			}

			return DataTypes.First(x => x.ShortUniqueName == shortUniqueName);
		}

	    /// <summary>
	    /// Maps only DiscreteState, Alarm and Ignition to bool; every other data type throws an
	    /// ArgumentException with no message, so callers must restrict themselves to those three or
	    /// catch the exception.
	    /// </summary>
	    public static Type GetTypeByDataType(DataType dataType)
	    {
	        switch (dataType)
	        {
                case DataType.DiscreteState:
                case DataType.Alarm:
                case DataType.Ignition:
                    return typeof(bool);
                default:
                    throw new ArgumentException();
	        }
	    }

	    /// <summary>
	    /// Raised by every property setter below through OnPropertyChanged, even when the new value
	    /// equals the old one.
	    /// </summary>
	    public event PropertyChangedEventHandler PropertyChanged;

	    public DataType DataType
		{
			get { return _dataType; }
			set
			{
				_dataType = value;
				OnPropertyChanged("DataType");
			}
		}

        public string Caption
        {
            get { return _caption; }
        	set
            {
            	_caption = value;
				OnPropertyChanged("Caption");
			}
        }

        public string MeasureString
        {
            get { return _measureString; }
        	set
            {
            	_measureString = value;
				OnPropertyChanged("MeasureString");
			}
        }

        public int MaxValue
        {
            get { return _maxValue; }
        	set
            {
            	_maxValue = value;
				OnPropertyChanged("MaxValue");
			}
        }

        public int MinValue
        {
            get { return _minValue; }
        	set
            {
            	_minValue = value;
				OnPropertyChanged("MinValue");
			}
        }

        public double Factor
        {
            get { return _factor; }
        	set
            {
				_factor = value;
				OnPropertyChanged("Factor");
			}
        }

        public double Precision
        {
            get { return _precision; }
        	set
            {
            	_precision = value;
				OnPropertyChanged("Precision");
            }
        }

        public string ShortUniqueName
        {
            get { return _shortUniqueName; }
        	set
            {
				_shortUniqueName = value;
				OnPropertyChanged("ShortUniqueName");
			}
        }

        /// <summary>
        /// Starts from shared defaults (MinValue 0, Factor 1, Precision 0, empty short code) and
        /// lets each switch case override only what differs. MaxValue and MeasureString are not
        /// defaulted, so a case that skips them leaves 0 and null.
        /// </summary>
        public DataTypesWithCaption(DataType dataType)
        {
            DataType = dataType;

            MinValue = 0;
            Factor = 1;
            Precision = 0;
            // The code is written to the field rather than through the property, so no
            // PropertyChanged is raised for it here; no handler could be attached yet anyway.
            _shortUniqueName = "";

            switch (DataType)
            {
                // Each case sets a caption, a unit string, the upper bound and a unique short
                // code; GetDataTypeByShortUniqueName relies on these codes being distinct.
                case DataType.Multi:
                    Caption = Resources.DataType_MLT;
                    MeasureString = Resources.MeasureString_MLT;
                    MaxValue = Int32.MaxValue;
                    _shortUniqueName = "MLT";
                    break;
                case DataType.DiscreteState:
                    Caption = Resources.DataType_DST;
                    MeasureString = "";
                    MaxValue = 1;
                    _shortUniqueName = "DST";
                    break;
                case DataType.Frequency:
                    Caption = Resources.DataType_FRQ;
                    MeasureString = Resources.MeasureString_Hertz;
                    MaxValue = 65535;
                    _shortUniqueName = "FRQ";
                    break;
                // Factor and Precision agree here: Factor 0.001 has three decimal places and
                // Precision is 3. The same pairing holds for PulseWithModulation (0.1 and 1) and
                // FuelRate (0.01 and 2).
                case DataType.Voltage:
                    Caption = Resources.DataType_VLT;
                    MeasureString = Resources.MeasureString_VLT;
                    Factor = 0.001;
                    _shortUniqueName = "VLT";
                    Precision = 3;
                    MaxValue = 65535;
                    break;
                case DataType.Count:
                    Caption = Resources.DataType_CNT;
                    MeasureString = Resources.MeasureString_PC;
                    MaxValue = 255;
                    _shortUniqueName = "CNT";
                    break;
                case DataType.PulseWithModulation:
                    Caption = Resources.DataType_PDF;
                    MeasureString = Resources.MeasureString_Proc;
                    Factor = 0.1;
                    MaxValue = 100;
                    Precision = 1;
                    _shortUniqueName = "PDF";
                    break;
                case DataType.FuelLevel:
                    Caption = Resources.DataType_FLV;
                    MeasureString = Resources.MeasureString_CU;
                    MaxValue = Int32.MaxValue;
                    _shortUniqueName = "FLV";
                    break;
                case DataType.Navigation:
                    Caption = Resources.DataType_NVD;
                    MeasureString = Resources.MeasureString_Coordinates;
                    // MaxValue 0 together with MinValue 0 gives this type an empty numeric range.
                    // Off, MovingState and TyreState share this, and ModemState gets it by leaving
                    // MaxValue at its default.
                    MaxValue = 0;
                    _shortUniqueName = "NVD";
                    break;
                case DataType.FuelRate:
                    Caption = Resources.DataType_FRT;
                    MeasureString = Resources.MeasureString_Litr;
                    MaxValue = 255;
                    Factor = 0.01;
                    Precision = 2;
                    _shortUniqueName = "FRT";
                    break;
                case DataType.EngineSpeed:
                    Caption = Resources.DataType_ESP;
                    MeasureString = Resources.MeasureString_RPM;
                    MaxValue = 20000;
                    _shortUniqueName = "ESP";
                    break;
                case DataType.Temperature:
                    Caption = Resources.DataType_TMP;
                    MeasureString = Resources.MeasureString_Celsius;
                    // The only case before Altitude that overrides the default MinValue, giving a
                    // symmetric range of -300 to 300.
                    MinValue = -300;
                    MaxValue = 300;
                    _shortUniqueName = "TMP";
                    break;
                case DataType.MovingState:
                    Caption = Resources.DataType_MVS;
                    MeasureString = "";
                    MaxValue = 0;
                    _shortUniqueName = "MVS";
                    break;
                // Off sets no MeasureString, so it stays null; TripState, TyreState, ModemState,
                // DiscreteSensors, CreationReasone and PowerState are left the same way.
                case DataType.Off:
                    Caption = Resources.DataType_Off;
                    MaxValue = 0;
                    _shortUniqueName = "OFF";
                    break;
                case DataType.TripState:
                    Caption = Resources.DataType_TRS;
                    MaxValue = 1;
                    _shortUniqueName = "TRS";
                    break;
                case DataType.TyreState:
                    Caption = Resources.DataType_TST;
                    MaxValue = 0;
                    _shortUniqueName = "TST";
                    break;
                case DataType.Pressure:
                    Caption = Resources.DataType_PRS;
                    MaxValue = 255;
                    MeasureString = Resources.MeasureString_PSI;
                    _shortUniqueName = "PRS";
                    break;
                case DataType.Alarm:
                    Caption = Resources.DataType_ALR;
                    MaxValue = 1;
                    MeasureString = "";
                    _shortUniqueName = "ALR";
                    break;
                case DataType.EngineMoveTime:
                    Caption = Resources.DataType_EMT;
                    MaxValue = Int32.MaxValue;
                    MeasureString = Resources.MeasureString_Second;
                    _shortUniqueName = "EMT";
                    break;
                case DataType.EngineStopTime:
                    Caption = Resources.DataType_EST;
                    MaxValue = Int32.MaxValue;
                    MeasureString = Resources.MeasureString_Second;
                    _shortUniqueName = "EST";
                    break;
                case DataType.ParkTime:
                    Caption = Resources.DataType_PRT;
                    MaxValue = Int32.MaxValue;
                    MeasureString = Resources.MeasureString_Second;
                    _shortUniqueName = "PRT";
                    break;
                case DataType.OpenCase:
                    Caption = Resources.DataType_OCS;
                    MaxValue = 1;
                    MeasureString = "";
                    _shortUniqueName = "OCS";
                    break;
            	// Sets only a caption and a code, so MaxValue stays 0 and MeasureString stays
            	// null.
            	case DataType.ModemState:
            		Caption = Resources.DataType_Modem_State;
            		_shortUniqueName = "MST";
            		break;
            	case DataType.Ignition:
		            Caption = Resources.DataType_IGN;
		            MaxValue = Int32.MaxValue;
		            MeasureString = Resources.MeasureString_Second;
		            _shortUniqueName = "IGN";
		            break;
                case DataType.Acceleration:
                    Caption = Resources.DataType_Acceleration;
                    MaxValue = Int32.MaxValue;
                    MeasureString = "";
                    _shortUniqueName = "ACL";
		            break;
				case DataType.MechanismPositionState:
                    Caption = Resources.DataType_Mechanism_position_state;
                    MaxValue = 1;
                    MeasureString = "";
                    _shortUniqueName = "MPS";
                    break;
                case DataType.MechanismMoveState:
                    Caption = Resources.DataType_Mechanism_move_state;
                    MaxValue = Int32.MaxValue;
                    MeasureString = "";
                    _shortUniqueName = "MMV";
                    break;
                // Factor 0.5 is set here while Precision stays at the default 0; TotalRun below
                // does the same with Factor 0.1.
                case DataType.TotalFuelRate:
                    Caption = Resources.DataType_TotalFuelRate;
                    MaxValue = Int32.MaxValue;
                    MeasureString = "л.";
                    Factor = 0.5;
                    _shortUniqueName = "FLR";
                    break;
                case DataType.TotalEngineTime:
                    Caption = Resources.DataType_TotalEngineTime;
                    MaxValue = Int32.MaxValue;
                    MeasureString = "мин";
                    _shortUniqueName = "ETM";
                    break;
                case DataType.AxelWeight:
                    Caption = Resources.DataType_AxelWeight;
                    MaxValue = 65535;
                    MeasureString = "кг";
                    _shortUniqueName = "AXW";
                    break;
                case DataType.TrailerWeight:
                    Caption = Resources.DataType_TrailerWeight;
                    MaxValue = 65535;
                    MeasureString = "кг";
                    _shortUniqueName = "TRW";
                    break;
                case DataType.CargoWeight:
                    Caption = Resources.DataType_CargoWeight;
                    MaxValue = 65535;
                    MeasureString = "кг";
                    _shortUniqueName = "CRW";
                    break;
                case DataType.TotalRun:
                    Caption = Resources.DataType_TotalRun;
                    MaxValue = Int32.MaxValue;
                    Factor = 0.1;
                    MeasureString = "км.";
                    _shortUniqueName = "RTL";
                    break;
                case DataType.DiscreteSensors:
                    Caption = Resources.DataType_DiscreteSensors;
                    MaxValue = 255;
                    _shortUniqueName = "DSS";
                    break;
                case DataType.CreationReasone:
                    Caption = Resources.DataType_CreationReasone;
                    MaxValue = 255;
                    _shortUniqueName = "CRS";
                    break;
                case DataType.PowerState:
                    Caption = Resources.DataType_PowerState;
                    MaxValue = 255;
                    _shortUniqueName = "PWR";
                    break;
                // The Ex variants reuse the captions and units of Frequency, Voltage and Count.
                // They differ from those only in the short code and in MaxValue, which is widened
                // from 65535 or 255 up to Int32.MaxValue.
                case DataType.FrequencyEx:
                    Caption = Resources.DataType_FRQ;
                    MeasureString = Resources.MeasureString_Hertz;
                    MaxValue = int.MaxValue;
                    _shortUniqueName = "FRQex";
                    break;
                case DataType.VoltageEx:
                    Caption = Resources.DataType_VLT;
                    MeasureString = Resources.MeasureString_VLT;
                    Factor = 0.001;
                    _shortUniqueName = "VLTex";
                    Precision = 3;
                    MaxValue = Int32.MaxValue;
                    break;
                case DataType.CountEx:
                    Caption = Resources.DataType_CNT;
                    MeasureString = Resources.MeasureString_PC;
                    MaxValue = Int32.MaxValue;
                    _shortUniqueName = "CNTex";
                    break;

                // These bounds equal the range of a signed 16-bit integer, -32768 to 32767.
                case DataType.Altitude:
                    Caption = Resources.DataType_Altitude;
                    MaxValue = 32767;
                    MinValue = -32768;
                    MeasureString = "м.";
                    _shortUniqueName = "ALT";
                    break;
                // Enum values without a case get an empty caption and keep the empty short code,
                // MaxValue 0 and a null MeasureString.
                default:
                    Caption = "";
                    break;
            }
        }

        /// <summary>
        /// Lets an instance be passed wherever a DataType is expected; passing null throws, because
        /// the operator reads DataType from the argument without checking it.
        /// </summary>
        public static implicit operator DataType(DataTypesWithCaption dataTypewithCaption)
        {
            return dataTypewithCaption.DataType;
        }

        /// <summary>
        /// Gives the enum's underlying numeric value as an unsigned 16-bit number; an explicit cast
        /// is needed at each call site.
        /// </summary>
        public static explicit operator UInt16(DataTypesWithCaption dataTypewithCaption)
        {
            return (UInt16)dataTypewithCaption.DataType;
        }

		/// <summary>
		/// Returns the caption, so list controls that rely on ToString show the caption; types that
		/// reach the default case display as an empty string.
		/// </summary>
		public override String ToString()
        {
            return Caption;
        }

        /// <summary>
        /// A null instance is never equal to any DataType, so comparing null with DataType.Off
        /// gives false.
        /// </summary>
        public static bool operator ==(DataTypesWithCaption a, DataType b)
        {
            if (ReferenceEquals(a, null))
                return false;

            return (a.DataType == b);
        }

        /// <summary>
        /// Kept as the exact negation of == above, including the null case, which gives true.
        /// </summary>
        public static bool operator !=(DataTypesWithCaption a, DataType b)
        {
            if (ReferenceEquals(a, null))
                return true;

            return (a.DataType != b);
        }

        /// <summary>
        /// Value equality over caption, unit, range, factor, precision and data type;
        /// ShortUniqueName is not compared, so two instances that differ only in short code are
        /// equal.
        /// </summary>
        public bool Equals(DataTypesWithCaption other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Equals(other._caption, _caption) && Equals(other._measureString, _measureString) && other._maxValue == _maxValue && other._minValue == _minValue && other._factor.Equals(_factor) && other._precision.Equals(_precision) && Equals(other._dataType, _dataType);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // base instance, even when all fields match.
            return obj.GetType() == typeof(DataTypesWithCaption) && Equals((DataTypesWithCaption)obj);
        }

        /// <summary>
        /// Hashes the same seven fields that Equals compares, so equal instances always produce
        /// equal hashes. The fields are mutable, so an instance must not be changed while it is
        /// used as a dictionary key or set member.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiply-and-XOR with 397 is allowed to overflow and wrap here, because the block is
            // unchecked.
            unchecked
            {
                int result = _caption != null ? _caption.GetHashCode() : 0;
                result = (result * 397) ^ (_measureString != null ? _measureString.GetHashCode() : 0);
                result = (result * 397) ^ _maxValue;
                result = (result * 397) ^ _minValue;
                result = (result * 397) ^ _factor.GetHashCode();
                result = (result * 397) ^ _precision.GetHashCode();
                result = (result * 397) ^ _dataType.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Copies the event delegate to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

		#endregion
	}
}
