/*
 * Extension methods that serialize DatabasePack, ReplicatorDataQuery and
 * ReplicatorDataQueryCollection through a BinaryWriter in a fixed field order. A query writes a
 * header and then its packs with no count, and a collection writes its queries back to back with
 * no terminator. The NetworkStream and MemoryStream overloads for a pack both end in the
 * BinaryWriter overload.
 */
using System.IO;
using System.Net.Sockets;
using Scout.Common.Data;

namespace ZalbeNex.Core.Replication
{
    public static class ReplicatorExtensions
    {
        public static void ToStream(this DatabasePack pack, NetworkStream s)
        {
            // Builds the pack in memory first, so it reaches the socket in a single Write call.
            MemoryStream m = new MemoryStream();
            pack.ToStream(m);
            // After sequential writes, m.Position equals the length of m, so this sends every byte
            // of ToArray.
            s.Write(m.ToArray(), 0, (int)m.Position);
        }

        public static void ToStream(this DatabasePack pack, MemoryStream s)
        {
            BinaryWriter bw = new BinaryWriter(s);

            pack.ToStream(bw);
        }

        public static void ToStream(this DatabasePack pack, BinaryWriter bw)
        {
            // The Write overload, and so the width of this field, follows the declared type of
            // pack.Id.
            bw.Write(pack.Id);

            // The timestamp is written as an OLE Automation date, an 8-byte double.
            bw.Write(pack.Message.DateTime.ToOADate());

            // The 16-byte position block (two floats, a zero float, a zero short and DigIO) is
            // written only for a valid location. Records therefore differ in length by 16 bytes,
            // and a reader cannot locate the later fields without knowing LocationValid.
            if (pack.Message.LocationValid)
            {
                bw.Write((float)pack.Message.Longitude);
                bw.Write((float)pack.Message.Latitude);

                bw.Write((float)0);
                bw.Write((short)0);

                bw.Write((ushort)pack.Message.DigIO);
            }


            bw.Write((short)pack.Message.MessageType);
            bw.Write((short)pack.Message.Type);
            bw.Write((ushort) pack.Message.State0);
            bw.Write((ushort) pack.Message.State1);

            bw.Write((ushort)pack.Message.Control);
            bw.Write((ushort) pack.Message.State);
            bw.Write((ushort) pack.Message.SubState);
            bw.Write((ushort) pack.Message.Move);
            bw.Write((float) pack.Message.Speed);
            bw.Write((short)pack.Message.DeviceStatus);
            bw.Write((short)pack.Message.Fields.StateEx);
            bw.Write((short)pack.Message.Course);
            bw.Write((uint)pack.Message.Mileage);


            bw.Write((short)pack.Message.AdcCount);



            // Always writes 32 ADC slots whatever AdcCount says, so this tail has the same length
            // for every pack.
            for (int i = 0; i < 32; i++)
                bw.Write(pack.Message.GetAdcValue(i));
        }

        public static void ToStreamExt(this DatabasePack pack, NetworkStream s)
        {
        }

        /// <summary>
        /// Writes exactly the same bytes as the MemoryStream overload of ToStream.
        /// </summary>
        public static void ToStreamExt(this DatabasePack pack, MemoryStream s)
        {
            BinaryWriter bw = new BinaryWriter(s);

            pack.ToStream(bw);
        }

        public static void ToStreamExt(this DatabasePack pack, BinaryWriter bw)
        {
        }

        /// <summary>
        /// The header is function byte 10, the id's length as one byte, its chars, two zero bytes,
        /// then LastDateTime; TerminalId and DataList must be non-null. The length byte counts
        /// chars, not encoded bytes, and wraps past 255. Under BinaryWriter's default UTF-8, for
        /// example, "T1" gives 10, 2, 'T', '1', 0, 0.
        /// </summary>
        public static void ToStream(this ReplicatorDataQuery query, BinaryWriter bw)
        {
            // +-+-+-+-+-+-+-+
            // |   Function  |
            // +-+-+-+-+-+-+-+
            bw.Write((byte)10);

            // +-+-+-+-+-+-+-+-+
            // |   zterminalid |
            // |     length    |
            // +-+-+-+-+-+-+-+-+
            bw.Write((byte)query.TerminalId.Length);

            // +-+-+-+-+-+-+-+-+
            // + zterminalid(s)|
            // +-+-+-+-+-+-+-+-+
            foreach (char c in query.TerminalId.ToCharArray())
                bw.Write(c);

            // +-+-+-+-+-+-+-+-+
            // | Mask |  Null  |
            // +-+-+-+-+-+-+-+-+
            bw.Write((byte)0);

            // +-+-+-+-+-+-+-+-+
            // |  boole  |   P  |
            // +-+-+-+-+-+-+-+-+
            bw.Write((byte)0);

            bw.Write(query.LastDateTime.ToOADate());

            // Unlike ReplicatorDataQuery.ToStream, no pack count comes before the packs.
            query.DataList.ForEach(t => t.ToStream(bw));
        }

        public static void ToStreamExt(this ReplicatorDataQuery query, BinaryWriter bw)
        {
        }

        public static void ToStream(this ReplicatorDataQueryCollection queryCollection, BinaryWriter bw)
        {
            // query.ToStream(bw) binds to the extension above, because the instance ToStream takes
            // a NetworkStream; the collection is left unchanged.
            foreach (ReplicatorDataQuery query in queryCollection)
                query.ToStream(bw);
        }

        public static void ToStreamExt(this ReplicatorDataQueryCollection queryCollection, BinaryWriter bw)
        {
        }
    }
}
