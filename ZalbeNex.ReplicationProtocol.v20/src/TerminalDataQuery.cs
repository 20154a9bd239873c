/*
 * Reads and writes one terminal's batch of replication records in a fixed binary layout: terminal
 * id, last timestamp, record count, then each record. TerminalDataQuery writes this framing and
 * hands each record to ReplicationPack on the same stream. In both directions, a caller-supplied
 * progress value grows by step per record. The progress callback fires only when the integer part
 * of that value has risen by at least one. Reader and writer must keep the same field order and
 * types, or later records will be misread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZalbeNex.ReplicationProtocol.v20
{
    [Serializable]
    public class TerminalDataQuery
    {
        public int TerminalId;
        public DateTime LastDateTime;
        public List<ReplicationPack> DataList;

        public TerminalDataQuery()
        {
            DataList = new List<ReplicationPack>();
        }

        /// <summary>
        /// Read failures never escape: any exception sets result to false and returns the query
        /// with whatever records were read before the failure. progress is passed by ref so a
        /// caller can keep a running total across several queries.
        /// </summary>
        public static TerminalDataQuery FromStream(Stream s, TerminalDataQueryCollection.ProgressEventHandler OnProgress, ref double progress, double step, out bool result)
        {
            TerminalDataQuery tdq = new TerminalDataQuery();
            BinaryReader br = new BinaryReader(s);
            List<ReplicationPack> tmpDataArray = new List<ReplicationPack>();
            try
            {
                tdq.TerminalId = br.ReadInt32();
                // ToBinary/FromBinary round-trips the DateTime including its Kind.
                tdq.LastDateTime = DateTime.FromBinary(br.ReadInt64());
                int count = br.ReadInt32();
                // Example: with progress 0.0 and step 0.4, the third record brings progress to 1.2
                // and raises one event with 1; the next event comes at 2.0.
                int prevprogress = 0;
                for (int i=0; i<count; i++)
                {
                    ReplicationPack pack = ReplicationPack.FromStream(s);
                    tmpDataArray.Add(pack);
                    if (OnProgress != null)
                    {
                        progress += step;
                        int iprogress = (int)progress;
                        if (iprogress >= prevprogress + 1)
                        {
                            prevprogress = iprogress;
                            OnProgress(new TerminalDataQueryCollection.ProgressEventArgs(iprogress, tdq.TerminalId, null));
                        }
                    }
                }

                result = true;
            }
            catch
            {
                result = false;
            }
            finally
            {
                // Assigned in finally so DataList holds the partial list even when reading stopped
                // early.
                tdq.DataList = tmpDataArray;
            }
            return tdq;
        }

        /// <summary>
        /// Because progress is passed by value, the updated total is returned; the caller must feed
        /// it into the next call to keep counting. data is passed through unchanged to every event.
        /// </summary>
        public double ToStream(Stream s, TerminalDataQueryCollection.ProgressEventHandler OnProgress, double progress, double step, object data)
        {
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write(TerminalId);
            bw.Write(LastDateTime.ToBinary());
            bw.Write(DataList.Count);
            int prevprogress = 0;
            foreach (ReplicationPack dataPack in DataList)
            {
                dataPack.ToStream(s);
                if (OnProgress != null)
                {
                    progress += step;
                    int iprogress = (int)progress;
                    if (iprogress >= prevprogress + 1)
                    {
                        prevprogress = iprogress;
                        OnProgress(new TerminalDataQueryCollection.ProgressEventArgs(iprogress, TerminalId, data));
                    }
                }
            }
            return progress;
        }
    }

    [Serializable]
    public class ReplicationPack
    {
        public DateTime datetime;
        public float lon;
        public float lat;
        public float speed;
        public Int16 course;
        public Int16 dig_io;
        public Int16 adc0;
        public Int16 adc1;
        public Int16 stat0;
        public Int16 stat1;
        public Int16 ctrl;

        /// <summary>
        /// One record is 34 bytes: an 8-byte timestamp, three 4-byte floats, then seven 2-byte
        /// integers, read in exactly the order ToStream writes them.
        /// </summary>
        public static ReplicationPack FromStream(Stream s)
        {
            ReplicationPack rp = new ReplicationPack();
            // The reader is not disposed, so the shared stream stays open for the next record.
            BinaryReader br = new BinaryReader(s);
            rp.datetime = DateTime.FromBinary(br.ReadInt64());
            rp.lon = br.ReadSingle();
            rp.lat = br.ReadSingle();
            rp.speed = br.ReadSingle();
            rp.course = br.ReadInt16();
            rp.dig_io = br.ReadInt16();
            rp.adc0 = br.ReadInt16();
            rp.adc1 = br.ReadInt16();
            rp.stat0 = br.ReadInt16();
            rp.stat1 = br.ReadInt16();
            rp.ctrl = br.ReadInt16();
            return rp;
        }

        public void ToStream(Stream s)
        {
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write(datetime.ToBinary());
            bw.Write(lon);
            bw.Write(lat);
            bw.Write(speed);
            bw.Write(course);
            bw.Write(dig_io);
            bw.Write(adc0);
            bw.Write(adc1);
            bw.Write(stat0);
            bw.Write(stat1);
            bw.Write(ctrl);
        }

        /// <summary>
        /// Every field is a value type, so this field-by-field copy shares no state with the
        /// original.
        /// </summary>
        public ReplicationPack GetClone()
        {
            ReplicationPack rp = new ReplicationPack();
            rp.datetime = this.datetime;
            rp.lon = this.lon;
            rp.lat = this.lat;
            rp.speed = this.speed;
            rp.course = this.course;
            rp.dig_io = this.dig_io;
            rp.adc0 = this.adc0;
            rp.adc1 = this.adc1;
            rp.stat0 = this.stat0;
            rp.stat1 = this.stat1;
            rp.ctrl = this.ctrl;
            return rp;
        }
    }
}
