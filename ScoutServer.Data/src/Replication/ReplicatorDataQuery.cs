/*
 * Carries a replication request for one terminal: its id, last known time, a list of data packs
 * and a cache position. FromBinaryReader and ToStream use the same layout: an Int32 id, the time
 * as an Int64 from ToBinary, an Int32 pack count, then each pack in order.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ScoutServer.Data.Replication
{
    [Serializable]
    public class ReplicatorDataQuery
    {
        public int TerminalId;
        public DateTime LastDateTime;
        public List<Databases.DatabasePack> DataList;
        /// <summary>
        /// Starts at -1 and is neither written by ToStream nor read by FromBinaryReader.
        /// </summary>
        public long LastCacheId = -1;

        public ReplicatorDataQuery()
        {
            DataList = new List<Databases.DatabasePack>();
        }

        public static ReplicatorDataQuery FromBinaryReader(System.IO.BinaryReader br, out bool result)
        {
            ReplicatorDataQuery ret = new ReplicatorDataQuery();
            List<Databases.DatabasePack> data_list = new List<Databases.DatabasePack>();

            // If reading fails, result is false but the object is still returned, holding the
            // fields and packs read before the failure; finally attaches the list in both cases.
            try
            {
                ret.TerminalId = br.ReadInt32();
                ret.LastDateTime = DateTime.FromBinary(br.ReadInt64());

                int data_count = br.ReadInt32();
                for (int i = 0; i < data_count; i++)
                {
                    Databases.DatabasePack dbpck = Databases.DatabasePack.FromBinaryReader(br);
                    data_list.Add(dbpck);
                }
                
                result = true;
            }
            catch
            {
                result = false;
            }
            finally
            {
                ret.DataList = data_list;
            }

            return ret;
        }

        public void ToStream(System.IO.BinaryWriter bw)
        {
            bw.Write(TerminalId);
            // ToBinary keeps the DateTime Kind, so FromBinary on the reading side restores it.
            bw.Write(LastDateTime.ToBinary());

            bw.Write(DataList.Count);
            foreach (Databases.DatabasePack dp in DataList)
            {
                dp.ToStream(bw);
            }
        }
    }
}
