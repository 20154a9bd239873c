/*
 * Base for Polish-format line parsers, with static helpers that split "Key=Value" and
 * "KeySuffix=Value" lines and turn "(lat,lon),(lat,lon)" text into Node lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Data;
using MapData.Objects;
using MyLib;

namespace MapIO.PolishFormat.Parser
{
	public abstract class AParser
	{
		#region Constructors

		protected AParser()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// For "Label=Main St" with the prefix "Label", the rest is "=Main St" and the value is
		/// "Main St". For "Label=", the empty value becomes "novalue" and the method still returns
		/// true. It returns false when the line does not start with the prefix, is no longer than
		/// it, or has no '='.
		/// </summary>
		public static bool GetParamValue(string sourceLine, string prefix, out string value)
		{
			value = null;
			if ((false == sourceLine.StartsWith(prefix)) || (sourceLine.Length <= prefix.Length))
			{
				return false;
			}
			string line = sourceLine.Substring(prefix.Length);
			int indexOfEqual = line.IndexOf('=');
			if (indexOfEqual < 0)
				return false;
			value = line.Substring(indexOfEqual + 1).Trim();
			if (string.IsNullOrEmpty(value))
			{
				value = "novalue";
				return true;
			}
			return true;
		}

		/// <summary>
		/// For "Data0=(1,2)" with the prefix "Data", the suffix is "0" and the value is "(1,2)".
		/// Unlike GetParamValue, a missing suffix or value throws instead of returning false or
		/// giving "novalue".
		/// </summary>
		public static bool GetParamValueAndSuffix(string sourceLine, string prefix, out string value, out string suffix)
		{
			value = null;
			suffix = null;

			if ((false == sourceLine.StartsWith(prefix)) || (sourceLine.Length <= prefix.Length))
			{
				return false;
			}
			string line = sourceLine.Substring(prefix.Length);

			int indexOfEqual = line.IndexOf('=');
			if (indexOfEqual < 0)
				return false;

			suffix = line.Substring(0, indexOfEqual).Trim();
			value = line.Substring(indexOfEqual + 1).Trim();

			if (string.IsNullOrEmpty(suffix) || string.IsNullOrEmpty(value))
			{
				throw new AssertException("Params're not found for line = '" + sourceLine + "'.");
			}

			return true;
		}

		/// <summary>
		/// Scanning starts at index 0, so the text must begin with '('. Each pass cuts from the
		/// current '(' to the next ')' inclusive, then moves to the next '(' after it. For example,
		/// "(55.7,37.6),(55.8,37.5)" gives two nodes, and text with no ')' gives an empty list.
		/// </summary>
		protected static List<Node> toNodes(string line)
		{
			List<Node> nodes = new List<Node>();
			int index1 = 0;
			int index2 = 0;

			do
			{
				index2 = line.IndexOf(')', index1);
				if (-1 == index2)
				{
					return nodes;
				}
				Node node = toNode(line.Substring(index1, index2 - index1 +1));
				nodes.Add(node);
				index1 = line.IndexOf('(', index2 + 1);
			}
			while (index1 != -1);

			return nodes;
		}

		/// <summary>
		/// Any malformed pair becomes the node (0,0) instead of failing. double.Parse uses the
		/// invariant culture.
		/// </summary>
		private static Node toNode(string line)
		{
			try
			{
				// Removes the first and last characters, the parentheses, before splitting on the
				// comma.
				string LatLon = line.Substring(1, line.Length - 2);
				string[] nodes = LatLon.Split(new char[] { ',' });
				return new Node((Lat)double.Parse(nodes[0], CultureInfo.InvariantCulture), (Lon)double.Parse(nodes[1], CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				return new Node((Lat)0d, (Lon)0d);
			}
		}

		#endregion Methods
	}
}
