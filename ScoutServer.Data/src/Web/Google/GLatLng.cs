/*
 * Serializable pair of float latitude and longitude that defaults to 0,0. LAT and LNG read and
 * write the fields directly, with no range checks.
 */
using System;

namespace ScoutServer.Data.Web.Google
{
    [Serializable()]
    public class GLatLng
    {
        private float _lat;
        private float _lng;

        public GLatLng()
        {
            _lat = 0;
            _lng = 0;
        }

        public GLatLng(float LAT, float LNG)
        {
            _lat = LAT;
            _lng = LNG;
        }

        public float LAT
        {
            set { _lat = value; }
            get { return _lat; }
        }

        public float LNG
        {
            set { _lng = value; }
            get { return _lng; }
        }

    }
}
