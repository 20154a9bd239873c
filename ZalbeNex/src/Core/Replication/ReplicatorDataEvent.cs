/*
 * Pairs a Terminal with the ReplicatorDataQuery holding its packs, and exposes the newest pack's
 * position and time through read-only properties that fall back to defaults when there is no pack.
 * All of them go through LastPack, which sorts the query's DataList again on each access.
 */
using System;
using System.Linq;
using Scout.Common.Data;
using ZalbeNex.Data.Enums;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Core.Replication
{
    [Serializable]
    public class ReplicatorDataEvent
    {
        private Terminal _terminal;
        private ReplicatorDataQuery  _query;

        /// <summary>
        /// Leaves Terminal and Query null, so every derived property returns its empty default
        /// until they are set.
        /// </summary>
        public ReplicatorDataEvent()
        {
            
        }

        public ReplicatorDataEvent(Terminal terminal, ReplicatorDataQuery  query)
        {
            _terminal = terminal;
            _query = query;
        }

        public Terminal Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }

        public ReplicatorDataQuery  Query
        {
            get { return _query; }
            set { _query = value; }
        }

        #region The newest pack, as the zone monitor reads it

        /// <summary>
        /// The id of the terminal's vehicle, or null when it has none.
        /// </summary>
        public string VehicleId
        {
            get { return _terminal == null || _terminal.Vehicle == null ? null : _terminal.Vehicle.Id.ToString(); }
        }

        /// <summary>
        /// SensorConstants.PositionReport when the newest pack gives a valid position, else None.
        /// </summary>
        public int MessageType
        {
            get { return (int)(LastPack != null && LastPack.IsValidCoordinate ? SensorConstants.PositionReport : SensorConstants.None); }
        }

        public double Latitude
        {
            // Gives 0 with no pack and does not check IsValidCoordinate, so MessageType is what
            // tells a usable position apart.
            get { return LastPack == null ? 0 : LastPack.Lat; }
        }

        public double Longitude
        {
            get { return LastPack == null ? 0 : LastPack.Lon; }
        }

        public DateTime DateTime
        {
            get { return LastPack == null ? DateTime.MinValue : LastPack.DateTime; }
        }

        private DatabasePack LastPack
        {
            get
            {
                // Newest means latest DateTime, not last in the list: packs at 10:05, 09:55 and
                // 10:10 give the 10:10 one, and because OrderBy is stable, a tie goes to the later
                // list entry. MessageType calls this twice, so one read can sort twice.
                return _query == null || _query.DataList == null || _query.DataList.Count == 0 ? null : _query.DataList.OrderBy(p => p.DateTime).Last();
            }
        }

        #endregion
    }
}
