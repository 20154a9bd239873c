using System;
using Scout.Common.Protocols.Enums;
using Scout.Common.Protocols.ExtraDataFormatters;
using Xunit;
using Mt510 = Scout.Common.Protocols.ExtraDataFormatters.ScoutMt510.ExtraDataFormatter;
using Teltonika = Scout.Common.Protocols.ExtraDataFormatters.Teltonika.ExtraDataFormatter;

namespace ScoutCommon.Tests
{
    public class ExtraDataFormatterTests
    {
        [Fact]
        public void ScoutMt510PacketParsesBack()
        {
            var formatter = (Mt510)FormatterProvider.GetFormatter(ProtocolCode.Autograph);
            formatter.AddValue((short)1234, ExtraDataItemType.AnalogData);
            formatter.AddValue(100000, ExtraDataItemType.CountData);

            var items = formatter.Parse(formatter.FormattedString);

            Assert.Equal(2, items.Count);
            Assert.Equal(ExtraDataItemType.AnalogData, items[0].Type);
            Assert.Equal(1234, items[0].Value);
            Assert.Equal(ExtraDataItemType.CountData, items[1].Type);
            Assert.Equal(100000, items[1].Value);
        }

        [Fact]
        public void TeltonikaPacketParsesBack()
        {
            var formatter = (Teltonika)FormatterProvider.GetFormatter(ProtocolCode.Ruptela);
            formatter.AddAnalogValue(1234, 2);
            formatter.AddFuel(500);

            var items = formatter.Parse(formatter.FormattedString);

            Assert.Equal(2, items.Count);
            Assert.Equal(1234, items[0].Value);
            Assert.Equal(500, items[1].Value);
        }

        [Fact]
        public void ProviderPicksFormatterByCodeAndRefusesUnknownCode()
        {
            Assert.IsType<NoneFormatter>(FormatterProvider.GetFormatter(ProtocolCode.Unknown));
            Assert.IsType<Scout.Common.Protocols.ExtraDataFormatters.Galileo.ExtraDataFormatter>(
                FormatterProvider.GetFormatter(ProtocolCode.OmnicomFas));
            Assert.IsType<Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter>(
                FormatterProvider.GetFormatter(ProtocolCode.Quectel));
            Assert.Throws<ArgumentOutOfRangeException>(() => FormatterProvider.GetFormatter((ProtocolCode)999));
        }
    }
}
