/*
 * Declares the contract for one position record. A record carries a timestamp, coordinates, speed
 * and course, raw digital, analog and status words, and a string payload. It also requires
 * cloning, writing to a BinaryWriter in a plain and an extended form, and text output.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Scout.Common.Data
{
    public interface IDataMessage
    {
        [XmlAttribute] DateTime DateTime { get; set; }

        [XmlAttribute] double Lon { get; set; }

        [XmlAttribute] double Lat { get; set; }

        [XmlAttribute] double Speed { get; set; }

        [XmlAttribute] short Course { get; set; }

        [XmlAttribute] ushort DIO { get; set; }

        [XmlAttribute] ushort ADC0 { get; set; }

        [XmlAttribute] ushort ADC1 { get; set; }

        [XmlAttribute] ushort STAT0 { get; set; }

        [XmlAttribute] ushort STAT1 { get; set; }

        [XmlAttribute] string Data { get; set; }

        object Clone();

        void ToStream(BinaryWriter bw);
        void ToStreamExt(BinaryWriter bw);
        String ToString();
    }
}
