/*
 * Defines a route-building contract and a thin implementation that forwards every call to an
 * IMapControl. GISRoute holds an opaque object and passes it as the first argument to the
 * control's route members, so the control, not this class, keeps the route's points, result and
 * vehicle type. The enum fixes the integer code for each point's role.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZalbeNex.GIS.Interface
{
    /// <summary>
    /// Explicit values keep each role's integer code fixed whatever the declaration order.
    /// </summary>
    public enum GIS_RoutePointType
    {
        GIS_RoutePointRestrict = 0,
        GIS_RoutePointStart = 1,
        GIS_RoutePointIntermediate = 2,
        GIS_RoutePointFinish = 3
    }

    public interface IGISRoute
    {
        void DeletePoints();
        void AddPoint(double Lat, double Lon, GIS_RoutePointType PointType, string Name, int Index);
        int CalculateRoute();
        DataTable GetRoute();

        string VehicleType { get; set; }
        List<string> VehicleTypes { get; }
    }
}
namespace ZalbeNex.GIS
{
    /// <summary>
    /// Keeps no route data of its own; each member is a one-line forward to mapControl with obj
    /// attached, so reads reflect the control's current state.
    /// </summary>
    public class GISRoute : ZalbeNex.GIS.Interface.IGISRoute
    {
        #region Constructors (1) 

        /// <summary>
        /// Neither argument is checked; a null control fails only when a member is first called.
        /// </summary>
        public GISRoute(ZalbeNex.GIS.Interface.IMapControl set_mapControl, object set_obj)
        {
            mapControl = set_mapControl;
            obj = set_obj;
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Replacing Obj or MapControl redirects all later calls to the new handle or control;
        /// nothing is carried across.
        /// </summary>
        public object Obj
        {
            get { return this.obj; }
            set { this.obj = value; }
        }

        public ZalbeNex.GIS.Interface.IMapControl MapControl
        {
            get { return this.mapControl; }
            set { this.mapControl = value; }
        }

        #endregion Properties 

        #region Methods (5) 

        // Public Methods (5) 

        public void DeletePoints()
        {
            mapControl.DeletePoints(this.obj);
        }

        public void AddPoint(double Lat, double Lon, ZalbeNex.GIS.Interface.GIS_RoutePointType PointType, string Name, int Index)
        {
            mapControl.AddPoint(this.obj, Lat, Lon, PointType, Name, Index);
        }

        public int CalculateRoute()
        {
            return mapControl.CalculateRoute(this.obj);
        }


        public System.Data.DataTable GetRoute()
        {
            return mapControl.GetRoute(this.obj);
        }

        public string VehicleType
        {
            get
            {
                // Each read asks the control again; no value is cached here.
                return mapControl.GetVehicleType(this.obj);
            }
            set
            {
                mapControl.SetVehicleType(this.obj, value);
            }
        }

        public System.Collections.Generic.List<string> VehicleTypes
        {
            get { return mapControl.GetVehicleTypes(this.obj); }
        }
        #endregion Methods 

        object obj;
        ZalbeNex.GIS.Interface.IMapControl mapControl;
    }
}
