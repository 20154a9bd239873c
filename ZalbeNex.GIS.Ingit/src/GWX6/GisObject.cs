/*
 * Wraps one map object from the control. Its attribute name and value pairs are copied into a
 * Hashtable once, when it is constructed, while the marking, visibility, twinkling and metric
 * properties are read from and written to the wrapped object on each access. Lat and Lon come from
 * the first two metric values.
 */
using System;
using System.Collections;

namespace ZalbeNex.GIS.Ingit.GWX6
{
    using Interface;

    public class GisObject : IGisObject
    {
        private readonly IGWObject _obj;
        /// <summary>
        /// Can be replaced through MapControl, which changes the control that GetMetrics calls
        /// through.
        /// </summary>
        private IMapControl _mapControl;

        private readonly Hashtable _attributes;

        public GisObject(Object setObject, IMapControl setMapControl)
        {
            _obj = (IGWObject)setObject;
            _mapControl = setMapControl;
            // The attributes are read once here, so later changes on the map are not reflected in
            // Attributes.
            _attributes = GetObjectAttributes();
        }

        private Hashtable GetObjectAttributes()
        {
            var attrs = new Hashtable();
            var tbl = (IGWTable)_obj.Attributes;
            if (tbl != null && tbl.MoveFirst() >= 0)
            {
                do
                {
                    // Hashtable.Add throws ArgumentException on a duplicate key, so two attributes
                    // with the same name make construction fail.
                    attrs.Add(tbl.getText(0), tbl.getText(1));
                } while (tbl.MoveNext() >= 0);
            }

            return attrs;
        }

        #region Methods

        public int Marked
        {
            get { return _obj.Marked; }
            set { _obj.Marked = value; }
        }

        /// <summary>
        /// Goes through the map control's GetObjectMetrics with the wrapped object rather than
        /// reading the object directly.
        /// </summary>
        public double[] GetMetrics(out object paLen)
        {
            return _mapControl.GetObjectMetrics(out paLen, _obj);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Map control on which the object is attached.
        /// </summary>
        public IMapControl MapControl
        {
            get { return _mapControl; }
            set { _mapControl = value; }
        }

        public int Id
        {
            get { return _obj.ID; }
        }

        public string Acronym
        {
            get { return _obj.Acronym; }
        }

        public double[] Metrics
        {
            get
            {
                object tObject;
                // Each read asks the control again. The length output is discarded.
                return (double[])_obj.get_Metrics(out tObject);
            }
        }

        public double Lat
        {
            get
            {
                var metrics = Metrics;
                var lat = 0.0;
                // At least two values are required. Otherwise, including a null array, 0 is
                // returned, and Lon follows the same rule.
                if (metrics != null && metrics.Length > 1)
                {
                    lat = metrics[0];
                }

                return lat;
            }
        }

        public double Lon
        {
            get
            {
                var metrics = Metrics;
                var lon = 0.0;
                if (metrics != null && metrics.Length > 1)
                {
                    lon = metrics[1];
                }

                return lon;
            }
        }

        public GIS_ObjectType Type
        {
            get { return (GIS_ObjectType)_obj.Type; }
        }

        public Hashtable Attributes
        {
            get { return _attributes; }
        }

        public int Twinkling
        {
            get { return _obj.Twinkling; }
            set { _obj.Twinkling = value; }
        }

        public int Visible
        {
            get { return _obj.Visible; }
            set { _obj.Visible = value; }
        }

        public int Contoured
        {
            get { return _obj.Contoured; }
            set { _obj.Contoured = value; }
        }

        #endregion
    }
}
