/*
 * Holds a vehicle's stored settings and its live view: identifiers, group, seasonal fuel-rate
 * coefficients, and links to its parameters and terminal. The fuel norm is computed from the
 * season's coefficients, and CheckTO advances the parameters' milestone stage. The current-data
 * properties read the linked Terminal's last point on each call, so they carry real values only
 * after a terminal is linked. Terminal, Notes and the current-data properties are left out of XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Dynamic;
using System.Xml.Serialization;
using Scout.Common.Data;
using Scout.Common.DeepCopy;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;

namespace ZalbeNex.Data.Vehicles
{
    [Serializable]
    public class Vehicle : ICloneable, ICopyable
    {
        public int Id { get; set; }

        public int TerminalId { get; set; }

        public string GosNumber { get; set; }

        public string RegNumber { get; set; }

        public Image MoveImage { get; set; }

        public Image StopImage { get; set; }

        /// <summary>
        /// Per-hour fuel rates for work, idling and added-fuel time, one per season, used by
        /// CalculateNormSpent.
        /// </summary>
        public float IdlingSummerKfuel { get; set; }
        public float IdlingWinterKfuel { get; set; }
        public float AddingSummerKfuel { get; set; }
        public float AddingWinterKfuel { get; set; }
        public float WorkingSummerKfuel { get; set; }
        public float WorkingWinterKfuel { get; set; }

        /// <summary>
        /// Movement rates per 100 distance units for each season; public fields that stay 1.0 until
        /// values are set.
        /// </summary>
        public float Kfuel_summer = 1.0f;
        public float Kfuel_winter = 1.0f;

        /// <summary>
        /// A new vehicle starts in the all-vehicles group name from resources.
        /// </summary>
        private string _groupName = Properties.Resources.GroupAll;

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        [XmlIgnore]
        public Terminal Terminal { get; set; }

        public VehicleParams Params { get; set; }

        #region IMap

        public object ZoneMonitorVehicleParams { get; set; }
        #endregion

        public int UnitId { get; set; }

        /// <summary>
        /// The dispatchers' notes on the vehicle that the program has read or written.
        /// </summary>
        [XmlIgnore]
        public List<Note> Notes { get; set; } = new List<Note>();

        /// <summary>
        /// Marks each unchecked milestone whose Stage lies strictly between LastTOStage and
        /// RealStage and records it as LastTO, the last one in collection order winning; returns
        /// true if any was marked. LastTOStage then moves to RealStage, so the next call sees only
        /// stages passed since. Example: LastTOStage 9000, RealStage 10500 and stages 10000 and
        /// 15000 mark only 10000, and LastTOStage becomes 10500. Without Params it returns false
        /// and changes nothing.
        /// </summary>
        public bool CheckTO()
        {
            bool checkTo = false;
            if (Params != null)
            {
                foreach (VehicleTO to in Params.TOCollection)
                {
                    if (!to.Checked)
                    {
                        if (Params.RealStage > to.Stage &&
                            Params.LastTOStage < to.Stage)
                        {
                            to.Checked = true;
                            Params.LastTO = to;
                            checkTo = true;
                        }
                    }
                }
                Params.LastTOStage = Params.RealStage;
            }

            return checkTo;
        }

        /// <summary>
        /// Any season other than Summer takes the winter rates. Result is distance times movement
        /// rate / 100 plus each hour count times its rate: summer, distance 250 at rate 12 and two
        /// work hours at 3 give 30 + 6 = 36.
        /// </summary>
        public double CalculateNormSpent(SeasoneTime seasone, double distance, double workHours, double idleHours, double addFuelHours)
        {
            double moveKfuel, workKfuel, idleKfuel, addKfuel;
            if (seasone == SeasoneTime.Summer)
            {
                moveKfuel = Kfuel_summer;
                workKfuel = WorkingSummerKfuel;
                idleKfuel = IdlingSummerKfuel;
                addKfuel = AddingSummerKfuel;
            }
            else
            {
                moveKfuel = Kfuel_winter;
                workKfuel = WorkingWinterKfuel;
                idleKfuel = IdlingWinterKfuel;
                addKfuel = AddingWinterKfuel;
            }
            
            return (distance * moveKfuel / 100) + (workKfuel * workHours) + (idleKfuel * idleHours) + (addKfuel * addFuelHours);
            
        }

        /// <summary>
        /// Counts movement only, with all hour terms zero.
        /// </summary>
        public double CalculateNormSpent(SeasoneTime seasone, double distance)
        {
            return CalculateNormSpent(seasone, distance, 0, 0, 0);
        }

        #region IClonable

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares Terminal, Params, the images and
        /// the Notes list with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        public override string ToString()
        {
            return GosNumber;
        }

        #region Current data (its terminal's last point)

        /// <summary>
        /// Its terminal's last point; an empty one for a vehicle without a terminal.
        /// </summary>
        private RoutePoint LastPoint
        {
            // A new default point is made on each call, so every current value then comes from
            // that default point.
            get { return Terminal == null ? new RoutePoint() : Terminal.LastPoint; }
        }

        [XmlIgnore]
        public double Lat { get { return LastPoint.Lat; } }

        [XmlIgnore]
        public double Lon { get { return LastPoint.Lon; } }

        [XmlIgnore]
        public double Speed { get { return LastPoint.Speed; } }

        [XmlIgnore]
        public short Course { get { return LastPoint.Course; } }

        [XmlIgnore]
        public DateTime LastUpdateTime { get { return LastPoint.DateTime; } }

        /// <summary>
        /// Its data is fresh: not older than ten minutes, as the vehicles' current state report counts it.
        /// </summary>
        [XmlIgnore]
        public bool IsOnLine { get { return DateTime.Now - LastUpdateTime < TimeSpan.FromMinutes(10); } }

        /// <summary>
        /// Where it is, as the current data shows it: the address zone it is in, else the nearest address.
        /// </summary>
        [XmlIgnore]
        public string Places
        {
            get
            {
                // Empty when no terminal is linked, when no IGisManager is registered in the
                // container, or when the manager returns null.
                return Terminal != null && IoC.Container.IsRegistered<IGisManager>()
                    ? IoC.Container.Resolve<IGisManager>().GetPointAddress(Lat, Lon, true) ?? string.Empty
                    : string.Empty;
            }
        }

        /// <summary>
        /// Its track's state now: at work while it moves, at a pause while it stands with its engine on, none
        /// while it is parked (its engine off) or without fresh data.
        /// </summary>
        [XmlIgnore]
        public VehicleStatus Status
        {
            get
            {
                // Staleness is checked first, so old data with a nonzero speed still gives None.
                return new VehicleStatus
                    {
                        Status = !IsOnLine ? VehicleTrackStatus.None : Speed > 0 ? VehicleTrackStatus.Production
                               : LastPoint.EngineFlag ? VehicleTrackStatus.Pause : VehicleTrackStatus.None
                    };
            }
        }

        /// <summary>
        /// The kind of vehicle that its engine data names.
        /// </summary>
        [XmlIgnore]
        public VehicleType Type
        {
            // Without params or engine data the type counts as Transport.
            get { return Params == null || Params.EngineData == null ? VehicleType.Transport : Params.EngineData.VehicleType; }
        }

        #endregion

    }
}
