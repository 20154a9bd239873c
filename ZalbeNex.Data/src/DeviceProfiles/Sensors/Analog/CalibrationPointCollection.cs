using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    /// <summary>
    /// Коллекция калибровочных точек
    /// </summary>
    [Serializable]
    public class CalibrationPointCollection : CollectionBase, IEnumerable<CalibrationPoint>
    {

        public CalibrationPoint this[int index]
        {
            get { return (CalibrationPoint)List[index]; }
            set { List[index] = value; }
        }
        public void Add(CalibrationPoint p)
        {
            List.Add(p);
        }

        /// <summary>
        /// Добавляет набор калибровочных точек
        /// </summary>
        public void AddRange(IEnumerable<CalibrationPoint> p)
        {
            foreach (CalibrationPoint point in p)
            {
                List.Add(point);
            }
        }

        /// <summary>
        /// Возвращает минимальное значение выходной величины (с учетом отрицательных значений)
        /// </summary>
        public double Min
        {
            get
            {
                double res = 0;
                // An empty table gives 0. Otherwise the scan starts from the first point, so an
                // all-negative table returns its real minimum.
                if (Count == 0)
                    return 0;
                else if (Count == 1)
                    return this[0].OutputValue;
                else if (Count > 1 )
                {
                    res = this[0].OutputValue;
                    for (int i = 1; i < Count; i++)
                    {
                        if (this[i].OutputValue < res)
                            res = this[i].OutputValue;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// The lowest input value (ADC); 0 for an empty table.
        /// </summary>
        public double MinAdc
        {
            get
            {
                double res = Count == 0 ? 0 : this[0].InputValue;
                for (int i = 1; i < Count; i++)
                {
                    if (this[i].InputValue < res)
                        res = this[i].InputValue;
                }
                return res;
            }
        }

        public double MaxAdc
        {
            get
            {
                // The scan starts from 0, so an empty table gives 0. The result is the largest
                // InputValue returned as a double.
                double res = 0.0;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].InputValue > res)
                        res = this[i].InputValue;
                }
                return res;
            }
        }

        /// <summary>
        /// Возвращает максимальное значение выходной величины
        /// </summary>
        public double Max
        {
            get
            {
                // The scan starts from 0, so an empty table gives 0, and a result is never below
                // 0.
                double res = 0.0;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].OutputValue > res)
                        res = this[i].OutputValue;
                }
                return res;
            }
        }

        /// <summary>
        /// Возвращает коллекцию калибровочных точек через интерфейс IEnumerable
        /// </summary>        
        public new IEnumerator<CalibrationPoint> GetEnumerator()
        {
            foreach (var item in List)
            {
                yield return (CalibrationPoint)item;
            }
        }

        /// <summary>
        /// Сортирует коллекцию точек по значению АЦП
        /// </summary>
        /// <param name="SortExpression">Всегда должно быть равно InputValue</param>
        /// <param name="Order">Порядок сортировки - ASC - по возрастанию, DSC - по убыванию</param>
        public void Sort(string SortExpression, SortOrder Order)
        {
            // SortExpression must name a public property of CalibrationPoint whose value is
            // IComparable. The sort is not stable, so points with equal keys may swap places.
            GenericComparer comparer = new GenericComparer(SortExpression, Order);
            InnerList.Sort(comparer);
        }
    }

}
