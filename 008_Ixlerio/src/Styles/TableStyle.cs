/*
 * Holds a named, grouped set of ten table colors (body, first row and first column) and moves them
 * to and from JSON. The SKColor fields are marked JsonIgnore and are carried instead by paired
 * hex-string properties, whose setters write straight back into the fields. Clone relies on that
 * pairing, since it round-trips through ToJson and FromJson. MatchesFormat compares the ten colors
 * against a TableFormat. The static helpers build strings from hex color parts and Base64 text,
 * taking their fixed text pieces from DecodeString.
 */
using Newtonsoft.Json;

using Ixlerio.Formatting;

using SkiaSharp;

using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text;


namespace Ixlerio.Styles
{
    public class TableStyle
	{
		#region jsons
		[JsonProperty(PropertyName = "Name")]
		public string Name;
		
		[JsonProperty(PropertyName = "Group")]
		public string Group;
		
		[JsonIgnore]
		public SKColor ForegroundColor;
		
		[JsonIgnore]
		public SKColor BackgroundColor;
		
		[JsonIgnore]
		public SKColor AltBackgroundColor;
		
		[JsonIgnore]
		public SKColor LineColor;
		
		[JsonIgnore]
		public SKColor FirstRowForegroundColor;
		
		[JsonIgnore]
		public SKColor FirstRowBackgroundColor;
		
		[JsonIgnore]
		public SKColor FirstRowLineColor;
		
		[JsonIgnore]
		public SKColor FirstColumnForegroundColor;
		
		[JsonIgnore]
		public SKColor FirstColumnBackgroundColor;
		
		[JsonIgnore]
		public SKColor FirstColumnLineColor;
		
