/*
 * Node of a doubly linked chain of planned zones; Dispose clears only this node's own Prev and
 * Next references.
 */
using System;

namespace ZalbeNex.Data.Routes
{
    public class RoutePlanZone : IDisposable
    {
        public bool InputFlag;
        public MapZones.MapZone MapZone;
        public RoutePlanZone Next;
        public bool OutputFlag;
        public RoutePlanZone Prev;
        public double Stage;

        #region IDisposable Members

        public void Dispose()
        {
            Next = null;
            Prev = null;
        }

        #endregion
    }
}
