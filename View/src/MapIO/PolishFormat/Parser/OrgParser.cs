/*
 * Applies one "Key=Value" line to an ORG object, returning false for keys it does not handle so
 * the caller can route the line elsewhere.
 */
using System;
using System.Collections.Generic;

using MapData.Objects;
using Data;

namespace MapIO.PolishFormat.Parser
{
	public class OrgParser : AParser
	{
		#region Methods

		/// <summary>
		/// Ids are parsed with int.Parse, so an empty value, which GetParamValue turns into
		/// "novalue", throws FormatException. SubrubricsId is a comma-separated list that replaces
		/// any earlier one; for example, "3, 17,42" gives [3, 17, 42], because int.Parse accepts
		/// spaces around each item.
		/// </summary>
		public static bool Parse(string line, ORG org)
		{
			string str;

			if (GetParamValue(line, "OrgId", out str))
			{
				org.OrgId = int.Parse(str);
			}
			else
				if (GetParamValue(line, "ObjectId", out str))
				{
					org.ObjectId = int.Parse(str);
				}
				else
					if (GetParamValue(line, "SubrubricsId", out str))
					{
						string[] strSubrubricsId = str.Trim().Split(new char[] { ',' });
						org.SubrubricsId = new List<int>(strSubrubricsId.Length);
						foreach (string strSibrubricId in strSubrubricsId)
						{
							int id = int.Parse(strSibrubricId);
							org.SubrubricsId.Add(id);
						}
					}
					else
						if (GetParamValue(line, "Name", out str))
						{
							org.Name = str;
						}
						else
							if (GetParamValue(line, "Description", out str))
							{
								org.Description = str;
							}
							else
								if (GetParamValue(line, "Phone", out str))
								{
									org.Phone = str;
								}
								else
									if (GetParamValue(line, "Fax", out str))
									{
										org.Fax = str;
									}
									else
										if (GetParamValue(line, "Email", out str))
										{
											org.Email = str;
										}
										else
											if (GetParamValue(line, "WebPage", out str))
											{
												org.WebPage = str;
											}
											else
												if (GetParamValue(line, "WorkTime", out str))
												{
													org.WorkTime = str;
												}
												else
													if (GetParamValue(line, "Transport", out str))
													{
														org.Transport = str;
													}
													else
														if (GetParamValue(line, "Office", out str))
														{
															org.Office = str;
														}
														else
															return false;

			return true;
		}

		#endregion Methods
	}
}
