/*
 * Reports how many analog and digital inputs a device protocol has. The constructor fills both
 * tables with DefaultCapacity for six protocols, and the getters return DefaultCapacity for any
 * protocol not listed, so with these tables every protocol gets 16.
 */
using System.Collections.Generic;
using Scout.Common.Protocols.Enums;

namespace ZalbeNex.Data.Terminals
{
    public class ProfileSensorsInfo
    {
        public const byte DefaultCapacity = 16;

        /// <summary>
        /// Analog capacity per protocol; _dacapacity holds the digital one.
        /// </summary>
        private readonly Dictionary<ProtocolCode, byte> _acapacity = new Dictionary<ProtocolCode, byte>();
        private readonly Dictionary<ProtocolCode, byte> _dacapacity = new Dictionary<ProtocolCode, byte>();
        
        public ProfileSensorsInfo()
        {
            FillCapacity();
        }
        
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this must run only once per instance, which
        /// calling it from the constructor alone ensures.
        /// </summary>
        private void FillCapacity()
        {
            _acapacity.Add(ProtocolCode.Arnavi, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.Arnavi, DefaultCapacity);

            _acapacity.Add(ProtocolCode.EgtsGalileosky, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.EgtsGalileosky, DefaultCapacity);

            _acapacity.Add(ProtocolCode.Boss, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.Boss, DefaultCapacity);

            _acapacity.Add(ProtocolCode.Dnipro, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.Dnipro, DefaultCapacity);

            _acapacity.Add(ProtocolCode.AdaptracPro, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.AdaptracPro, DefaultCapacity);

            _acapacity.Add(ProtocolCode.AdaptracPro2, DefaultCapacity);
            _dacapacity.Add(ProtocolCode.AdaptracPro2, DefaultCapacity);

        }

        public byte GetAnalogCapacity(ProtocolCode protocol)
        {
            // An unlisted protocol falls back to DefaultCapacity instead of the indexer throwing
            // KeyNotFoundException; GetDigitalCapacity does the same.
            if (!_acapacity.ContainsKey(protocol))
            {
                return DefaultCapacity;
            }

            return _acapacity[protocol];
        }

        public byte GetDigitalCapacity(ProtocolCode protocol)
        {
            if (!_dacapacity.ContainsKey(protocol))
            {
                return DefaultCapacity;
            }

            return _dacapacity[protocol];
        }
    }
}
