/*
 * Holds a named, grouped table color scheme of ten SKColor values: base foreground, background,
 * alternate background and line, plus separate foreground, background and line for the first row
 * and the first column. Each color field is left out of JSON and travels instead through a paired
 * hex-string property that converts via SkiaColorHelper, so ToJson, FromJson and Clone carry the
 * scheme as names plus hex strings. ColorsEqual checks the ten colors against another color set.
 * The static helpers build strings from hex components or Base64-encode text, using DecodeString
 * for their fixed pieces.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SkiaSharp;

namespace Ixlerio.MarkdownEditing
{
	public class MarkdownTableStyle
	{
		/// <summary>
		/// Name and Group are serialized directly; neither the color comparison nor the color copy
		/// touches them.
		/// </summary>
		[JsonProperty(PropertyName = "Name")] public string Name;
		[JsonProperty(PropertyName = "Group")] public string Group;
		/// <summary>
		/// Json.NET ignores the color fields; the string properties below are what get written and
		/// read.
		/// </summary>
		[JsonIgnore] public SKColor Foreground;
		[JsonIgnore] public SKColor Background;
		[JsonIgnore] public SKColor AltBackground;
		[JsonIgnore] public SKColor Line;
		[JsonIgnore] public SKColor FirstRowForeground;
		[JsonIgnore] public SKColor FirstRowBackground;
		[JsonIgnore] public SKColor FirstRowLine;
		[JsonIgnore] public SKColor FirstColumnForeground;
		[JsonIgnore] public SKColor FirstColumnBackground;
		[JsonIgnore] public SKColor FirstColumnLine;

		/// <summary>
		/// The getter and setter convert between the hex string and the Foreground field, so
		/// setting this JSON property during deserialization fills the color field. The other nine
		/// color properties follow the same pattern.
		/// </summary>
		[JsonProperty(PropertyName = "ForegroundColor")]
		public string ForegroundColor
		{
			get { return SkiaColorHelper.ToHexString(Foreground); }
			set { Foreground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "BackgroundColor")]
		public string BackgroundColor
		{
			get { return SkiaColorHelper.ToHexString(Background); }
			set { Background = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "AltBackgroundColor")]
		public string AltBackgroundColor
		{
			get { return SkiaColorHelper.ToHexString(AltBackground); }
			set { AltBackground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "LineColor")]
		public string LineColor
		{
			get { return SkiaColorHelper.ToHexString(Line); }
			set { Line = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstRowForegroundColor")]
		public string FirstRowForegroundColor
		{
			get { return SkiaColorHelper.ToHexString(FirstRowForeground); }
			set { FirstRowForeground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstRowBackgroundColor")]
		public string FirstRowBackgroundColor
		{
			get { return SkiaColorHelper.ToHexString(FirstRowBackground); }
			set { FirstRowBackground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstRowLineColor")]
		public string FirstRowLineColor
		{
			get { return SkiaColorHelper.ToHexString(FirstRowLine); }
			set { FirstRowLine = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstColumnForegroundColor")]
		public string FirstColumnForegroundColor
		{
			get { return SkiaColorHelper.ToHexString(FirstColumnForeground); }
			set { FirstColumnForeground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstColumnBackgroundColor")]
		public string FirstColumnBackgroundColor
		{
			get { return SkiaColorHelper.ToHexString(FirstColumnBackground); }
			set { FirstColumnBackground = SkiaColorHelper.FromHexString(value); }
		}

		[JsonProperty(PropertyName = "FirstColumnLineColor")]
		public string FirstColumnLineColor
		{
			get { return SkiaColorHelper.ToHexString(FirstColumnLine); }
			set { FirstColumnLine = SkiaColorHelper.FromHexString(value); }
		}

		/// <summary>
		/// Json.NET runs this constructor before applying properties, so any color missing from the
		/// JSON stays SKColor.Empty.
		/// </summary>
		public MarkdownTableStyle()
		{
			Name = null;
			ResetColors();
		}

		private void ResetColors()
		{
			Foreground = SKColor.Empty;
			Background = SKColor.Empty;
			AltBackground = SKColor.Empty;
			Line = SKColor.Empty;
			FirstRowForeground = SKColor.Empty;
			FirstRowBackground = SKColor.Empty;
			FirstRowLine = SKColor.Empty;
			FirstColumnForeground = SKColor.Empty;
			FirstColumnBackground = SKColor.Empty;
			FirstColumnLine = SKColor.Empty;
		}

		/// <summary>
		/// Copies only the ten colors, and this instance keeps its own Name and Group. SKColor is a
		/// struct, so later changes to source do not reach this instance.
		/// </summary>
		public void CopyColorsFrom(MarkdownTableStyle source)
		{
			Foreground = source.Foreground;
			Background = source.Background;
			AltBackground = source.AltBackground;
			Line = source.Line;
			FirstRowForeground = source.FirstRowForeground;
			FirstRowBackground = source.FirstRowBackground;
			FirstRowLine = source.FirstRowLine;
			FirstColumnForeground = source.FirstColumnForeground;
			FirstColumnBackground = source.FirstColumnBackground;
			FirstColumnLine = source.FirstColumnLine;
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static MarkdownTableStyle FromJson(string json)
		{
			return JsonConvert.DeserializeObject<MarkdownTableStyle>(json);
		}

		/// <summary>
		/// Round-trips through JSON, so the copy carries Name, Group and every color as its
		/// hex-string property writes it and reads it back.
		/// </summary>
		public MarkdownTableStyle Clone()
		{
			return FromJson(ToJson());
		}

		/// <summary>
		/// Compares the ten colors pairwise in a fixed order and moves to the next pair only when
		/// the current pair matches. The first mismatch leaves equal false and skips the remaining
		/// pairs, so the result is true only when all ten pairs match.
		/// </summary>
		public bool ColorsEqual(Ixlerio.Rendering.TableStyleColors
			colors)
		{
			var equal = false;
			var own = Foreground;
			var other = colors.ForegroundColor;

			if (own == other)
			{
				own = Background;
				other = colors.BackgroundColor;

				if (own == other)
				{
					own = AltBackground;
					other = colors.AltBackgroundColor;

					if (own == other)
					{
						own = Line;
						other = colors.LineColor;

						if (own == other)
						{
							own = FirstRowForeground;
							other = colors.FirstRowForegroundColor;

							if (own == other)
							{
								own = FirstRowBackground;
								other = colors.FirstRowBackgroundColor;

								if (own == other)
								{
									own = FirstRowLine;
									other = colors.FirstRowLineColor;

									if (own == other)
									{
										own = FirstColumnForeground;
										other = colors.FirstColumnForegroundColor;

										if (own == other)
										{
											own = FirstColumnBackground;
											other = colors.FirstColumnBackgroundColor;

											if (own == other)
											{
												own = FirstColumnLine;
												other = colors.FirstColumnLineColor;

												if (own == other)
												{
													equal = true;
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

			return equal;
		}

		/// <summary>
		/// Parses a hex string and keeps only the low byte on the cast; for example "1FF" gives
		/// 511, which becomes 255. Input that cannot be parsed returns 0.
		/// </summary>
		private static byte ParseHexByte(string hex)
		{
			uint value = 0;
			if (uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber,
				System.Globalization.CultureInfo.CurrentCulture, out value))
			{
				return (byte) value;
			}

			return 0;
		}

		/// <summary>
		/// Each component is parsed as hex with int.Parse, so "FF" gives 255 and invalid text
		/// throws. The decimal numbers are joined with pieces produced by DecodeString, and alpha
		/// is formatted with the invariant culture so its decimal separator does not depend on the
		/// user's locale.
		/// </summary>
		public static string ToRgbaString(string redHex, string greenHex,
			string blueHex, double alpha)
		{
			var red = int.Parse(redHex, System.Globalization.NumberStyles.HexNumber);
			var green = int.Parse(greenHex, System.Globalization.NumberStyles.HexNumber);
			var blue = int.Parse(blueHex, System.Globalization.NumberStyles.HexNumber);
			return DecodeString("0.26v", "ûøåg\u0013¹«") + string.Format("{0}", red) + DecodeString("°", "") +
			       string.Format("{0}", green) + DecodeString("<", "\ty\u0095÷0\u001Bg") + string.Format("{0}", blue) +
			       DecodeString("\u0014", "\u001CãKì|") +
			       alpha.ToString(DecodeString("\u0089î÷", "DÐi;ûô05"),
				       System.Globalization.CultureInfo.InvariantCulture) + DecodeString("i", "ä°¯ú!f\u0015>M");
		}

		/// <summary>
		/// Replaces every occurrence of one DecodeString result with another, then Base64-encodes
		/// the UTF-8 bytes of the result.
		/// </summary>
		public static string EncodeBase64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeString("&", ""),
				DecodeString("\u0001", "Ê¿»ÚÒ2\u0081è\u0005"))));
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, truncated to a char. Each
		/// character is XORed with (seed + 7*i) % 255, so running the output through again with the
		/// same key restores the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] +
			                  key[3]);
			var chars = encoded.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 255));
			}

			return new string(chars);
		}
	}
}
