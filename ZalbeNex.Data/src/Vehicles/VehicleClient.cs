/*
 * Holds a client's name, mail addresses and vehicle numbers, and builds maintenance notices for
 * the client's vehicles from a vehicle collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleClient
    {
        public string Name;
        
        public List<string> EMailList = new List<string>();

        public List<string> Vehicles = new List<string>();

        /// <summary>
        /// Looks up each number with FindByNomer and drops misses, which return a negative index.
        /// It yields one line per checked TO entry, in client order and then TO order. A non-blank
        /// note gets a trailing comma: note Oil and stage 15000 read (Oil, 15000.00 км), with
        /// culture-dependent decimals.
        /// </summary>
        public List<string> CheckVehiclesForTO(VehicleCollection toVehicles)
        {
            return Vehicles.Select(t => toVehicles.FindByNomer(t))
                           .Where(index => index >= 0)
                           .SelectMany(index => toVehicles[index].Params.TOCollection, (index, item) => new {index, item})
                           .Where(a => a.item.Checked)
                           .Select(a => String.Format("Контроль пробега и ТО: {0} уведомление о ТО ({2} {1} км), текущий пробег {3} км", toVehicles[a.index].GosNumber, String.Format("{0:0.00}", a.item.Stage), String.IsNullOrWhiteSpace(a.item.Note) ? a.item.Note : a.item.Note + ',', String.Format("{0:0.00}", toVehicles[a.index].Params.RealStage))).ToList();
        }
    }

}
