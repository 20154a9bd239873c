/*
 * Draws a vehicle's last known position on a map: a marker image chosen by moving or stopped state
 * and by selection, turned by the course when moving, with the vehicle's GosNumber in a rounded
 * box below it. DrawCurrentPosition converts the terminal's last point to device coordinates and
 * hands off to DrawVehicleImage on the shared RouteRenderer.CurrentPositionDrawSettings instance.
 * That method picks the image, scales it, and asks the ForNumber helpers for the label font, fill,
 * outline and text brush. The static Scale is overwritten by both drawing methods with the scale
 * of the latest call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using ZalbeNex.Common;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Data.Drawing
{
   public class CurrentPositionDrawSettings : IDisposable
   {
      public Pen LinePen { get; set; }
      public VehicleImageSheme Sheme { get; set; }
      public static double Scale { get; set; }
      public SolidBrush SelectedVehicleSolidBrush { get; set; }
      private readonly FontFamily _fontFamily;

      [DllImport("gdi32.dll")]
      private static extern bool DeleteObject(IntPtr hObject);

      /// <summary>
      /// Returns only the built-in images; a vehicle's own StopImage and MoveImage are applied
      /// later in DrawVehicleImage, not here. Unknown types fall back to the stopped image.
      /// </summary>
      public Image GetVehicleImage(VehicleImageType imageType)
      {
         switch (imageType)
         {
            case VehicleImageType.Stopped:
               return Properties.Resources.blue_32;
            case VehicleImageType.StoppedSelected:
               return Properties.Resources.blue_32_selected;
            case VehicleImageType.Moving:
               return Properties.Resources.blueinmov_48;
            case VehicleImageType.MovingSelected:
               return Properties.Resources.blueinmov_48_selected;
            default:
               return Properties.Resources.blue_32;
         }
      }

      public BitmapSource GetVehicleBitmap(VehicleImageType imageType)
      {
         // Works on a new Bitmap; every pixel with the same colour as pixel (1, 1) becomes
         // transparent.
         Bitmap bmp = new Bitmap(GetVehicleImage(imageType));
         bmp.MakeTransparent(bmp.GetPixel(1, 1));
         // GetHbitmap creates a GDI handle that is released once the source is built.
         IntPtr hBitmap = bmp.GetHbitmap();
         BitmapSource bitmapSource;
         try
         {
            bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
         }
         finally
         {
            DeleteObject(hBitmap);
         }
         return bitmapSource;
      }

      public static void DrawCurrentPosition(IMapControl mapControl, Graphics g, Vehicle vehicle, bool isCurrent, double scale)
      {
         try
         {
            Scale = scale;
            var drawSettings = RouteRenderer.CurrentPositionDrawSettings;
            // A vehicle without a terminal has no last point, so nothing is drawn.
            if (vehicle.Terminal == null)
            {
               return;
            }
            int x, y;
            RoutePoint lastPoint = vehicle.Terminal.LastPoint;
            var lat = lastPoint.Lat;
            var lon = lastPoint.Lon;

            // A set 16 bit in STAT0 negates the longitude and a set 8 bit negates the latitude
            // before projection; for example STAT0 = 24 flips both.
            if ((lastPoint.STAT0 & 16) > 0)
            {
                lon = -lastPoint.Lon;
            }
            if ((lastPoint.STAT0 & 8) > 0)
            {
               lat = -lastPoint.Lat;
            }
            mapControl.Geo2Dev(lat, lon,
                                     out x, out y);
            // Points that project outside the control's client area are skipped, so no text is
            // measured or drawn for them.
            if (mapControl.ClientRectangle.Contains(new Point(x, y)))
            {
               g.SmoothingMode = SmoothingMode.HighQuality;
               var speed = lastPoint.Speed;

               // Speed below the vehicle's MinStopSpeed filter counts as stopped; isCurrent picks
               // the selected variant of either image.
               if (speed < vehicle.Params.FilterOptions.MinStopSpeed)
               {
                  drawSettings.DrawVehicleImage(g, isCurrent ? VehicleImageType.StoppedSelected : VehicleImageType.Stopped, x, y, vehicle, lastPoint.Course, scale);
               }
               else
               {
                  drawSettings.DrawVehicleImage(g, isCurrent ? VehicleImageType.MovingSelected : VehicleImageType.Moving, x, y, vehicle, lastPoint.Course, scale);
               }
            }
         }
         catch (Exception ex)
         {
            throw ex;
         }
      }

      public void DrawVehicleImage(Graphics g, VehicleImageType imageType, double centerX, double centerY, Vehicle vehicle, float cource, double scale)
      {
         Scale = scale;
         Image img = GetVehicleImage(imageType);

         // A vehicle's own StopImage or MoveImage, when set, replaces the built-in image for the
         // matching state, and the selected variants use the same custom image.
         switch (imageType)
         {
            case VehicleImageType.Stopped:
            case VehicleImageType.StoppedSelected:
                  if (vehicle.StopImage != null)
                  {
                     img = vehicle.StopImage;
                  }
               break;
            case VehicleImageType.Moving:
            case VehicleImageType.MovingSelected:
                  if (vehicle.MoveImage != null)
                  {
                     img = vehicle.MoveImage;
                  }
               break;
         }
         int w = img.Width;
         int h = img.Height;

         double finalScale = scale;

         Color color;
         Color colorTo;
         color = Color.FromArgb(0, 250, 250, 250);
         colorTo = Color.FromArgb(0, 255, 255, 255);
         ImageAttributes attr = new ImageAttributes();
         // Pixels whose colour lies between these two keys are left undrawn by the DrawImage calls
         // below.
         attr.SetColorKey(color, colorTo);

         // The destination box is the image size times scale, centred on the point; for example a
         // 32 by 32 image at scale 0.5 becomes 16 by 16, with its top-left corner 8 pixels up and
         // left of the centre.
         Rectangle destRect = new Rectangle(new Point((int)(centerX - w * finalScale / 2),
                                                      (int)(centerY - h * finalScale / 2)),
                                            new Size((int)(w * finalScale),
                                                     (int)(h * finalScale)));
         Font font = GetFontForNumber(imageType, (float)(scale));
         // The label sits 2 pixels below the scaled image's bottom edge and is then shifted left
         // by half its measured width so it is centred under the marker.
         PointF textLocation = new PointF((float)(centerX), (float)(centerY + 2 + (float)(h * finalScale / 2)));
         string gosNomerStr = vehicle.GosNumber;
       SizeF size = g.MeasureString(gosNomerStr, font);
       RectangleF textRect = new RectangleF(textLocation, size) {X = (float) (centerX - size.Width/2)};
        textLocation.X = textRect.X;
         // Box fill, outline and text are drawn before the image, so the marker is painted over
         // the label wherever they overlap.
         Draw.FillRoundRect(g, GetSolidBrushForNumber(imageType), textRect, 3);
         Draw.DrawRoundRect(g, GetPanForNumber(imageType), textRect, 3);
         g.DrawString(gosNomerStr, font, GetFontBrushForNumber(imageType), textLocation);

         switch (imageType)
         {
            case VehicleImageType.Moving:
            case VehicleImageType.MovingSelected:
               // Rotation is about the marker centre by the course in degrees, which GDI+ applies
               // clockwise.
               Matrix myMatrix = new Matrix();
               myMatrix.RotateAt(cource, new PointF((float)centerX, (float)centerY),
                                 MatrixOrder.Append);
               g.Transform = myMatrix;
               g.DrawImage(img, destRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
               // Appending the opposite rotation about the same point cancels the first, so shapes
               // drawn afterwards on this Graphics are not turned.
               myMatrix.RotateAt(-cource, new PointF((float)centerX, (float)centerY),
                                 MatrixOrder.Append);
               g.Transform = myMatrix;
               myMatrix.Dispose();
               break;
             default:
               g.DrawImage(img, destRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
                  break;
         }
      }

      /// <summary>
      /// Selected types get the same fill colour as SelectedVehicleSolidBrush; the other cases get
      /// white. Each call builds a new brush.
      /// </summary>
      public SolidBrush GetSolidBrushForNumber(VehicleImageType imageType)
      {
         switch (imageType)
         {
            case VehicleImageType.Stopped:
               return new SolidBrush(Color.White);
            case VehicleImageType.StoppedSelected:
               return new SolidBrush(Color.FromArgb(255, 255, 190, 0));
            case VehicleImageType.Moving:
               return new SolidBrush(Color.White);
            case VehicleImageType.MovingSelected:
               return new SolidBrush(Color.FromArgb(255, 255, 190, 0));
            default:
               return new SolidBrush(Color.White);
         }
      }

      /// <summary>
      /// Every branch here and in GetFontBrushForNumber returns black, Pens.Black or Brushes.Black,
      /// whatever the scheme or type.
      /// </summary>
      public Pen GetPanForNumber(VehicleImageType imageType)
      {
         switch (Sheme)
         {
            case VehicleImageSheme.Blue:
                  switch (imageType)
                  {
                     case VehicleImageType.Stopped:
                        return Pens.Black;
                     case VehicleImageType.StoppedSelected:
                        return Pens.Black;
                     case VehicleImageType.Moving:
                        return Pens.Black;
                     case VehicleImageType.MovingSelected:
                        return Pens.Black;
                     default:
                        return Pens.Black;
                  }
            default:
               return Pens.Black;
         }
      }

      public Brush GetFontBrushForNumber(VehicleImageType imageType)
      {
            switch (Sheme)
            {
                case VehicleImageSheme.Blue:
                    switch (imageType)
                    {
                        case VehicleImageType.Stopped:
                            return Brushes.Black;
                        case VehicleImageType.StoppedSelected:
                            return Brushes.Black;
                        case VehicleImageType.Moving:
                            return Brushes.Black;
                        case VehicleImageType.MovingSelected:
                            return Brushes.Black;
                        default:
                            return Brushes.Black;
                    }
                default:
                    return Brushes.Black;
            }
      }

      /// <summary>
      /// Scales from 0.2 to 5 pick a base size per band and add 0.04 points for each whole
      /// hundredth of the fractional part; for example 1.25 gives 25 hundredths, 1.0 extra, and
      /// 8.95 + 1.0 = 9.95. Scales outside that range keep 8.25, and imageType does not affect the
      /// size.
      /// </summary>
      public Font GetFontForNumber(VehicleImageType imageType, float scale)
      {
          float fontSize = 8.25f;
          // Truncation drops anything finer than a hundredth, so 0.999 adds 3.96 and a whole scale
          // such as 2 adds nothing.
          float rangeSize = (float)(Math.Truncate((scale % 1) * 100) * 0.04);
          if (scale >= 0.2 && scale < 0.5)
          {
              fontSize = 3.35f + rangeSize;
          } else if (scale >= 0.5 && scale < 1)
          {
              fontSize = 5.45f + rangeSize;
          } else if (scale >= 1 && scale < 2)
          {
              fontSize = 8.95f + rangeSize;
          } else if (scale >= 2 && scale < 3)
          {
              fontSize = 12.25f + rangeSize;
          } else if (scale >= 3 && scale < 4)
          {
              fontSize = 16.25f + rangeSize;
          } else if (scale >= 4 && scale <= 5)
          {
              fontSize = 20.25f + rangeSize;
          }
            return new Font(_fontFamily, fontSize, FontStyle.Bold, GraphicsUnit.Point);
      }

      public CurrentPositionDrawSettings()
      {
         // The Arial family is kept for the object's lifetime and is used by every font
         // GetFontForNumber creates, so it is released only in Dispose.
         _fontFamily = new FontFamily("Arial");
         Sheme = VehicleImageSheme.Blue;
         LinePen = new System.Drawing.Pen(Color.FromArgb(255, 255, 0, 0), 3.0f) {Alignment = PenAlignment.Inset};
         SelectedVehicleSolidBrush = new SolidBrush(Color.FromArgb(255, 255, 190, 0));
      }

      #region Implementation of IDisposable

      public void Dispose()
      {
         _fontFamily.Dispose();
         LinePen.Dispose();
      }

      #endregion
   }
}
