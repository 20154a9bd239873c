/*
 * Shows a text label centred on a map node behind a semi-transparent white mask, and hides it when
 * its screen rectangle would overlap one already in the shared IntersectableCollection. InitText
 * must run first, because UpdatePosition, SetHighlight and SetNormal all use the Border, TextBlock
 * and transform it creates. Highlighting adds a coloured border and moves the label so the text
 * stays put. Clicks on the mask are forwarded through MouseLeftButtonUp.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Data;
using View.Intersection;
using View.PlaneSystem;
using System;
using MapDataDescription.Types;
using View.DataObjects.Helpers;
using MapDataDescription.DescriptionTables;

namespace View.DataObjects
{
  public class DataTextLabel : IDisposable
  {
    Border _brd = null;
    Node _centre;
    IntersectableCollection _intersectCollection;
    bool _isHighlighted = false;
    Point _normalTranslatePoint;
    readonly Thickness _normalBrdThikness = new Thickness(0);
    BaseDataObject _parentDataObject;
    IPlane _plane;
    TextBlock _tb = null;
    TranslateTransform _translate;
    public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonUp;
    public DataTextLabel(BaseDataObject parentDataObject, IPlane plane, IntersectableCollection intersectCollection, Node centre)
    {
      _parentDataObject = parentDataObject;
      _plane = plane;
      _intersectCollection = intersectCollection;
      _centre = centre;
    }
    void _brd_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (MouseLeftButtonUp != null)
      {
        MouseLeftButtonUp(sender, e);
      }
    }
    void correctPosition()
    {
      // A border grows the Border outward from its top-left, so the label is moved left and up by
      // the border width. With width 3, a normal offset of (100, 50) becomes (97, 47) and the text
      // stays where it was.
      if (_isHighlighted)
      {
        var brdOffset = DataHighlightParams.SelectedBorderThickness;
        _translate.X = _normalTranslatePoint.X - brdOffset;
        _translate.Y = _normalTranslatePoint.Y - brdOffset;
      }
      else
      {
        _translate.X = this._normalTranslatePoint.X;
        _translate.Y = this._normalTranslatePoint.Y;
      }
    }
    void createView(string text)
    {
      var _poiDesc = PoiDescTable.DefaultPoiDesc;
      _tb = new TextBlock();
      // Текст надписи
      _tb.Text = text;
      _tb.FontFamily = _poiDesc.Label.FontDesc.FontFamily;
      _tb.FontSize = _poiDesc.Label.FontDesc.FontSize;
      _tb.FontWeight = _poiDesc.Label.FontDesc.FontWeight;
      _tb.FontStyle = _poiDesc.Label.FontDesc.FontStyle;
      _tb.Foreground = new SolidColorBrush(_poiDesc.Label.Foreground);
      _tb.Margin = new Thickness(1, -1, 1, -1); // Отрицательный отступ, чтобы маска прилегала плотнее к надписи
      // Создание маски тексту
      _brd = new Border();
      // White at alpha 180 of 255 keeps the map slightly visible behind the text.
      _brd.Background = new SolidColorBrush(Color.FromArgb(180, 255, 255, 255));
      _brd.CornerRadius = new CornerRadius(View.DataObjects.Helpers.DataHighlightParams.BorderCornerRadius);
      _brd.Child = _tb;
      _brd.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(_brd_MouseLeftButtonUp);
      _translate = new TranslateTransform();
      _brd.RenderTransform = _translate;
    }
    public void InitText(string text)
    {
      createView(text);
    }
    public void SetHighlight()
    {
      _isHighlighted = true;
      var brdWidth = DataHighlightParams.SelectedBorderThickness;
      _brd.BorderThickness = new Thickness(brdWidth);
      _brd.BorderBrush = new SolidColorBrush(DataHighlightParams.HighlightColor);
      _brd.SetValue(Canvas.ZIndexProperty, DataHighlightParams.HighlightZIndex);
      correctPosition();
    }
    public void SetNormal()
    {
      _isHighlighted = false;
      _brd.BorderThickness = _normalBrdThikness;
      _brd.SetValue(Canvas.ZIndexProperty, DataHighlightParams.NormalZIndex);
      correctPosition();
    }
    public void UpdatePosition()
    {
      // The text is centred on the node using its size from the last layout pass. The remembered
      // offset lets correctPosition switch between normal and highlighted placement without
      // recomputing it.
      var screenPoint = this._plane.MapNodeToScreenPx(this._centre);
      screenPoint.X = screenPoint.X - _tb.ActualWidth / 2;
      screenPoint.Y = screenPoint.Y - _tb.ActualHeight / 2;
      // The collision rect starts one pixel above and left of the text and is 4 px wider and 1 px
      // taller than it.
      var brdStartPoint = new Point(screenPoint.X - 1, screenPoint.Y - 1);
      var rect = new Rect(brdStartPoint, new Size(_tb.ActualWidth + 4, _tb.ActualHeight + 1));
      _translate.X = screenPoint.X;
      _translate.Y = screenPoint.Y;
      // Запминаем координаты перед возможными изменениями
      _normalTranslatePoint = new Point(_translate.X, _translate.Y);
      // A label that cannot reserve its rect is hidden unless highlighted, so a highlighted label
      // always shows, even over others.
      if (_intersectCollection.TryAdd(this.GetHashCode(), rect) || _isHighlighted)
      {
        _brd.Visibility = Visibility.Visible;
      }
      else
      {
        _brd.Visibility = Visibility.Hidden;
      }
      correctPosition();
    }
    public bool IsVisible
    {
      get
      {
        return this.UIElement.Visibility == Visibility.Visible;
      }
    }
    #region IDisposable Members
    public void Dispose()
    {
      _brd.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(_brd_MouseLeftButtonUp);
    }
    #endregion
    public UIElement UIElement
    {
      get
      {
        return _brd;
      }
    }
  }
}
