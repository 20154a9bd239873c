/*
 * Draws one polygon item as a WPF Polygon. On every PreRender its points are the item's nodes
 * projected to screen pixels. Fill, stroke and dash pattern come from the host's description, and
 * the tooltip is the type name plus label or house number. When there is visible text, a
 * DataTextLabel is anchored at the centre of the item's borders, and clicks on the polygon or
 * label select the host. Highlight applies the highlight stroke and z-index and shows the tooltip;
 * normal restores the stroke remembered at creation.
 */
using System;
using MapData.ObjectData;
using View.Objects;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using View.PlaneSystem;
using View.DataObjects.Helpers;
using System.Windows;
using Data;
using MapDataDescription.Types;
using View.Intersection;
using View.DataManagement;
using System.Windows.Input;

namespace View.DataObjects
{
    public class DataPolygon : BaseDataObject, IDisposable
    {
        private PolygonObject _hostObject;
        private DataPOLYGON _model;

        private Brush _normalStrokeBrush;
        private double _normalStrokeThikness;

        private Polygon _polygon;

        private DataTextLabel _textLabel;

        public DataPolygon(PolygonObject hostObject, DataPOLYGON dataPolygon)
            : base(hostObject, dataPolygon)
        {
            _hostObject = hostObject;
            _model = dataPolygon;
        }

        private void _textLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _hostObject.SetSelected();
        }

        private void createView()
        {
            _polygon = new Polygon();

            if (Desc.FillColor.HasValue)
                _polygon.Fill = new SolidColorBrush(Desc.FillColor.Value);
            else
                _polygon.Fill = null;

            // The normal stroke is only remembered here and applied later by setNormal. Without a
            // pen, the brush stays null and the thickness zero.
            if (Desc.Pen != null)
            {
                _normalStrokeThikness = Desc.Pen.StrokeThikness;
                _normalStrokeBrush = new SolidColorBrush(Desc.Pen.StrokeColor);
                _polygon.StrokeDashArray = Dashes.CreateDashArray(Desc.Pen.DashType);
            }
            else
                _polygon.Stroke = null;


            // The label falls back to the house number. For example, type name "X" with house
            // number "12" gives the tooltip "X" and "(12)" on two lines.
            var buildingHouseNumber = _hostObject.Label;
            if (string.IsNullOrEmpty(buildingHouseNumber))
                buildingHouseNumber = _hostObject.HouseNumber;

            var typeName = Desc.TypeNameRu;
            var toolTip = Desc.TypeNameRu + (buildingHouseNumber == null ? "" : "\n(" + buildingHouseNumber + ")");

            _polygon.SetValue(ToolTipService.ToolTipProperty, toolTip);

            // Click handlers are attached only when a label is created, so polygons without
            // visible text do not select on click.
            if (!string.IsNullOrEmpty(VisibleLabel))
            {
                _textLabel = new DataTextLabel(this, Plane, IntersectableCollection, CentrePoint);

                _textLabel.InitText(VisibleLabel);
                _textLabel.MouseLeftButtonUp += _textLabel_MouseLeftButtonUp;
                _polygon.MouseLeftButtonUp += _textLabel_MouseLeftButtonUp;
            }
        }

        public override void PreHide()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// Unlike DataPoi, PreRender changes no element visibility here; IsEnabled only records
        /// state.
        /// </summary>
        public override void PreRender()
        {
            if (UIElement == null)
                createView();

            updatePosition();

            UpdateSelection();
        }

        private void setHighlight()
        {
            _polygon.StrokeThickness = DataHighlightParams.SelectedBorderThickness;
            _polygon.Stroke = new SolidColorBrush(DataHighlightParams.HighlightColor);
            _polygon.SetValue(Panel.ZIndexProperty, DataHighlightParams.HighlightZIndex);

            if (_textLabel != null)
                _textLabel.SetHighlight();

            showToolTip();
        }

        private void setNormal()
        {
            // The null check lets this run before any view has been created.
            if (_polygon != null)
            {
                _polygon.StrokeThickness = _normalStrokeThikness;
                _polygon.Stroke = _normalStrokeBrush;
                _polygon.SetValue(Panel.ZIndexProperty, DataHighlightParams.NormalZIndex);

                if (_textLabel != null)
                    _textLabel.SetNormal();
            }
        }

        /// <summary>
        /// The point list is rebuilt on every render, so the plane's current projection is always
        /// used.
        /// </summary>
        private void updatePosition()
        {
            IsEnabled = true;

            var points = new PointCollection();

            foreach (var node in _model.Nodes)
            {
                var screenPoint = Plane.MapNodeToScreenPx(node);

                points.Add(screenPoint);
            }

            _polygon.Points = points;
        }

        public override void UpdateSelection()
        {
            closeToolTip();

            if (IsEnabled)
                if (IsHighlighted)
                    setHighlight();
                else
                    setNormal();
        }

        public override Category Category
        {
            get { return Desc.Category; }
        }

        /// <summary>
        /// The centre of the item's borders rather than of its nodes; the text label is anchored
        /// here.
        /// </summary>
        public override Node CentrePoint
        {
            get { return _model.Borders.Centre; }
        }

        private PolygonDesc Desc
        {
            get { return _hostObject.PolygonDescription; }
        }

        public DataTextLabel TextLabel
        {
            get { return _textLabel; }
        }

        public override UIElement UIElement
        {
            get { return _polygon; }
        }

        /// <summary>
        /// A house number wins. Otherwise the label is shown only for Building or Labels
        /// categories, and other categories get no text.
        /// </summary>
        private string VisibleLabel
        {
            get
            {
                if (!string.IsNullOrEmpty(_hostObject.HouseNumber))
                    return _hostObject.HouseNumber;

                var category = _hostObject.PolygonDescription.Category;

                if (category == Category.Building || category == Category.Labels)
                    if (!string.IsNullOrEmpty(_hostObject.Label))
                        return _hostObject.Label;

                return null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Detaches the click handler from both label and polygon, guarded for when they were never
        /// created.
        /// </summary>
        public void Dispose()
        {
            if (_textLabel != null)
                _textLabel.MouseLeftButtonUp -= _textLabel_MouseLeftButtonUp;

            if (_polygon != null)
                _polygon.MouseLeftButtonUp -= _textLabel_MouseLeftButtonUp;
        }

        #endregion
    }
}
