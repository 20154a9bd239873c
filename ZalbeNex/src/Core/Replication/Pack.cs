/*
 * Holds a fixed set of per-pack fields; ReceiveFromStream reads serno as Int16 then datetime as an
 * 8-byte double, leaving every other field unchanged.
 */
using System.IO;

namespace ZalbeNex.Core.Replication
{
	public struct Pack
	{
		public short serno;
		public double datetime;
		public float lon;
		public float lat;
		public float speed;
		public short course;
		public short dig_io;
		public short adc0;
		public short adc1;
		public short stat0;
		public short stat1;
		public short ctrl;

		public void ReceiveFromStream(BinaryReader br)
		{
            serno = br.ReadInt16();
            datetime = br.ReadDouble();

		}

	}
}
