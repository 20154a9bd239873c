/*
 * Holds one route point: a geographic position, a Stage value, a point type, a name, an address,
 * sub-points and a time that is not serialized. Draw picks a circled marker by type: "S" on red
 * for start, "F" on green for finish, and "P" on blue for an intermediate point. Any other type
 * draws nothing. Each drawing call makes its own font, brushes and pen and disposes them once the
 * marker is drawn. Clone is a memberwise copy.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Routes
{
	/// <summary>
	/// Содержит координату точки, также имя точки и время
	/// </summary>
	public class RouteTrackPoint : ICloneable
	{
		public double			Lat;
		public double			Lon;
		/// <summary>
		/// The constructor sets Stage, but no shown code reads it.
		/// </summary>
		public double			Stage;
	    private RouteTackPointType   pointType;
	    public RouteTackPointType PointType
	    {
	        get { return pointType; }
	        set { pointType = value; }
	    }
	    public string           Name        = "";
		public string           Address     = "";
        /// <summary>
        /// RouteTrack.DrawCurve joins these sub-points into a separate curve under one condition:
        /// when the map type is not the one that joins the main points.
        /// </summary>
        public RouteTrackPointCollection SubPoints = new RouteTrackPointCollection();
        /// <summary>
        /// XmlIgnore applies only to Time, so the time is lost on a save-and-load round trip, while
        /// the public fields above are written.
        /// </summary>
        [XmlIgnore]
		public TimeSpan         Time        = new TimeSpan(0, 0, 0);

        public RouteTrackPoint()
        {
        }

        public RouteTrackPoint(string setName, string setAddress, double setLat, double setLon, double setStage, RouteTackPointType set_pointType)
        {
            Name = setName;
            Address = setAddress;
            Lat = setLat;
            Lon = setLon;
            Stage = setStage;
            pointType = set_pointType;
        }

		private void DrawStartPoint(Graphics g, IMapControl mapControl)
		{
            int xsc2d, ysc2d;
            mapControl.Geo2Dev(Lat, Lon, out xsc2d, out ysc2d);

            using (var font = new Font(FontFamily.GenericSerif, 10.0f, FontStyle.Bold))
            {
                using (var whiteBrush = new SolidBrush(Color.White))
                {
                    using (var fillBrush = new SolidBrush(Color.FromArgb(255, 255, 127, 127)))
                    {
                        using (var pen = new Pen(Color.Red, 2.0f))
                        {


                            string txt = "S";
                            SizeF size_d = g.MeasureString(txt, font);
                            // Using the larger of the text's width and height makes the marker a
                            // circle rather than an oval.
                            float sz = Math.Max(size_d.Height, size_d.Width);
                            // The box is centered on the point and has a 2-pixel margin. For
                            // example, text 12 by 16 wide and tall gives sz 16 and a 20-by-20
                            // circle whose corner is 10 pixels left of and above the point.
                            PointF p_pos = new PointF(xsc2d - 2 - sz / 2f, ysc2d - 2 - sz / 2f);
                            RectangleF r = new RectangleF(p_pos, new SizeF(sz + 4, sz + 4));
                            g.FillEllipse(fillBrush, r);
                            g.DrawEllipse(pen, r);
                            pen.Width = 1.0f;
                            // The outer ring is drawn 1 pixel wide and grows by 3 pixels on each
                            // side, so it is 6 pixels wider than the filled circle.
                            r.Inflate(3, 3);
                            g.DrawEllipse(pen, r);
                            // The letter is centered on its own measured size rather than on sz,
                            // so it sits in the middle of the circle.
                            PointF pos = new PointF(xsc2d - size_d.Width / 2f, ysc2d - size_d.Height / 2f);
                            g.DrawString(txt, font, whiteBrush, pos);
                        }
                    }
                }
            }
		}

		private void DrawFinishPoint(Graphics g, IMapControl mapControl)
		{
            int xsc2d, ysc2d;
            mapControl.Geo2Dev(Lat, Lon, out xsc2d, out ysc2d);

            using (var font = new Font(FontFamily.GenericSerif, 10.0f, FontStyle.Bold))
            {
                using (var blackBrush = new SolidBrush(Color.Black))
                {
                    using (var fillBrush = new SolidBrush(Color.FromArgb(255, 127, 255, 127)))
                    {
                        using (var pen = new Pen(Color.Green, 2.0f))
                        {


                            string txt = "F";
                            SizeF size_d = g.MeasureString(txt, font);
                            float sz = Math.Max(size_d.Height, size_d.Width);
                            PointF p_pos = new PointF(xsc2d - 2 - sz / 2f, ysc2d - 2 - sz / 2f);
                            RectangleF r = new RectangleF(p_pos, new SizeF(sz + 4, sz + 4));
                            g.FillEllipse(fillBrush, r);
                            g.DrawEllipse(pen, r);
                            pen.Width = 1.0f;
                            r.Inflate(3, 3);
                            g.DrawEllipse(pen, r);
                            PointF pos = new PointF(xsc2d - size_d.Width / 2f, ysc2d - size_d.Height / 2f);
                            g.DrawString(txt, font, blackBrush, pos);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// An intermediate point uses a smaller 8-point font and a single ring, with no outer
		/// circle.
		/// </summary>
		private void DrawInterPoint(Graphics g, IMapControl mapControl)
		{
            int xsc2d, ysc2d;
            mapControl.Geo2Dev(Lat, Lon, out xsc2d, out ysc2d);
            using (var font = new Font(FontFamily.GenericSerif, 8.0f, FontStyle.Bold))
            {
                using (var whiteBrush = new SolidBrush(Color.White))
                {
                    using (var fillBrush = new SolidBrush(Color.FromArgb(255, 127, 127, 255)))
                    {
                        using (var pen = new Pen(Color.Blue, 2.0f))
                        {
                            string txt = "P";
                            SizeF size_d = g.MeasureString(txt, font);
                            float sz = Math.Max(size_d.Height, size_d.Width);
                            PointF p_pos = new PointF(xsc2d - 2 - sz / 2f, ysc2d - 2 - sz / 2f);
                            RectangleF r = new RectangleF(p_pos, new SizeF(sz + 4, sz + 4));
                            g.FillEllipse(fillBrush, r);
                            g.DrawEllipse(pen, r);
                            PointF pos = new PointF(xsc2d - size_d.Width / 2f, ysc2d - size_d.Height / 2f);
                            g.DrawString(txt, font, whiteBrush, pos);
                        }
                    }
                }
            }
		}

        public void Draw(Graphics g, IMapControl mapControl)
		{
			// Point types that are not listed here fall through the switch and draw nothing.
			switch (PointType)
		    {
		        case RouteTackPointType.Inter:
                    DrawInterPoint(g, mapControl);
		            break;
                case RouteTackPointType.Start:
                    DrawStartPoint(g, mapControl);
                    break;
                case RouteTackPointType.Finish:
		            DrawFinishPoint(g, mapControl);
		            break;
		    }
		}

	    #region Implementation of ICloneable

	    /// <summary>
	    /// Creates a new object that is a copy of the current instance.
	    /// </summary>
	    /// <returns>
	    /// A new object that is a copy of this instance.
	    /// </returns>
	    /// <filterpriority>2</filterpriority>
	    public object Clone()
	    {
	        // MemberwiseClone copies the field values, so the clone shares the same SubPoints
	        // collection object with the original.
	        return this.MemberwiseClone();
	    }

	    #endregion
	}
}
