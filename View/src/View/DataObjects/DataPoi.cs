/*
 * Draws one POI item as a WPF Border around a grid holding an optional icon and an optional text
 * label on a translucent white backing, built on the first PreRender. Each render moves the
 * element to the screen position of the first node and centres it once its size is known.
 * Text-only POIs then reserve a slightly enlarged rectangle in the shared intersection collection
 * and are hidden if it overlaps, unless the host is highlighted. Size changes repeat the
 * positioning, clicks select the host, and highlighting adds a border, raises the z-index and
 * shows the host tooltip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using MapData.ObjectData;
using System.Windows;
using View.Objects;
using MapDataDescription.Types;
using Log;
using MyLib;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using View.Intersection;
using View.DataManagement;
using View.DataObjects.Helpers;
using System.Windows.Input;

namespace View.DataObjects
{
    public class DataPoi : BaseDataObject, IDisposable
    {
        /// <summary>
        /// Icons use z-index 2 whether highlighted or not, text labels move from 1 to 2 when
        /// highlighted, and 0 applies when neither part exists.
        /// </summary>
        private static readonly int _zIndHighlightedLabel = 2;
        private static readonly int _zIndHighlightedPicLable = 2;
        private static readonly int _zIndNormalLabel = 1;
        private static readonly int _zIndNormalPicLabel = 2;
        private static readonly int _zIndNormal = 0;

        private Border _border;
        private Grid _grid;
        private PoiObject _hostObject;

        /// <summary>
        /// Both flags can be true when a POI has an icon and a label.
        /// </summary>
        private bool _isIcon;
        private bool _isLabel;
        private DataPOI _model;
        private Size _size;

        private TranslateTransform _translate;

        public DataPoi(PoiObject hostObject, DataPOI dataPoi)
            : base(hostObject, dataPoi)
        {
            this._hostObject = hostObject;
            _model = dataPoi;
        }

        private void _grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _hostObject.SetSelected();
        }

        /// <summary>
        /// Unchanged sizes are ignored, so layout passes reporting the same size do not reposition
        /// again.
        /// </summary>
        private void _stackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_size != e.NewSize)
            {
                _size = e.NewSize;
                updatePosition();
            }
        }

        /// <summary>
        /// Example: a 40×20 px label at screen point (100, 50) moves to (80, 40), centring it on
        /// the point. Its intersection rectangle is 42×22 px starting at (79, 39). Before the first
        /// layout the size is zero and nothing is adjusted, and icons skip the overlap test.
        /// </summary>
        private void correctBySize()
        {
            if (_size.Height == 0 || _size.Width == 0)
                return;

            _translate.X -= _size.Width / 2;
            _translate.Y -= _size.Height / 2;

            if (!_isIcon)
            {
                double intersectionIncrease = 2;

                double intersectionWidth = _size.Width + intersectionIncrease;
                double intersectionHeight = _size.Height + intersectionIncrease;

                double leftCorner = _translate.X - (intersectionWidth - _size.Width) / 2;
                double topCorner = _translate.Y - (intersectionHeight - _size.Height) / 2;

                var boundingRect =
                    new Rect(new Point(leftCorner, topCorner), new Point(leftCorner + intersectionWidth, topCorner + intersectionHeight));

                // The old rectangle stored under this object's hash code is removed first so it
                // cannot collide with itself.
                IntersectableCollection.Remove(GetHashCode());

                IsEnabled = IntersectableCollection.TryAdd(GetHashCode(), boundingRect);
    
                // A highlighted label stays visible even when it overlaps another.
                if (!IsEnabled)
                {
                    if (IsHighlighted)
                        IsEnabled = true;
                    else
                        IsEnabled = false;
                }
            }
        }

        private void createView()
        {
            _grid = new Grid();
            _border = new Border();

            _border.Child = _grid;

            _border.SizeChanged += _stackPanel_SizeChanged;
            _grid.MouseLeftButtonUp += _grid_MouseLeftButtonUp;

            if (Desc.BitmapImage != null)
            {
                var image = new Image()
                {
                    Source = Desc.BitmapImage
                };

                image.MouseLeftButtonUp += _grid_MouseLeftButtonUp;

                _grid.Children.Add(image);

                // With an icon, the label text is also shown as the grid's tooltip.
                if (_hostObject.Label != null)
                    _grid.SetValue(ToolTipService.ToolTipProperty, _hostObject.Label);

                _isIcon = true;
            }

            if (Desc.Label != null)
            {
                var text = new TextBlock
                {
                    FontFamily = Desc.Label.FontDesc.FontFamily,
                    FontSize = Desc.Label.FontDesc.FontSize,
                    FontWeight = Desc.Label.FontDesc.FontWeight,
                    FontStyle = Desc.Label.FontDesc.FontStyle,

                    Margin = new System.Windows.Thickness(1, -1, 1, -1),

                    Foreground = new SolidColorBrush(Desc.Label.Foreground),

                    Text = _hostObject.Label
                };

                var borderWhite = new Border()
                {
                    Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(180, 255, 255, 255)),
                    CornerRadius = new CornerRadius(DataHighlightParams.BorderCornerRadius)
                };

                _grid.Children.Add(borderWhite);

                _grid.Children.Add(text);

                // With both parts, the grid gets two rows and the label's backing and text go into
                // row 1, below the icon.
                if (Desc.BitmapImage != null)
                {
                    _grid.RowDefinitions.Add(new RowDefinition());
                    _grid.RowDefinitions.Add(new RowDefinition());

                    borderWhite.SetValue(Grid.RowProperty, 1);
                    text.SetValue(Grid.RowProperty, 1);
                }

                _isLabel = true;
            }

            // A description with neither bitmap nor label is treated as an error.
            if (_grid.Children.Count == 0)
                throw new AssertException("Empty POI ?");

            // The transform is attached once; later renders only change its X and Y.
            _translate = new TranslateTransform();
            UIElement.RenderTransform = _translate;
        }

        public override void PreHide()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// updatePosition resets IsEnabled and reruns the overlap test, so the visibility set last
        /// reflects this render's result.
        /// </summary>
        public override void PreRender()
        {
            if (UIElement == null)
                createView();

            updatePosition();

            UpdateSelection();

            UIElement.Visibility = IsEnabled ? Visibility.Visible : Visibility.Collapsed;
        }

        private void setHighlight()
        {
            _border.BorderBrush = new SolidColorBrush(DataHighlightParams.HighlightColor);
            _border.BorderThickness = new Thickness(DataHighlightParams.SelectedBorderThickness);

            _border.CornerRadius = new CornerRadius(DataHighlightParams.BorderCornerRadius);

            if (_isIcon)
                UIElement.SetValue(Panel.ZIndexProperty, _zIndHighlightedPicLable);
            else
                UIElement.SetValue(Panel.ZIndexProperty, _zIndHighlightedLabel);

            if (IsEnabled)
                showToolTip();
        }

        private void setNormal()
        {
            _border.BorderBrush = null;

            if (_isLabel)
                UIElement.SetValue(Panel.ZIndexProperty, _zIndNormalLabel);
            else if (_isIcon)
                UIElement.SetValue(Panel.ZIndexProperty, _zIndNormalPicLabel);
            else
                UIElement.SetValue(Panel.ZIndexProperty, _zIndNormal);

        }

        /// <summary>
        /// Enables the POI before correctBySize, so each render starts visible and only a fresh
        /// overlap can hide it.
        /// </summary>
        private void updatePosition()
        {
            var points = new PointCollection();

            var screenPoint = Plane.MapNodeToScreenPx(CentrePoint);

            _translate.X = screenPoint.X;
            _translate.Y = screenPoint.Y;

            IsEnabled = true;

            correctBySize();
        }

        /// <summary>
        /// The host tooltip is closed first; a disabled POI keeps its current look.
        /// </summary>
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
        /// A POI is placed at its first node.
        /// </summary>
        public override Data.Node CentrePoint
        {
            get { return _model.Nodes[0]; }
        }

        private PoiDesc Desc
        {
            get { return _hostObject.PoiDescription; }
        }

        /// <summary>
        /// Once the view exists, setting this also shows or collapses the element, so PreHide hides
        /// a drawn POI at once.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
            protected set
            {
                if (UIElement != null)
                {
                    if (value)
                        UIElement.Visibility = Visibility.Visible;
                    else
                        UIElement.Visibility = Visibility.Collapsed;
                }

                base.IsEnabled = value;
            }
        }

        public override UIElement UIElement
        {
            get { return _border; }
        }

        #region IDisposable Members

        /// <summary>
        /// Detaches the size and grid click handlers attached in createView, guarded for a view
        /// that was never built.
        /// </summary>
        public void Dispose()
        {
            if (_border != null)
                _border.SizeChanged -= _stackPanel_SizeChanged;

            if (_grid != null)
                _grid.MouseLeftButtonUp -= _grid_MouseLeftButtonUp;
        }

        #endregion
    }
}
