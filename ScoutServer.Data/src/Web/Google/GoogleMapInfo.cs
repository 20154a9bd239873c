/*
 * COM-visible map view state: a centre, a zoom level defaulting to 10, and south-west and
 * north-east bounds. It goes over a NetworkStream as 52 bytes: six doubles, with an Int32 zoom
 * after lon. FromStream and ToStream use the same field order and must stay in step.
 */
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ScoutServer.Data.Web.Google
{
   [ComVisibleAttribute(true)]
   [PermissionSetAttribute (SecurityAction.Demand, Name="FullTrust")]   
   public class GoogleMapInfo
   {
      public double lat;
      public double lon;
      public int    zoom = 10;

      public double sw_lat;
      public double sw_lng;
      public double ne_lat;
      public double ne_lng;

      public static GoogleMapInfo FromStream(NetworkStream networkStream)
      {
         GoogleMapInfo result = new GoogleMapInfo();

         // Reads block until all 52 bytes arrive, and a stream that ends early gives
         // EndOfStreamException. The reader is not disposed, so the network stream stays open.
         BinaryReader br = new BinaryReader(networkStream);
               
         result.lat = br.ReadDouble();
         result.lon = br.ReadDouble();
         result.zoom = br.ReadInt32();

         result.sw_lat = br.ReadDouble();
         result.sw_lng = br.ReadDouble();
         result.ne_lat = br.ReadDouble();
         result.ne_lng = br.ReadDouble();

         return result;
      }

      public void ToStream(NetworkStream networkStream)
      {
         BinaryWriter bw = new BinaryWriter(networkStream);

         bw.Write(lat);
         bw.Write(lon);
         bw.Write(zoom);

         bw.Write(sw_lat);
         bw.Write(sw_lng);
         bw.Write(ne_lat);
         bw.Write(ne_lng);

      }

   }
}
