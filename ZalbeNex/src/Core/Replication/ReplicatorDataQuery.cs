/*
 * Holds one terminal's id, a timestamp and its packs, and writes or reads those packs in a
 * count-prefixed binary form that ReplicatorDataQueryCollection frames. ToStream emits a 0 marker,
 * a short count and the packs; FromStream begins after that marker, which the collection has
 * already read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Scout.Common.Data;

namespace ZalbeNex.Core.Replication
{
    [Serializable]
    public class ReplicatorDataQuery
    {
        private string _terminalId;
        private DateTime _lastDateTime;
	    private List<DatabasePack> _dataList;

       
        public string TerminalId
        {
            get { return _terminalId; }
            set { _terminalId = value; }
        }

        public DateTime LastDateTime
        {
            get { return _lastDateTime; }
            set { _lastDateTime = value; }
        }

        public List<DatabasePack> DataList
        {
            get { return _dataList; }
            set { _dataList = value; }
        }

        /// <summary>
        /// Reads what ToStream writes after its leading zero byte (the marker the collection's
        /// FromStream has already taken): a short pack count, then that many packs into DataList.
        /// </summary>
        public static ReplicatorDataQuery FromStream(BinaryReader br,out bool result)
	  {
          ReplicatorDataQuery resultQuery = new ReplicatorDataQuery();
          result = false;

          resultQuery.DataList = new List<DatabasePack>();

          // A count of zero, or a negative short, reads no packs and leaves DataList empty.
          short count = br.ReadInt16();

          for(int i=0;i< count;i++)
          resultQuery.DataList.Add(DatabasePack.FromBinaryReader(br));
        
          // Reached only after every pack has been read; on a short stream ReadInt16 throws
          // EndOfStreamException rather than returning with result false.
          result = true;

          return resultQuery;
	  }

	  public void ToStream(NetworkStream s)
	  {
        BinaryWriter bw = new BinaryWriter(s);

        bw.Write((byte)0);

        // DataList must be non-null; the count is cast to short, so a list longer than 32767 packs
        // does not write its true count.
        bw.Write((short)DataList.Count);

        foreach (DatabasePack pack in DataList)
        {
            pack.ToStream(bw);
        }
	  }


      /// <summary>
      /// Reads nothing from br and returns a query whose DataList is null, with result false.
      /// </summary>
      public static ReplicatorDataQuery FromStreamExt(BinaryReader br, out bool result)
      {
          ReplicatorDataQuery resultQuery = new ReplicatorDataQuery();
          result = false;

          return resultQuery;
      }


      public void ToStreamExt(NetworkStream s)
      {
      }
    }
}
