/*
 * Models discrete inputs that each read one bit of a packed input word, optionally inverted, and a
 * collection that builds a default bank and decodes several bits at once. Sensors built from a
 * channel number start non-inverted with messages enabled, while the name-based constructors start
 * inverted.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Digital
{
    [Serializable]
    public class DigitalSensor : DigitalSensorBase
    {

        public DigitalSensor()
        {
        }

        public DigitalSensor(int din)
        {
            DIN = din;
            Name = string.Format(Properties.Resources.DigitalSensor_DigitalSensor_DiscreteSensor, din);
            Enabled = true;
            ActiveString = string.Format(Properties.Resources.DigitalSensor_DigitalSensor_SensorOn, din);
            PassiveString = string.Format(Properties.Resources.DigitalSensor_DigitalSensor_SensorOff, din);
            Inverted = false;
            EnableMessage = true;
        }

        public DigitalSensor(string aName, bool aEnabled)
        {
            Name = aName;
            Enabled = aEnabled;
            Inverted = true;
        }

        public DigitalSensor(string name, string active, string passive, bool aEnabled)
        {
            Name = name;
            ActiveString = active;
            PassiveString = passive;
            Enabled = aEnabled;
            Inverted = true;
            EnableMessage = false;
        }

        public bool DecodeInputState(ushort inputValue)
        {
            // The word is shifted right by DIN and its lowest bit tested: 0x0008 with DIN 3 gives
            // true, or false when Inverted.
            bool state = ((inputValue >> DIN) & 1) > 0;
            return Inverted ? !state : state;
        }
    }

    [Serializable]
    public class DigitalSensorCollection : CollectionBase
    {
        public DigitalSensorCollection()
            : base()
        {
        }
        public DigitalSensorCollection(int capacity)
        {
            for (int i = 0; i < capacity; i++)
            {
                Add(new DigitalSensor(i));
                switch (i)
                {
                    // Only channels 3 and 7 stay enabled; channels 4 and 5 are additionally marked
                    // inverted even though they are disabled.
                    case 3: break;
                    case 7: break;
                    default: this[i].Enabled = false; break;
                }
                if (i == 4 || i ==5)
                    this[i].Inverted = true;
            }
        }

        public void Add(DigitalSensor digitalSensor)
        {
            List.Add(digitalSensor);
        }

        public DigitalSensor this[int index]
        {
            get { return List[index] as DigitalSensor; }
            set { List[index] = value; }
        }

        /// <summary>
        /// inverse is indexed by collection position, not by DIN, and needs at least Count entries;
        /// each sensor's own Inverted flag is not consulted here.
        /// </summary>
        public static bool[] DecodeInputsState(ushort digState, bool[] inverse, DigitalSensorCollection digitalSensors)
        {
            bool[] digStates = new bool[digitalSensors.Count];
            for (int j = 0; j < digitalSensors.Count; j++)
            {
                digStates[j] = ((digState >> digitalSensors[j].DIN) & 1) > 0;
                if (inverse[j])
                    digStates[j] = !digStates[j];
            }
            return digStates;
        }

        /// <summary>
        /// Same bit test as the sensor method, with the bit number and inversion passed in
        /// explicitly.
        /// </summary>
        public static bool DecodeInputState(ushort digState, int din, bool inverse)
        {
            bool digStates;
            digStates = ((digState >> din) & 1) > 0;
            if (inverse)
                digStates = !digStates;
            return digStates;
        }

        public int IndexOf(object value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// channel serves both as the bit to test and as the position of the sensor whose Inverted
        /// flag applies, so this relies on each sensor sitting at the index matching its bit;
        /// returns 1 for active, 0 otherwise.
        /// </summary>
        public int DecodeInputState(int inputValue, int channel)
        {
            DigitalSensorCollection collection_DIN = this;
            bool tmpState = ((inputValue >> channel) & 1) > 0;
            if (collection_DIN[channel].Inverted)
                tmpState = !tmpState;
            return tmpState ? 1 : 0;
        }
    }
}
