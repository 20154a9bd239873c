/*
 * Checks MpParser on a small text with one city and one RGN80 region. ParseCity reads the city
 * list. ParseBuldingsUlan then splits the label at the comma into street and house number,
 * replaces CityIdx with the city's name, and takes the region's first coordinate pair as latitude
 * and longitude.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalbeNex.GIS.Controls.MpParser;

namespace GIS.Tests
{
    public class MpParserTests
    {
        [Fact]
        public void UlanBuildingsAreReturnedWithTheirLabelTownAndPoint()
        {
            var text = "[Cities]\r\nCity1=Улан-Удэ\r\n[END-Cities]\r\n"
                     + "[RGN80]\r\nType=0x13\r\nLabel=Ленина,12\r\nCityIdx=1\r\nData0=(51.83,107.58),(51.84,107.59)\r\n[END-RGN80]\r\n";
            var settlements = MpParser.ParseCity(text);

            var building = MpParser.ParseBuldingsUlan(text, ref settlements).Single();

            Assert.Equal("12", building.Housenumber);
            Assert.Equal("Ленина", building.Streetdesc);
            Assert.Equal("Улан-Удэ", building.Cityidx);
            Assert.Equal("51.83", building.Lat);
            Assert.Equal("107.58", building.Lon);
        }
    }
}