		/// <summary>
		/// Each hex property has no storage of its own: the getter formats the field through
		/// ColorHelper.ToHex and the setter parses into it. So on deserialization JSON fills the
		/// SKColor fields through these setters.
		/// </summary>
		[JsonProperty(PropertyName = "ForegroundColor")]
		public string ForegroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(ForegroundColor);
			}
			set
			{
				ForegroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "BackgroundColor")]
		public string BackgroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(BackgroundColor);
			}
			set
			{
				BackgroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "AltBackgroundColor")]
		public string AltBackgroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(AltBackgroundColor);
			}
			set
			{
				AltBackgroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "LineColor")]
		public string LineColorHex
		{
			get
			{
				return ColorHelper.ToHex(LineColor);
			}
			set
			{
				LineColor = ColorHelper.FromHex(value);
			}
		}

		[JsonProperty(PropertyName = "FirstRowForegroundColor")]
		public string FirstRowForegroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstRowForegroundColor);
			}
			set
			{
				FirstRowForegroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "FirstRowBackgroundColor")]
		public string FirstRowBackgroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstRowBackgroundColor);
			}
			set
			{
				FirstRowBackgroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "FirstRowLineColor")]
		public string FirstRowLineColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstRowLineColor);
			}
			set
			{
				FirstRowLineColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "FirstColumnForegroundColor")]
		public string FirstColumnForegroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstColumnForegroundColor);
			}
			set
			{
				FirstColumnForegroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
		public string FirstColumnBackgroundColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstColumnBackgroundColor);
			}
			set
			{
				FirstColumnBackgroundColor = ColorHelper.FromHex(value);
			}
		}
		
		[JsonProperty(PropertyName = "FirstColumnLineColor")]
		public string FirstColumnLineColorHex
		{
			get
			{
				return ColorHelper.ToHex(FirstColumnLineColor);
			}
			set
			{
				FirstColumnLineColor = ColorHelper.FromHex(value);
			}
		}
		#endregion
		
		// constructor
		public TableStyle()
		{
			// Group is not assigned here, so it keeps its default null.
			Name = null;
			// Each color starts as SKColor.Empty. Keys absent from parsed JSON keep that value,
			// because Newtonsoft builds the object through this constructor before applying
			// setters.
			ResetColors();
		}
		
		private void ResetColors()
		{
			ForegroundColor = SKColor.Empty;
			BackgroundColor = SKColor.Empty;
			AltBackgroundColor = SKColor.Empty;
			LineColor = SKColor.Empty;
			FirstRowForegroundColor = SKColor.Empty;
			FirstRowBackgroundColor = SKColor.Empty;
			FirstRowLineColor = SKColor.Empty;
			FirstColumnForegroundColor = SKColor.Empty;
			FirstColumnBackgroundColor = SKColor.Empty;
			FirstColumnLineColor = SKColor.Empty;
		}
		
		/// <summary>
		/// Copies only the ten colors; Name and Group stay as they were. SKColor is a struct, so
		/// later changes to source do not affect this instance. A null source throws
		/// NullReferenceException.
		/// </summary>
		public void CopyColorsFrom(TableStyle source)
		{
			ForegroundColor = source.ForegroundColor;
			BackgroundColor = source.BackgroundColor;
			AltBackgroundColor = source.AltBackgroundColor;
			LineColor = source.LineColor;
			FirstRowForegroundColor = source.FirstRowForegroundColor;
			FirstRowBackgroundColor = source.FirstRowBackgroundColor;
			FirstRowLineColor = source.FirstRowLineColor;
			FirstColumnForegroundColor = source.FirstColumnForegroundColor;
			FirstColumnBackgroundColor = source.FirstColumnBackgroundColor;
			FirstColumnLineColor = source.FirstColumnLineColor;
		}
		
		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}
		
		public static TableStyle FromJson(string json)
		{
			return JsonConvert.DeserializeObject<TableStyle>(json);
		}
		
		/// <summary>
		/// Produces a deep copy by serializing and re-parsing. Only Name, Group and the ten hex
		/// properties survive, so colors come back exactly only if ColorHelper.FromHex(ToHex(c))
		/// returns c.
		/// </summary>
		public TableStyle Clone()
		{
			return FromJson(ToJson());
		}

		/// <summary>
		/// Returns true only when all ten colors equal their counterparts in format. The first
		/// mismatch leaves matches false. A null format throws NullReferenceException.
		/// </summary>
		public bool MatchesFormat(TableFormat format)
		{
			bool matches = false;
			if(ForegroundColor == format.ForegroundColor)
			{
				if(BackgroundColor == format.BackgroundColor)
				{
					if(AltBackgroundColor == format.AltBackgroundColor)
					{
						if(LineColor == format.LineColor)
						{
							if(FirstRowForegroundColor == format.FirstRowForegroundColor)
							{
								if(FirstRowBackgroundColor == format.FirstRowBackgroundColor)
								{
									if(FirstRowLineColor == format.FirstRowLineColor)
									{
										if(FirstColumnForegroundColor == format.FirstColumnForegroundColor)
										{
											if(FirstColumnBackgroundColor == format.FirstColumnBackgroundColor)
											{
												if(FirstColumnLineColor == format.FirstColumnLineColor)
												{
													matches = true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return matches;
		}
		
		public static string FormatColor(string red, string green, string blue, double alpha)
		{
			// Each part is read as bare hex digits with no prefix, so "ff" gives 255 and "0A"
			// gives 10. Any other input throws FormatException.
			int redValue = int.Parse(red, NumberStyles.HexNumber);
			int greenValue = int.Parse(green, NumberStyles.HexNumber);
			int blueValue = int.Parse(blue, NumberStyles.HexNumber);
			// The decoded fixed pieces alternate with the decimal red, green and blue values,
			// followed by alpha. Alpha is formatted with the invariant culture so the decimal
			// separator does not change with the machine locale.
			return string.Concat(
				DecodeString(":(4<L",""),
				$"{redValue}",
				DecodeString("Ô","\u0003}¤Ó\u00835\rÞZ"),
				$"{greenValue}",
				DecodeString("À","\u0008ðm\u0086¢4(øÇ"),
				$"{blueValue}",
				DecodeString("â","\u0093½#Zå\u0018Sb"),
				alpha.ToString(DecodeString("N«¼",
				                            "í¥qyû"),
				               CultureInfo.InvariantCulture),
				DecodeString("\u0003","84°\r$¤")
			);
		}
		
		/// <summary>
		/// Swaps every occurrence of one decoded substring for another, then Base64-encodes the
		/// UTF-8 bytes of the result. A null text throws NullReferenceException.
		/// </summary>
		public static string EncodeBase64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(
				text.Replace(DecodeString("%","÷\u001Eè0È¸"),DecodeString("{","0Véê\rMÌ"))
			));
		}
		
		private static string DecodeString(string data, string key)
		{
			// The seed is the sum of the key's first four characters, cast to char. Any characters
			// beyond those four do not affect the result.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// The % operator binds tighter than ^, so each character is XORed with (seed + 7i)
				// mod 255. For a seed of 400, index 0 uses 145 and index 1 uses 152. Applying the
				// same key twice restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
