/*
 * Models analog input channels whose raw ADC readings become calibrated values by piecewise-linear
 * interpolation over an ordered list of calibration points, plus a collection that builds a
 * default bank of channels. A reading goes from an ADC array, indexed by AIN, into
 * GetValue(double), which finds the calibration segment holding the reading and interpolates or
 * extrapolates along it. IsValueInBounds checks a calibrated value against the output range of the
 * first and last points.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using System.Xml.Serialization;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    [Serializable]
    public class AnalogSensor : SensorBase, IAnalogChannel
    {
        public string UnitText { get; set; }
        public int AIN { get; set; }
        public CalibrationPointCollection CalibrationPoints { get; set; }
        public int DI_Number { get; set; }
        public int FilterLength { get; set; }

        public AnalogSensor()
        {
            FilterLength = 20;
            DI_Number = 0;
            CalibrationPoints = new CalibrationPointCollection();
            UnitText = Properties.Resources.AnalogSensor_Units;
            Name = Properties.Resources.AnalogSensor_SensorName;
        }

        /// <summary>
        /// Builds an identity calibration from (0,0) to (maxValue,maxValue), so a raw reading maps
        /// to itself: with maxValue 4095, an ADC of 1000 yields 1000.0.
        /// </summary>
        public AnalogSensor(int setAin, int maxValue)
        {
            FilterLength = 20;
            DI_Number = 0;
            CalibrationPoints = new CalibrationPointCollection();
            UnitText = Properties.Resources.AnalogSensor_Units;
            AIN = setAin;
            Name = string.Format(Properties.Resources.AnalogInput, AIN);
            Enabled = true;
            CalibrationPoints.Add(new CalibrationPoint(0, 0));
            CalibrationPoints.Add(new CalibrationPoint(maxValue, maxValue));
        }

        public override string UnitName
        {
            get { return UnitText; }
        }

        /// <summary>
        /// The calibrated value of the sensor's channel among a point's ADC values.
        /// </summary>
        public double GetValue(int[] adcValues)
        {
            // AIN selects the element of adcValues, so the array must have more than AIN entries.
            return GetValue(adcValues[AIN]);
        }

        public override Dictionary<string, object> GetValue(RoutePoint point)
        {
            // Returns a single-entry map keyed by the sensor's Name, holding the calibrated
            // reading of the point's ADC values.
            return new Dictionary<string, object> { { Name, GetValue(point.Ain) } };
        }

        /// <summary>
        /// Only the first and last output values set the range, swapped when the curve descends, so
        /// intermediate points are ignored; an empty list accepts any value. Points (0,10),(100,2)
        /// give the range 2..10.
        /// </summary>
        public bool IsValueInBounds(double value)
        {
            if (CalibrationPoints.Count == 0)
                return true;

            double lowBound ;
            double highBound ;

            lowBound  = CalibrationPoints[0].OutputValue;
            highBound = CalibrationPoints[CalibrationPoints.Count-1].OutputValue;
            if(lowBound > highBound)
            {
                double tmp = lowBound;
                lowBound = highBound;
                highBound = tmp;
            }

            return (value < lowBound || value > highBound) ? false:true;
        }

        /// <summary>
        /// Returns 0 when disabled or with fewer than two points, clamps readings at or below the
        /// first input to the first output, and otherwise interpolates along the matching segment,
        /// expecting inputs in ascending order. For points (0,0),(100,50),(200,150), an ADC of 150
        /// falls in the second segment: k = 100/100 = 1, result 1*(150-100)+50 = 100.
        /// </summary>
        public double GetValue(double adc)
        {
            double low_cp = 0;
            double high_cp = 0;

            double low_val = 0;
            double high_val = 0;

            double analog_value;

            int n;
            if (!Enabled)
                return 0;
            if(CalibrationPoints.Count<=1)
                return 0;

            analog_value = CalibrationPoints[0].InputValue;
            if(adc<= analog_value)
            {
                analog_value = CalibrationPoints[0].OutputValue;
                return analog_value;
            }

            analog_value = CalibrationPoints[CalibrationPoints.Count-1].InputValue;
            // Readings beyond the last input are not clamped but extrapolated along the last
            // segment: with the points above, 250 gives 1*(250-100)+50 = 200.
            if (adc> analog_value)
            {                
                n = CalibrationPoints.Count - 1;
                low_cp = CalibrationPoints[n-1].InputValue;
                high_cp = CalibrationPoints[n].InputValue;
                low_val = CalibrationPoints[n-1].OutputValue;
                high_val = CalibrationPoints[n].OutputValue;
            }
            else
            {
                // Each segment is half-open (input[i], input[i+1]], matching the at-or-below clamp
                // above; if no segment matches, all bounds stay zero and the check below returns
                // 0.
                for (int i = 0; i <= CalibrationPoints.Count - 2; i++)
                {
                    if (adc > CalibrationPoints[i].InputValue && adc <= CalibrationPoints[i + 1].InputValue)
                    {
                        low_cp = CalibrationPoints[i].InputValue;
                        high_cp = CalibrationPoints[i + 1].InputValue;
                        low_val = CalibrationPoints[i].OutputValue;
                        high_val = CalibrationPoints[i + 1].OutputValue;
                        break;
                    }
                }
            }

            // Two calibration points with the same input leave a zero-width segment; returning 0
            // avoids dividing by zero.
            if (high_cp - low_cp == 0)
                return 0;
            
            double k = (high_val - low_val) / (high_cp - low_cp);

            return k * (adc - low_cp) + low_val;
            
        }
    }

    [Serializable]
    public class AnalogSensorCollection : System.Collections.CollectionBase, System.Collections.Generic.IEnumerable<AnalogSensor>
    {
        public AnalogSensorCollection()
            : base()
        {
        }
        public AnalogSensorCollection(int capacity, int maxAnalogValue)
        {
            for (int i = 0; i < capacity; i++)
            {
                Add(new AnalogSensor(i, maxAnalogValue));
                // Channels 0, 1, 4 and 5 stay enabled and every other index is switched off, so a
                // capacity of 8 enables four channels.
                if (i > 1 && i != 4 && i != 5)
                    this[i].Enabled = false;
            }
        }

        public void Add(AnalogSensor analogSensor)
        {
            List.Add(analogSensor);
        }

        public AnalogSensor this[int index]
        {
            get { return List[index] as AnalogSensor; }
            set { List[index] = value; }
        }

        #region IEnumerable<AnalogSensor> Members

        /// <summary>
        /// Typed enumeration over the underlying list, letting callers foreach the collection as
        /// AnalogSensor without casting.
        /// </summary>
        System.Collections.Generic.IEnumerator<AnalogSensor> System.Collections.Generic.IEnumerable<AnalogSensor>.GetEnumerator()
        {
            foreach (AnalogSensor item in List)
            {
                yield return item;
            }
        }

        #endregion
    }
}
