/*
 * Places a polyline's text label on screen, rotated along one of its visible segments and kept
 * from overlapping other labels. Update builds the UI once, then tries segments from longest to
 * shortest. On each segment it tries up to four positions along it and reserves space in the
 * shared IntersectableCollection as a chain of small rectangles. The first position whose
 * rectangles touch nothing already reserved is kept and its rectangles are registered. If nothing
 * fits, IsEnabled stays false. Colours, font size and text come from the owning DataPolyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Vector = Data.Vector;
using View.PlaneSystem;
using MyLib.Alg;
using View.DataObjects;
using View.Intersection;
using MyLib;

namespace View.DataObjects
{
  public class DataPolylineLabel : IDisposable
  {
    Border _border;
    List<Rect> _busyRects;
    Grid _grid;
    IntersectableCollection _intersects;
    bool _isEnabled;
    bool _isUiCreated;
    IPlane _plane;
    DataPolyline _polylineView;
    TextBlock _tb;
    SolidColorBrush _textBackground;
    SolidColorBrush _textForeground;
    UIElement _uiElement;
    RotateTransform _rotate = new RotateTransform();
    TranslateTransform _translate = new TranslateTransform();
    private double FontSize
    {
      get
      {
        // Font size is the line thickness minus 2, held between 8 and 12: a 6 px line gives 8 and
        // a 20 px line gives 12.
        double size = Thickness - 2d;
        if (size > 12d)
        {
          return 12d;
        }
        if (size < 8)
        {
          size = 8;
        }
        return size;
      }
    }
    public bool IsEnabled
    {
      get
      {
        return _isEnabled;
      }
    }
    /// <summary>
    /// Текст для установки в подпись
    /// </summary>
    string LabelText
    {
      get
      {
        return _polylineView.LabelText;
      }
    }
    PointCollection Points
    {
      get { return _polylineView.Points; }
    }
    SolidColorBrush PolylineBrush
    {
      get { return _polylineView.Brush; }
    }
    /// <summary> Цвет фона подписи </summary>
    public SolidColorBrush TextBackground
    {
      get
      {
        if (_textBackground == null)
        {
          // The background copies the line's pen colour, or white when the line has no brush; it
          // is cached after the first read.
          _textBackground = PolylineBrush == null
            ? new SolidColorBrush(Colors.White)
            : new SolidColorBrush(PolylineBrush.Color);
        }
        return _textBackground;
      }
    }
    /// <summary>
    /// Цвет текста на белом фоне - черный, на черном - белый
    /// </summary>
    public SolidColorBrush TextForeground
    {
      get
      {
        if (_textForeground == null)
        {
          Color color = TextBackground.Color;
          // Foreground is black when the background's R+G+B sum exceeds 255, otherwise white:
          // white (765) gives black, pure red (255) gives white.
          if (color.B + color.G + color.R > 255)
          {
            _textForeground = new SolidColorBrush(Colors.Black);
          }
          else
          {
            _textForeground = new SolidColorBrush(Colors.White);
          }
        }
        return _textForeground;
      }
    }
    public double Thickness
    {
      get
      {
        return _polylineView.Thickness;
      }
    }
    public UIElement UIElement
    {
      get
      {
        return _uiElement;
      }
    }
    public DataPolylineLabel(IPlane plane, DataPolyline polylineView, IntersectableCollection intersects)
    {
      _plane = plane;
      _polylineView = polylineView;
      _intersects = intersects;
    }
    void _grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      _polylineView.OnMouseClick();
    }
    private void createUI()
    {
      _tb = new TextBlock();
      _tb.FontWeight = FontWeights.SemiBold;
      _tb.FontSize = FontSize;
      _tb.Foreground = TextForeground;
      _tb.Text = LabelText;
      _border = new Border();
      _border.Background = TextBackground;
      _border.CornerRadius = new CornerRadius(3);
      System.Windows.Media.Effects.BlurEffect effect = new System.Windows.Media.Effects.BlurEffect();
      effect.Radius = 5;
      _border.Effect = effect;
      // Rotation comes before translation, so the text turns about its own top-left corner and is
      // then moved to the computed point on the line.
      TransformGroup tg = new TransformGroup();
      tg.Children.Add(_rotate);
      tg.Children.Add(_translate);
      _grid = new Grid();
      _grid.Children.Add(_border);
      _grid.Children.Add(_tb);
      _grid.RenderTransform = tg;
      _grid.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(_grid_MouseLeftButtonUp);
      _grid.SetValue(ToolTipService.ToolTipProperty, LabelText);
      _uiElement = _grid;
    }
    List<LineGeometry> findLinesSortedByLengthDescending()
    {
      LineGeometry line = null;
      List<KeyValuePair<double, LineGeometry>> lines = new List<KeyValuePair<double, LineGeometry>>();
      // Each segment is clipped to the screen by CSRectCut.V_CSClip; segments it rejects or that
      // shrink to zero length are dropped. The rest are sorted longest first.
      for (int i = 0; i < Points.Count - 1; i++)
      {
        Point p0 = Points[i];
        Point p1 = Points[i + 1];
        if (CSRectCut.V_CSClip(ref p0, ref p1, _plane.ScreenSize))
        {
          Vector vec = new Vector(p0, p1);
          line = new LineGeometry()
          {
            StartPoint = p0,
            EndPoint = p1
          };
          if (vec.Length > 0)
            lines.Add(new KeyValuePair<double,LineGeometry>(vec.Length, line));
        }
      }
      lines.Sort(delegate(KeyValuePair<double, LineGeometry> pair0, KeyValuePair<double, LineGeometry> pair1)
      {
        if (pair0.Key < pair1.Key) return 1;
        if (pair0.Key > pair1.Key) return -1;
        return 0;
      });
      List<LineGeometry> result = new List<LineGeometry>();
      foreach (var pair in lines)
      {
        result.Add(pair.Value);
      }
      return result;
    }
    private void orderLinePoints(LineGeometry line)
    {
      Point p0 = line.StartPoint;
      // Swaps ends so the segment runs left to right, or top to bottom when vertical, which keeps
      // the rotation angle in [-90, 90] and the text upright.
      if (p0.X >= line.EndPoint.X)
      {
        Point p1 = line.StartPoint;
        if (p1.X > line.EndPoint.X)
        {
          swapLinePoint(line);
        }
        else
        {
          Point p2 = line.StartPoint;
          if (p2.Y >= line.EndPoint.Y)
          {
            swapLinePoint(line);
          }
        }
      }
    }
    public void SetHighlight()
    {
      _border.Background = new SolidColorBrush(Colors.Red);
      _tb.Foreground = new SolidColorBrush(Colors.White);
    }
    public void SetNormal()
    {
      _border.Background = TextBackground;
      _tb.Foreground = TextForeground;
    }
    public void SetSelected()
    {
      throw new NotImplementedException();
    }
    void swapLinePoint(LineGeometry line)
    {
      var tempPoint = line.EndPoint;
      line.EndPoint = line.StartPoint;
      line.StartPoint = tempPoint;
    }
    void update()
    {
      _isEnabled = false;
      // Lines at or below 0.5 px reach this test, since the polyline raises widths in (0.5, 2) to
      // 2. An empty point list or empty text also gives no label.
      if (Points.Count == 0 || Thickness < 0.7 || LabelText == "")
      {
        return;
      }
      _tb.FontSize = FontSize;
      // ActualWidth and ActualHeight are the text block's size from its last layout pass.
      double tbWidth = _tb.ActualWidth;
      double tbHeight = _tb.ActualHeight;
      var lines = findLinesSortedByLengthDescending();
      if (lines.Count == 0) return;
      foreach (var line in lines)
      {
        orderLinePoints(line);
        Vector vecLine = new Vector(line.StartPoint, line.EndPoint);
        if (vecLine.Length == 0)
        {
          continue;
        }
        double cosinus = vecLine.X / vecLine.Length;
        // acos gives 0–90 degrees because orderLinePoints made X non-negative; the sign of Y picks
        // downward or upward rotation, and a horizontal segment gets 0.
        double angle = Math.Acos(cosinus) * 180 / Math.PI * Math.Sign(vecLine.Y);
        _rotate.Angle = angle;
        // offsetMax is the spare length left once the text is laid along the segment; when
        // positive, each pass of the loop tries the next placement.
        double offsetMax = vecLine.Length - tbWidth;
        int offsetCoef = -1;
        _busyRects = new List<Rect>();
        do
        {
          Vector offsetV = new Vector(line.StartPoint);
          if (offsetMax > 0)
          {
            // Variant 0 centres the text (shift by half the spare length), 1 starts it at the
            // segment start, 2 ends it at the segment end, and 3 shifts it back from the start by
            // half the spare length.
            switch (++offsetCoef)
            {
              case 0:
                {
                  double offsetCoefD = (offsetMax / 2) / vecLine.Length;
                  Vector offsV = vecLine * offsetCoefD;
                  offsetV += offsV;
                }
                break;
              case 1:
                break;
              case 2:
                {
                  double offsetCoefD = offsetMax / vecLine.Length;
                  Vector offsV = vecLine * offsetCoefD;
                  offsetV += offsV;
                }
                break;
              case 3:
                {
                  double offsetCoefD = (offsetMax / 2) / vecLine.Length;
                  Vector offsV = vecLine * offsetCoefD;
                  offsetV -= offsV;
                }
                break;
              default:
                throw new AssertException("Invalid variant");
            }
          }
          else if (vecLine.Length / tbWidth < 0.3)
          {
            // label would be too small
            return;
          }
          double alongLineOffsetX = offsetV.X;
          double alongLineOffsetY = offsetV.Y;
          // (Y, -X) is perpendicular to the segment. Moving half the text height along it centres
          // the rotated text across the line rather than hanging below it.
          Vector dir = new Vector(vecLine.Y, -1 * vecLine.X);
          double offsetCoefD2 = (tbHeight / 2.0) / dir.Length;
          Vector offsV2 = dir * offsetCoefD2;
          offsetV += offsV2;
          _translate.X = offsetV.X;
          _translate.Y = offsetV.Y;
          this._uiElement.SetValue(Panel.ZIndexProperty, (int)(this.Thickness * 10));
          _busyRects.Clear();
          // wholeLine has the segment's direction and the text's width. It is walked in steps of
          // the text height, each step bounded by a rect enlarged to at least that height in both
          // directions. A 60×15 label is checked as four rects.
          double n = vecLine.Length / tbWidth;
          Vector wholeLine = vecLine / n;
          var steps = (int)tbHeight;
          double startPointX = 0;
          double startPointY = 0;
          _isEnabled = true;
          double endStep;
          for (double index = 0; index < wholeLine.Length; index = endStep)
          {
            endStep = index + steps > wholeLine.Length ? wholeLine.Length : index + steps;
            double coef = endStep / wholeLine.Length;
            Vector stepLine = wholeLine * coef;
            Rect rect = new Rect(new Point(startPointX + alongLineOffsetX, startPointY + alongLineOffsetY), new Point(stepLine.X + alongLineOffsetX, stepLine.Y + alongLineOffsetY));
            double dx = steps - rect.Width;
            if (dx > 0)
            {
              rect.X = rect.X - dx / 2;
              rect.Width = rect.Width + dx;
            }
            double dy = steps - rect.Height;
            if (dy > 0)
            {
              rect.Y = rect.Y - dy / 2;
              rect.Height = rect.Height + dy;
            }
            // One collision discards every rect of this placement, and the do-loop moves to the
            // next variant.
            if (this._intersects.Intersect(rect))
            {
              _isEnabled = false;
              _busyRects.Clear();
              break;
            }
            _busyRects.Add(rect);
            startPointX = stepLine.X;
            startPointY = stepLine.Y;
          }
        } while (!_isEnabled && !(offsetCoef == 3 || offsetMax <= 0));
        // Rects of a successful placement are registered under ids derived from this object's
        // hash. IntersectableCollection.Add throws on a duplicate id, so the collection must not
        // already hold these ids.
        int count2 = 0;
        foreach (Rect _busyRect in _busyRects)
        {
          int localHash = GetHashCode() + count2++;
          _intersects.Add(localHash, _busyRect);
        }
        if (_isEnabled)
        {
          break;
        }
      }
    }
    public void Update()
    {
      // The UI is created on the first call only; every call recomputes the placement.
      if (!_isUiCreated)
      {
        createUI();
        _isUiCreated = true;
      }
      update();
    }
    #region IDisposable Members

    public void Dispose()
    {
      if (_grid != null)
      {
        _grid.MouseLeftButtonUp -= _grid_MouseLeftButtonUp;
      }
    }

    #endregion
  }
}
