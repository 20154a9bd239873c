/*
 * A button that opens its own context menu below itself on a left click, while the usual
 * right-click opening is cancelled. The write-only ImageSource property turns a path or URI string
 * into the image shown by the button's inner image element. If that conversion fails, the error is
 * logged together with the path and null checks instead of being thrown to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using NLog;

namespace ZalbeNex.Wpf.Controls
{
    public partial class DropDownButton : Button
    {
        /// <summary>
        /// Used only to record failed image conversions.
        /// </summary>
        private readonly Logger _logger = LogManager.GetLogger("DropDownButton");

        public DropDownButton()
        {
            InitializeComponent();
            ContextMenuOpening     += DropDownButton_ContextMenuOpening;
            PreviewMouseLeftButtonUp += DropDownButton_PreviewMouseLeftButtonUp;
        }

        public string ImageSource
        {
            set
            {
                string path = value;
                try
                {
                    // The converter parses the string into an image source; a null or unparsable
                    // path throws, which the catch below records.
                    var converter = new ImageSourceConverter();
                    if (converter.CanConvertFrom(typeof(string)))
                    {
                        _buttonImage.Source = (ImageSource)converter.ConvertFromString(path);
                    }
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(
                        string.Format("path: {0}, path == null {1}, _buttonImage == null {2}", path, path == null,
                                      _buttonImage == null), ex);
                }
            }
        }

        private void DropDownButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Closing the menu and marking the event handled stops the right-click menu, so only
            // the left-click path opens it.
            ContextMenu.IsOpen = false;
            e.Handled          = true;
        }

        private void DropDownButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With no context menu assigned, a left click does nothing extra.
            if (ContextMenu != null)
            {
                // Placement is set on the menu and also through ContextMenuService on the button,
                // so the menu appears directly under this button.
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement       = PlacementMode.Bottom;
                ContextMenuService.SetPlacement(this, PlacementMode.Bottom);
                ContextMenu.IsOpen = true;
            }
        }
    }
}
