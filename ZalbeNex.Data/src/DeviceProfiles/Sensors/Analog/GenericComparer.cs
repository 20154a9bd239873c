/*
 * Sorts objects by reflection: it reads one named property from each object and compares the two
 * values through IComparable. CalibrationPointCollection.Sort passes it to the inner list's Sort.
 * The property name and direction are fixed when the comparer is built.
 */
using System;
using System.Collections;
using System.Reflection;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{

    /// <summary>
    /// Компаратор для калибровочных точек.
    /// </summary>
    class GenericComparer : IComparer
    {
        private string _property;
        private SortOrder _order;
        public GenericComparer(string Property, SortOrder Order)
        {
            _property = Property;
            _order = Order;
        }
        public int Compare(object obj1, object obj2)
        {
            int result;
            System.Type type_obj1 = obj1.GetType();
            // The property is looked up on each object's own runtime type, so the two objects need
            // not share a declared type.
            PropertyInfo prop1 = type_obj1.GetProperty(_property);
            System.Type type_obj2 = obj2.GetType();
            PropertyInfo prop2 = type_obj2.GetProperty(_property);
            object val1 = prop1.GetValue(obj1, null);
            object val2 = prop2.GetValue(obj2, null);
            IComparable icomp1 = val1 as IComparable;
            IComparable icomp2 = val2 as IComparable;
            // Asc compares the first value to the second. Any other order swaps them. For example,
            // InputValue 10 against 20 gives a negative result under Asc, so 10 sorts first; under
            // any other order 20 sorts first.
            if (_order == SortOrder.Asc)
                result = icomp1.CompareTo(icomp2);
            else
                result = icomp2.CompareTo(icomp1);
            return result;
        }
    }
}
