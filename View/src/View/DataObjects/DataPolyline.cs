/*
 * Shows one map polyline as a WPF Polyline built from the DataPOLYLINE model's nodes and styled by
 * the host PolylineObject's description. PreRender builds the line and its DataPolylineLabel once,
 * then on every call maps the nodes to screen pixels, resets the thickness and z-order,
 * repositions the label and reapplies highlight state. The label reads Points, Brush, Thickness
 * and LabelText back from this object. Clicks on the line or on the label both end in
 * OnMouseClick, which marks the host object selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using View.DataObjects;
using Data;
using View.Objects;
using MapData.ObjectData;
using View.DataObjects.Helpers;
using MapDataDescription.Types;
using MyLib;

namespace View.DataObjects
{
 public class DataPolyline : BaseDataObject, IDisposable
 {
    SolidColorBrush _brush;
    PolylineObject _hostObject;
    DataPolylineLabel _label;
    string _labelText;
    DataPOLYLINE _model;
    PointCollection _points;
    Polyline _polyline;
    UIElement _uiElement;
    public SolidColorBrush Brush
    {
      get { return _brush; }
    }
    public override Category Category
    {
      get { return Desc.Category; }
    }
    public override Node CentrePoint
    {
      get { throw new NotImplementedException("Centre Point is not implemented for PolylineData!"); }
    }
    /// <summary> Описание линий для данного линейного объекта </summary>
    PolylineDesc Desc
    {
      get { return _hostObject.PolylineDescription; }
    }
    public override bool IsEnabled
    {
      // Enabled only once the view exists and the current stroke is wider than 0.5 px, the same
      // cut-off that Thickness uses when it raises thin widths.
      get { return _uiElement == null ? false : _polyline.StrokeThickness > 0.5; }
      protected set { throw new AssertException("Not implemented!"); }
    }
    /// <summary> Текст надписи </summary>
    public string LabelText
    {
      get
      {
        // Computed once and cached; a host object with no label gets "", which createView and the
        // label treat as having no text.
        if (_labelText == null)
        {
          var _ = Desc.TypeNameRu;
          _labelText = _hostObject.Label == null ? "" : _hostObject.Label;
        }
        return _labelText;
      }
    }
    /// <summary> Список углов объекта перегиба </summary>
    public List<Node> Nodes
    {
      get { return _model.Nodes; }
    }
    private int NormalZIndex
    {
      // Wider lines get a higher z-index and draw above narrower ones, e.g. a 2.5 px stroke gives
      // 25.
      get { return (int)(_polyline.StrokeThickness * 10); }
    }
    public PointCollection Points
    {
      get { return _points; }
    }
    public DataPolylineLabel PolylineLabel
    {
      get { return _label; }
    }
    public double Thickness
    {
      get
      {
        // The real-world width wins when it is set; the pen thickness is used only if that width
        // came out as 0. Values in (0.5, 2) are raised to 2, so 1.2 becomes 2, while 0.4 stays 0.4
        // and leaves the line disabled.
        double width = 0;
        if (Desc.RealWidthMetres > 0)
        {
          width = Plane.MetreToPixelLength(Desc.RealWidthMetres);
        }
        if (Desc.Pen != null && width == 0)
        {
          width = Desc.Pen.StrokeThikness;
        }
        if (width > 0.5 && width < 2)
        {
          width = 2;
        }
        return width;
      }
    }
    public override UIElement UIElement
    {
      get { return _uiElement; }
    }
    public DataPolyline(PolylineObject hostObject, DataPOLYLINE dataPolyline)
      : base(hostObject, dataPolyline)
    {
      _hostObject = hostObject;
      _model = dataPolyline;
    }
    void _polyline_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      OnMouseClick();
    }
    void createLabelView()
    {
      _label = new DataPolylineLabel(Plane, this, IntersectableCollection);
    }
    /// <summary>
    /// With no pen the brush is null, so the line has no stroke and the label falls back to a white
    /// background.
    /// </summary>
    private void createView()
    {
      // line
      _polyline = new Polyline();
      if (Desc.Pen != null)
      {
        _brush = new SolidColorBrush(Desc.Pen.StrokeColor);
        _polyline.StrokeDashArray = Dashes.CreateDashArray(this.Desc.Pen.DashType);
      }
      else
      {
        _brush = null;
      }
      _polyline.Stroke = _brush;
      _polyline.StrokeLineJoin = PenLineJoin.Miter;
      _polyline.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(_polyline_MouseLeftButtonUp);
      if (LabelText.Length > 0)
      {
        _polyline.SetValue(ToolTipService.ToolTipProperty, _labelText);
      }
      else
      {
        _polyline.SetValue(ToolTipService.ToolTipProperty, "..??");
      }
      _uiElement = _polyline;
    }
    public void OnMouseClick()
    {
      _hostObject.SetSelected();
    }
    public override void PreHide()
    {
    }
    public override void PreRender()
    {
      // createView must run before updatePolyline, which writes into _polyline. updatePolyline
      // must run before updateLabelView, because the label places itself along the Points it
      // produces.
      if (_uiElement == null)
      {
        createView();
      }
      if (_label == null)
      {
        createLabelView();
      }
      updatePolyline();
      updateLabelView();
      UpdateSelection();
    }
    void setHighlight()
    {
      if (_uiElement != null)
      {
        // The stroke is raised to at least 2 px so the highlight colour stays visible; the next
        // updatePolyline resets it to Thickness.
        if (_polyline.StrokeThickness < 2)
        {
          _polyline.StrokeThickness = 2;
        }
        _polyline.Stroke = new SolidColorBrush(DataHighlightParams.HighlightColor);
        _uiElement.SetValue(Panel.ZIndexProperty, DataHighlightParams.HighlightZIndex);
        _label.SetHighlight();
      }
    }
    void setNormal()
    {
      // Restores the pen brush and width-based z-index but not the stroke width, which PreRender
      // resets through updatePolyline.
      if (_uiElement != null)
      {
        _polyline.Stroke = _brush;
        _uiElement.SetValue(Panel.ZIndexProperty, NormalZIndex);
        _label.SetNormal();
      }
    }
    void updateLabelView()
    {
      _label.Update();
    }
    void updatePolyline()
    {
      // A new collection is built on every call, so Points always returns the latest screen
      // coordinates.
      _points = new PointCollection();
      foreach (var angle in _model.Nodes)
      {
        var screenPointPx = Plane.MapNodeToScreenPx(angle);
        _points.Add(screenPointPx);
      }
      _polyline.Points = _points;
      _polyline.StrokeThickness = Thickness;
      _uiElement.SetValue(Panel.ZIndexProperty, NormalZIndex);
    }
    public override void UpdateSelection()
    {
      // A disabled line, too thin or not yet built, keeps whatever styling it already had.
      if (IsEnabled)
      {
        if (IsHighlighted)
        {
          setHighlight();
        }
        else
        {
          setNormal();
        }
      }
    }
    #region IDisposable Members
    public void Dispose()
    {
      if (_polyline != null)
      {
        _polyline.MouseLeftButtonUp -= _polyline_MouseLeftButtonUp;
      }
    }
    #endregion
 }
}
