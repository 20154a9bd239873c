/*
 * Holds boxed items and splits them. It returns those visible in a given bounding box and takes a
 * minimum visible thickness setting.
 */
using System.Collections.ObjectModel;
using Data;

namespace View.DataManagement
{
    public interface IDataBrowser<DataT> where DataT : IBoxed
    {
        void AddData(DataT data);
        void AddData(ReadOnlyCollection<DataT> dataList);
        void GetVisibleObjects(out ReadOnlyCollection<DataT> visibleObjects, BoundingBox actualBox);
        void SetMinVisibleThickness(double thickness);
        void Split();
    }
}
