/*
 * A typed list of TerminalDataQuery objects that can also write itself to a NetworkStream and read
 * itself back. ToStream writes two Int32 headers, the summed DataList count of all queries and
 * then the number of queries, followed by each query in order. FromStream reads the same two
 * headers and then that many queries. Both spread 100 percent of progress over the packet total
 * and pass a running progress value through each query's own stream method.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.IO;

namespace ZalbeNex.ReplicationProtocol.v20
{
	[Serializable()]
	public class TerminalDataQueryCollection : System.Collections.CollectionBase
	{
		public TerminalDataQueryCollection()
		{
		}

		public TerminalDataQuery Add(TerminalDataQuery value) 
		{
			List.Add(value);
			return value;
		}

		public void AddRange(TerminalDataQuery[] values)
		{
			foreach (TerminalDataQuery v in values)
			{
				Add (v);
			}
		}

		public bool Contains(TerminalDataQuery value) 
		{
			return List.Contains(value); 
		} 
		
		public int IndexOf(TerminalDataQuery value) 
		{ 
			return List.IndexOf(value); 
		} 
		
		public void Insert(int index, TerminalDataQuery value) 
		{ 
			List.Insert(index, value); 
		} 
		
		public void Remove(TerminalDataQuery value) 
		{ 
			List.Remove(value); 
		} 

		public TerminalDataQuery this[int index] 
		{ 
			// Yields null when the stored item is not a TerminalDataQuery.
			get { return List[index] as TerminalDataQuery; } 
		} 
		
		#region Formatter
		
		public class ProgressEventArgs:EventArgs
		{
			public int	persent;
			public int	serial;
			public object data;
			
			public ProgressEventArgs(int pers, int ser, object obj)
			{
				persent = pers;
				serial  = ser;
				data   = obj;
			}
		}	
		
		public delegate void ProgressEventHandler (ProgressEventArgs e);

		/// <summary>
		/// Any exception while reading sets result to false and returns the queries read so far.
		/// </summary>
		public static TerminalDataQueryCollection FromStream (NetworkStream networkStream, ProgressEventHandler  OnProgress, out bool result)
		{
			TerminalDataQueryCollection c = new TerminalDataQueryCollection();

			BinaryReader reader = new BinaryReader (networkStream);

			try
			{
				int			packetCount = reader.ReadInt32();
				double		dataTransferProgress = 0;
				double 		progressStep = 0;
				bool 		lResult = false;

				if (packetCount > 0)
				{
					// For example, 4 packets give a step of 25.
					progressStep = 100f/packetCount;
				}

				int receivedPacketCount = reader.ReadInt32();

				for (int i = 0; i < receivedPacketCount; i ++)
				{
					TerminalDataQuery	tdq = 
						TerminalDataQuery.FromStream (networkStream, OnProgress, ref dataTransferProgress, progressStep, out lResult);

					c.Add (tdq);
				}

				// Holds the outcome of the last query read; when no queries are read it stays
				// false.
				result = lResult;
			}
			catch
			{
				result = false;
			}
			
			return c;
		}
		
		public void ToStream (NetworkStream networkStream, object data, ProgressEventHandler  OnDataTransferProgress)
		{
			BinaryWriter writer = new BinaryWriter (networkStream);

			int totalPacketCount = 0;
			for (int i = 0; i < Count; i ++)
			{
				TerminalDataQuery tdq = this [i];
				totalPacketCount += tdq.DataList.Count;
			}

			double progressStep = 0;
			// With no packets the step stays 0, which avoids dividing by zero.
			if (totalPacketCount != 0)
			{	
				progressStep = 100f/totalPacketCount;
			}

			double progress = 0;

			writer.Write (totalPacketCount);
			writer.Write (Count);

			for (int i = 0; i < Count; i ++)
			{
				TerminalDataQuery tdq = this [i];
				// Each query returns the updated progress, which is handed to the next query so
				// the value builds up across the collection.
				progress = tdq.ToStream (networkStream, OnDataTransferProgress, progress, progressStep, data);
			}
		}
		#endregion
	}
}
