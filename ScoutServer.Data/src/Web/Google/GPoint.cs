/*
 * Holds a 2D point of two floats, serialised as XML attributes, with value equality, a "(x,y)"
 * text form and an explicit cast back from that form.
 */
using System;
using System.Xml.Serialization;

namespace ScoutServer.Data.Web.Google
{
	[Serializable]
	public class GPoint
	{
		private float _x;

		private float _y;

		public GPoint()
		{
		}

		public GPoint(float X, float Y)
		{
			this._x = X;
			this._y = Y;
		}

		[XmlAttribute]
		public float X
		{
			get
			{
				return this._x;
			}
			set
			{
				this._x = value;
			}
		}

		[XmlAttribute]
		public float Y
		{
			get
			{
				return this._y;
			}
			set
			{
				this._y = value;
			}
		}

		/// <summary>
		/// Compares the exact float values and requires the same runtime type, so an instance of a
		/// derived type never equals a plain GPoint.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (this.GetType() != obj.GetType())
				return false;

			GPoint gp = (GPoint)obj;

			return (this._x == gp.X) && (this._y == gp.Y);
		} 

		public static bool operator == (GPoint gp1, GPoint gp2)
		{
			// Two null operands are equal; a null operand never equals a non-null one.
			// Otherwise Equals decides, and the != operator is its negation.
			if (object.ReferenceEquals(gp1, null))
				return object.ReferenceEquals(gp2, null);
			return gp1.Equals(gp2);
		}

		public static bool operator !=(GPoint gp1, GPoint gp2)
		{
			return !(gp1 == gp2);
		}

		/// <summary>
		/// XOR keeps equal points on equal hashes; swapped coordinates such as (1,2) and (2,1) also
		/// collide.
		/// </summary>
		public override int GetHashCode()
		{
			return _x.GetHashCode() ^ _y.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", this._x, this._y);
		}

		/// <summary>
		/// Strips every parenthesis, splits on commas and parses the first two parts with
		/// Convert.ToSingle, so "(1.5,2)" becomes X 1.5, Y 2. Extra parts are ignored, and any
		/// failure, including null input, surfaces as InvalidCastException.
		/// </summary>
		public static explicit operator GPoint(string Point)
		{
			try
			{
				string p = Point.Replace("(", string.Empty).Replace(")", string.Empty);
				string[] coords = p.Split(new char[] { ',' });
				return new GPoint(Convert.ToSingle(coords[0]), Convert.ToSingle(coords[1]));
			}
			catch (Exception ex)
			{
				throw new InvalidCastException(string.Format("Could not convert string \"{0}\" to GPoint", Point), ex);
			} 
		}  
	}  
}
