/*
 * Event payload that carries a map image and a vehicle image, both set by the constructor and
 * replaceable afterwards.
 */
using System;
using System.Drawing;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class ImageEventArgs : EventArgs
    {
        public ImageEventArgs(Image map, Image vehicleImage)
        {
            Map = map;
            VehicleImage = vehicleImage;
        }

        public Image Map { get; set; }
        public Image VehicleImage { get; set; }
    }
}
