/*
 * Wraps a map object behind IGisObject so that most properties read or write straight through to
 * the wrapped object on every access and are never cached. The attribute table is the exception:
 * the constructor copies it into a Hashtable once and never refreshes it. Metrics come either from
 * the object itself or, through GetMetrics, from whichever map control is assigned at the time of
 * the call.
 */
using System.Collections;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Ingit.GWX5
{
    public class GisObject : IGisObject
    {
        private readonly IGWObject _obj;
        private readonly Hashtable _attributes;
        private IMapControl _mapControl;

        public GisObject(object setObject, IMapControl setMapControl)
        {
            // The cast throws if setObject does not implement IGWObject, so construction fails
            // instead of producing a wrapper with no object.
            _obj = (IGWObject)setObject;
            _mapControl = setMapControl;
            // Runs after _obj is set because it reads the object's attributes; Attributes returns
            // this snapshot for the wrapper's whole lifetime.
            _attributes = GetObjectAttributes();
        }

        /// <summary>
        /// Walks the table from its first row, using column 0 as key and column 1 as value; a null
        /// table or a negative MoveFirst gives an empty Hashtable.
        /// </summary>
        private Hashtable GetObjectAttributes()
        {
            var retATTList = new Hashtable();

            var attTable = (IGWTable)_obj.Attributes;

            if (attTable != null && attTable.MoveFirst() >= 0)
            {
                do
                {
                    // Hashtable.Add throws on a repeated key, so two rows with the same text in
                    // column 0 make the constructor throw.
                    retATTList.Add(attTable.getText(0), attTable.getText(1));
                } while (attTable.MoveNext() >= 0);

            }
            return retATTList;
        }

        public int Marked
        {
            get
            {
                return _obj.Marked;
            }
            set
            {
                _obj.Marked = value;
            }
        }

        /// <summary>
        /// Because MapControl can be reassigned, the control that computes the metrics is the one
        /// current at call time, not necessarily the one passed to the constructor.
        /// </summary>
        public double[] GetMetrics(out object paLen)
        {
            return _mapControl.GetObjectMetrics(out paLen, _obj);
        }

        public IMapControl MapControl
        {
            get
            {
                return _mapControl;
            }
            set
            {
                _mapControl = value;
            }
        }

        public int Id
        {
            get
            {
                return _obj.ID;
            }
        }

        public string Acronym
        {
            get
            {
                return _obj.Acronym;
            }
        }

        public double[] Metrics
        {
            get
            {
                object paLen;
                // The length output is discarded, and the cast expects the returned object to be a
                // double array.
                return (double[])_obj.get_Metrics(out paLen);
            }
        }

        public double Lat
        {
            get
            {
                var mets = Metrics;
                double ret = 0;
                // Each call fetches Metrics again and needs at least two values, otherwise it
                // returns 0; for metrics {55.7, 37.6}, Lat gives 55.7 and Lon gives 37.6.
                if (mets != null && mets.Length > 1)
                {
                    ret = mets[0];
                }
                return ret;
            }
        }

        public double Lon
        {
            get
            {
                var mets = Metrics;
                double ret = 0;
                if (mets != null && mets.Length > 1)
                {
                    ret = mets[1];
                }
                return ret;
            }
        }

        public GIS_ObjectType Type
        {
            get
            {
                // The raw integer is cast without a check, so an unlisted code becomes an unnamed
                // enum value rather than an error.
                return (GIS_ObjectType)_obj.Type;
            }
        }

        public Hashtable Attributes
        {
            get
            {
                return _attributes;
            }
        }

        public int Twinkling
        {
            get
            {
                return _obj.Twinkling;
            }
            set
            {
                _obj.Twinkling = value;
            }
        }

        public int Visible
        {
            get
            {
                return _obj.Visible;
            }
            set
            {
                _obj.Visible = value;
            }
        }

        public int Contoured
        {
            get
            {
                return _obj.Contoured;
            }
            set
            {
                _obj.Contoured = value;
            }
        }
    }
}
