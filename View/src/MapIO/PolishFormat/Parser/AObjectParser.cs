/*
 * Base for Polish-format object parsers: it maps one "Key=Value" line onto the fields shared by
 * every map object, so derived parsers can try their own keys when it returns false.
 */
using System;

using MapData.Objects;

namespace MapIO.PolishFormat.Parser
{
	public abstract class AObjectParser : AParser
	{
		#region Constructors

		protected AObjectParser()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// The keys are tested in order and the first match wins, with true returned. False means
		/// the line holds no shared field. Type is parsed as hexadecimal: "Type=0x2F06" gives
		/// 12038, while an empty value arrives as "novalue" and makes Convert throw
		/// FormatException. Any text between the key and '=' is not checked.
		/// </summary>
		protected static bool Parse(string line, AObject baseObject)
		{
			string str;

			if (GetParamValue(line, "Type", out str))
			{
				baseObject.Type = Convert.ToInt32(str, 16);
			}
			else
				if (GetParamValue(line, "EndLevel", out str))
				{
					baseObject.EndLevel = Utils.Converter.QToInt(str);
				}
				else
					if (GetParamValue(line, "Label", out str))
					{
						baseObject.Label = str;
					}
					else
						if (GetParamValue(line, "Text", out str))
						{
							baseObject.Text = str;
						}
						else
							if (GetParamValue(line, "Phone", out str))
							{
								baseObject.Phone = str;
							}
							else
								if (GetParamValue(line, "Fax", out str))
								{
									baseObject.Fax = str;
								}
								else
									if (GetParamValue(line, "Email", out str))
									{
										baseObject.Email = str;
									}
									else
										if (GetParamValue(line, "WebPage", out str))
										{
											baseObject.WebPage = str;
										}
										else
											if (GetParamValue(line, "StreetDesc", out str))
											{
												baseObject.StreetDesc = str;
											}
											else
												if (GetParamValue(line, "HouseNumber", out str))
												{
													baseObject.HouseNumber = str;
												}
												else
													if (GetParamValue(line, "CityIdx", out str))
													{
														baseObject.CityIdx = Utils.Converter.QToInt(str);
													}
													else
														if (GetParamValue(line, "Object_Id", out str))
														{
															baseObject.Object_Id = Utils.Converter.QToInt(str);
														}
														else
															return false;

			return true;
		}

		#endregion Methods
	}
}
