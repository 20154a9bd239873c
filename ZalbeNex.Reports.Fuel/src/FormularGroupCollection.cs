/*
 * A typed CollectionBase of FormularGroup items. The indexer's getter casts with as, so a slot
 * holding another type reads as null instead of throwing.
 */
using System.Collections;

namespace ZalbeNex.Reports.Fuel
{
    public class FormularGroupCollection : CollectionBase
    {
        #region Методы

        public void Add(FormularGroup value)
        {
            List.Add(value);
        }

        #endregion

        #region Свойства

        public FormularGroup this[int index]
        {
            get { return List[index] as FormularGroup; }
            set { List[index] = value; }
        }

        #endregion
    }
}
