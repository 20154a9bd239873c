/*
 * Holds a terminal id string and a LastDateTime value, both settable.
 */
using System;

namespace ScoutServer.Data.Replication
{
   public class RequestedTerminal
   {
      public string TerminalId { get; set; }

      public DateTime LastDateTime { get; set; }
   }
}
