/*
 * Turns text runs and line-break kinds into markup strings for two outputs, one built by ToHtmlTag
 * and one by ToEditorTag, getting the fixed text pieces from DecodeString when each call runs.
 * Selection helpers pick runs by a position range or by exact position and open state.
 * FindStyleSource pairs an opened Styled run with its closing run, then walks back to the nearest
 * opened StyleSource run, whose value ToHtmlTag puts into the Styled opening tag. Block and list
 * helpers map a LineBreakKind to a block tag, put checklist kinds into one shared group, and build
 * list opening tags with an optional start number read from a marker.
 */
using System;
using DocumentRendering;

namespace Ixlerio.Formatting
{
	public partial class Hyphenator
	{
	    /// <summary>
	    /// Passes a literal and its key to EncodedStringTable.Decode; the fixed text pieces
	    /// returned below come through this call.
	    /// </summary>
	    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Selects runs in the half-open range (lower, upper], so lower 3 and upper 5 keep
		/// positions 4 and 5 but not 3. A first pass counts the matches to size the array and a
		/// second pass fills it, so runs must give the same items, in the same order, each time it
		/// is enumerated.
		/// </summary>
		private TextRun[] SelectInRange(System.Collections.Generic.IEnumerable<TextRun> runs, int lower, int upper)
		{
			int count = 0;
			foreach (TextRun run in runs)
			{
				if (run.Position > lower && run.Position <= upper)
				{
					count++;
				}
			}
			TextRun[] result = new TextRun[count];
			int index = 0;
			foreach (TextRun run in runs)
			{
				if (run.Position > lower && run.Position <= upper)
				{
					result[index++] = run;
				}
			}
			return result;
		}

		/// <summary>
		/// Uses the same count-then-fill approach as SelectInRange, keeping only runs at exactly
		/// this position whose open state matches isOpen.
		/// </summary>
		private TextRun[] SelectAt(System.Collections.Generic.List<TextRun> runs, int position, bool isOpen)
		{
			int count = 0;
			foreach (TextRun run in runs)
			{
				if (run.Position == position && run.IsOpen == isOpen)
				{
					count++;
				}
			}
			TextRun[] result = new TextRun[count];
			int index = 0;
			foreach (TextRun run in runs)
			{
				if (run.Position == position && run.IsOpen == isOpen)
				{
					result[index++] = run;
				}
			}
			return result;
		}

		/// <summary>
		/// Finds the closing Styled run that belongs to target by tracking nesting depth, then
		/// returns the nearest opened StyleSource run before that close. It logs and returns null
		/// when no close is found or no StyleSource run comes before it.
		/// </summary>
		private TextRun? FindStyleSource(TextRun target, System.Collections.Generic.List<TextRun> runs)
		{
			TextRun? closing = null;
			int depth = 0;
			// Stays -1 until target's opening run is seen; until then a close can only match if
			// the depth drops below -1.
			int targetDepth = -1;
			for (int i = 0; i < runs.Count; i++)
			{
				TextRun current = runs[i];
				// Only Styled runs change the depth; other kinds are skipped. Example: open A
				// gives depth 1, open target gives depth 2 and targetDepth 2, and the next close
				// drops depth to 1, which is below 2, so it is taken as target's close.
				if (current.Kind == FlagKind.Styled)
				{
					if (current.IsOpen)
					{
						depth++;
						if (current.Equals(target))
						{
							targetDepth = depth;
						}
					}
					else
					{
						depth--;
						if (depth < targetDepth)
						{
							closing = current;
							break;
						}
					}
				}
			}
			if (!closing.HasValue)
			{
				logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("VvwIIW\u001A5'o04\n\u000FR\u001Cîã®æìÂÄ\u0091ÞÓ§ª", "")));
				return null;
			}
			// Scans backwards from the close, so the StyleSource run chosen is the last opened one
			// before the close, which can also lie before target's opening run.
			for (int k = runs.IndexOf(closing.Value) - 1; k >= 0; k--)
			{
				if (runs[k].Kind == FlagKind.StyleSource && runs[k].IsOpen)
				{
					return runs[k];
				}
			}
			logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("", "")));
			return null;
		}

		/// <summary>
		/// Picks the output by run kind, returning one string for a closing run and another for an
		/// opening run. Link, Image, Formula and Styled opening runs also include encoded run data.
		/// Any kind not handled, and closing Image or Formula runs, give an empty string.
		/// </summary>
		private string ToHtmlTag(TextRun run, TextRun? styleSource, int index, Ixlerio.Sheets.ProjectPaths paths, string imagePrefix, string imageBase, System.Func<string, bool> linkExists)
		{
			if (run.Kind == FlagKind.Bold)
			{
				if (!run.IsOpen)
				{
					return DecodeString("t`4c", "\u0099Þ\u0094;~$");
				}
				return DecodeString("\"G\u0012", "");
			}
			if (run.Kind == FlagKind.Italic)
			{
				if (!run.IsOpen)
				{
					return DecodeString("MW\u0016¸", "7\u0003ü:\u009EþTVÜ");
				}
				return DecodeString("Í\u0091>", "á\u001EM¤3AðR±5");
			}
			if (run.Kind == FlagKind.Underline)
			{
				if (!run.IsOpen)
				{
					return DecodeString("³¹è\u009A", "");
				}
				return DecodeString("\u008DÍ\u0081", "d8QÃ±");
			}
			if (run.Kind == FlagKind.Strike)
			{
				if (!run.IsOpen)
				{
					return DecodeString("Ç,y/", "ÒG\u009FB¯Q{p\u0002");
				}
				return DecodeString("\u0017A\u0007", "");
			}
			if (run.Kind == FlagKind.Code)
			{
				if (!run.IsOpen)
				{
					return DecodeString("MW\u001Cééñ¥", "\u000BÐè¬ædûÙÕ`\u007F5$³ý");
				}
				return DecodeString("d<\t\t\u0011E", "U°z×\u009Cô0");
			}
			if (run.Kind == FlagKind.Subscript)
			{
				if (!run.IsOpen)
				{
					return DecodeString("ÐÜ\u0089wy.", " Ùm\u0085é¬#I©");
				}
				return DecodeString("A÷þâ§", "5ò\u0099»Aökµ");
			}
			if (run.Kind == FlagKind.Superscript)
			{
				if (!run.IsOpen)
				{
					return DecodeString("Bªÿæø\u009F", "\n÷\u000En¡u\u0001²x®kß\u000E³");
				}
				return DecodeString("w!,\u0002Y", "Û;òA\u009B;\n");
			}
			if (run.Kind == FlagKind.Link)
			{
				string linkExtra = "";
				// The extra link text is added only when a checker was passed in and it reports
				// that the target exists; closing runs ignore it.
				if (linkExists != null && linkExists(run.Target))
				{
					linkExtra = DecodeString("\u0012M!5)0(^H.\u001A\u0013çãÿ¹", "");
				}
				if (!run.IsOpen)
				{
					return DecodeString("Í×a9", "~\u00A0Ñ\u0001¤");
				}
				return DecodeString("", "æ\u0016¢´T7|á¦O") + System.Web.HttpUtility.HtmlAttributeEncode(run.Target) + DecodeString("*", "K\u001AØÉß\u000C,;s") + linkExtra + DecodeString("Ë", ")\u0002\u00919T^¨ë");
			}
			if (run.Kind == FlagKind.Image && run.IsOpen)
			{
				// When the value starts with imagePrefix, that prefix is swapped for imageBase.
				// For example, prefix "img/", value "img/a.png" and base "/static/" give
				// "/static/a.png". Otherwise the full value is encoded as it stands.
				if (imagePrefix != null && run.Value.StartsWith(imagePrefix))
				{
					string relative = run.Value.Substring(imagePrefix.Length);
					return DecodeString("", "'\u009A\u0011\"") + System.Web.HttpUtility.HtmlAttributeEncode(imageBase + relative) + DecodeString("^£ùåáóÃ\u0090\u0096ß«º\u00A0»¿\u009CÖÓ\u0093leyy{\u001E\u000CE_3<&5<\u0008F\u0013\u0015éàà¯þÌÞÅ×Òýïûå", "5åöj9\u0018n");
				}
				return DecodeString("a\r\u0006\u0015Yóõí¨¾", "\u0015¡q5ûF³\u0084ø6·\u008A+") + System.Web.HttpUtility.HtmlAttributeEncode(run.Value) + DecodeString("1:R\\VZXyi60\u0013\u0017\u0002\u0014\u0005¹ªøöóÏÃÑ\u0080â¿µ¥ª\u008C\u008F\u0092\u0096/h|~yK\u0016QU5< ;fFDL", "°§\u00828\u0089*!¿ãÛ-");
			}
			if (run.Kind == FlagKind.Formula && run.IsOpen)
			{
				// Removes a fixed marker from the run value before parsing it as JSON into a
				// SheetDirective.
				SheetDirective spec = Newtonsoft.Json.JsonConvert.DeserializeObject<SheetDirective>(run.Value.Replace(DecodeString("W <'lrK", "±ü\u0010{\u0011`s"), ""));
				// An empty color falls back to the project foreground color, or to black (0, 0, 0)
				// when paths is null.
				if (spec.Color == SkiaSharp.SKColor.Empty)
				{
					spec.Color = ((paths != null) ? paths.ForegroundColor : new SkiaSharp.SKColor(0, 0, 0));
				}
				// Serializes the directive again and URL-encodes it, so the output carries the
				// filled-in color along with the run index and position.
				string json = System.Web.HttpUtility.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(spec));
				return string.Concat(new string[]
				{
					DecodeString("", "Eë\u001A\u001A°\u000Bí"),
					json,
					DecodeString("DY\n[\u00A0èàöðÊÉÚ\u0085\u009D«¬¦°\u0086\u0086\u0087\u0099»bd`tP\u0007USW1\u00012.\t@", "\u009EI²É\u00ADV"),
					$"{index}",
					DecodeString("\u0089", ""),
					$"{run.Position}",
					DecodeString("¡\u00AD¶²\u009A", "\u0001¨\u001AÄõà")
				});
			}
			if (run.Kind == FlagKind.Styled)
			{
				if (!run.IsOpen)
				{
					return DecodeString("zb'+\u0003\u0007N", "");
				}
				// An opening Styled run with no style source falls through to the empty string, so
				// it produces no opening tag.
				if (styleSource.HasValue)
				{
					return DecodeString("\u008DËÏ§£ô", "") + System.Web.HttpUtility.HtmlAttributeEncode(styleSource.Value.Value) + DecodeString("\u0087", "Íuç\u008Eò\u0005");
				}
			}
			return "";
		}

		/// <summary>
		/// Follows the same kind-and-open-state pattern as ToHtmlTag but uses no data from the run,
		/// so each kind maps to two fixed strings. It also handles Highlight and TextColor, as well
		/// as closing Image and Formula runs. Kinds not listed give an empty string.
		/// </summary>
		private string ToEditorTag(TextRun run)
		{
			if (run.Kind == FlagKind.Bold)
			{
				if (!run.IsOpen)
				{
					return DecodeString("RZ\u001E½", "\\zªìT2¾");
				}
				return DecodeString("¿è¯", "uf\u0003¤âflðÕ\u0084");
			}
			if (run.Kind == FlagKind.Italic)
			{
				if (!run.IsOpen)
				{
					return DecodeString("W]\u0010¾", "\u0084G¯ï%");
				}
				return DecodeString("Eé¹", "ý\u00828À\u0096");
			}
			if (run.Kind == FlagKind.Underline)
			{
				if (!run.IsOpen)
				{
					return DecodeString("ØÄ\u0087Ç", "ñ¸âW");
				}
				return DecodeString("i)]", "¢D\u008Dàç¡8Ó\u001F");
			}
			if (run.Kind == FlagKind.Strike)
			{
				if (!run.IsOpen)
				{
					return DecodeString("fN\u001BQ", "0¥}\u0007ÂÅ°\u0015ÅyA");
				}
				return DecodeString("ù¿í", "~>Ô4\u0099uÇZ\u00A0`Ä");
			}
			if (run.Kind == FlagKind.Code)
			{
				if (!run.IsOpen)
				{
					return DecodeString("MW\u001Cééñ¥", "YêYÓú²÷ÔØ\u0091Ô");
				}
				return DecodeString("Ñ\u0097\u0094go/", "");
			}
			if (run.Kind == FlagKind.Subscript)
			{
				if (!run.IsOpen)
				{
					return DecodeString("u\u007F$+\u0015R", "Úuë\r\u0091»\u0018");
				}
				return DecodeString("Âuxd%", "ÄÃ\u0004rç4\u0004-ñËe\u0004Û");
			}
			if (run.Kind == FlagKind.Superscript)
			{
				if (!run.IsOpen)
				{
					return DecodeString("", "");
				}
				return DecodeString("\u009AÞÁÙü", "");
			}
			if (run.Kind == FlagKind.Link)
			{
				if (!run.IsOpen)
				{
					return DecodeString("ISðúðö¡", "çÉÇû\u008B\u009B");
				}
				return DecodeString("", "");
			}
			if (run.Kind == FlagKind.Highlight)
			{
				if (!run.IsOpen)
				{
					return DecodeString("}g<&<\nU", "|éåôL");
				}
				return DecodeString(";}e}M\nRT^5>iy\u000E\0\u001E\u001C\\»", "\u0083UiÄ}");
			}
			if (run.Kind == FlagKind.TextColor)
			{
				if (!run.IsOpen)
				{
					return DecodeString("\u0080ì¹¡¹±Ø", "");
				}
				return DecodeString("};?73D\u0008\u001E\u0018óô³·ïÚÙÅÝÒäó", "Í¿éÉ/_I\"\u00032ð\r\u0014");
			}
			if (run.Kind == FlagKind.Image)
			{
				if (!run.IsOpen)
				{
					return DecodeString("À+xbxN\u0019", "7\u0001zJöH¤\u0013SÏ");
				}
				return DecodeString("\u001B]E]-j24>\u0015\u001EIYëäñðû\u0087\u0092", "");
			}
			if (run.Kind == FlagKind.Formula)
			{
				if (!run.IsOpen)
				{
					return DecodeString("\u0013\u0019N4*<g", "");
				}
				return DecodeString("A÷ûó÷\u0080ÄÂÔÏ°÷óµ¾\u0092\u0085Ù\u0092nkv}=\u0006^D^.%3?;\u0006\u0007NXçéãåø\u0086\u0095", "ú:\u008F¸>à");
			}
			if (run.Kind == FlagKind.Styled)
			{
				if (!run.IsOpen)
				{
					return DecodeString("bJ\u001F\u0003\u001Bï¶", "");
				}
				return DecodeString("\u00ADëïÇÃ\u0094Ø®¨£¤ãÇ\u009F\u0083\u009Bl+.", "");
			}
			return "";
		}

		/// <summary>
		/// Both out values are set to null first so every path assigns them, and only the two
		/// checklist cases then set checkboxMarkup. Kinds not listed throw.
		/// </summary>
		private string GetBlockTag(LineBreakKind kind, out string openExtra, out string checkboxMarkup)
		{
			openExtra = null;
			checkboxMarkup = null;
			switch (kind)
			{
			case LineBreakKind.Normal:
				return DecodeString("v", "Ci_ù\u009A6ð");
			case LineBreakKind.BulletUnordered:
			case LineBreakKind.BulletOrdered:
				return DecodeString("\t\u0005", "U@\u0006Éj6½Ú");
			case LineBreakKind.BulletTodo:
				checkboxMarkup = DecodeString("", "ý¯\t2Ã»\u008F}");
				return DecodeString("2\u000C", "\u0083½ë1\u001Eio");
			case LineBreakKind.BulletDone:
				checkboxMarkup = DecodeString("kysA", "\u0090IïE\u0093l*_må");
				return DecodeString("ÀÚ", "");
			case LineBreakKind.H1:
			case LineBreakKind.H2:
			case LineBreakKind.H3:
			case LineBreakKind.H4:
			case LineBreakKind.H5:
			case LineBreakKind.H6:
				// Appends the character with code 49 + (int)kind - 2, and code 49 is '1'. So if
				// the enum value of kind is 2 the digit is '1', and each later value raises the
				// digit by one, which assumes H1 to H6 have consecutive values.
				return DecodeString("\u0004", "") + ((char)(49 + (int)kind - 2)).ToString();
			case LineBreakKind.HR:
				return DecodeString("\u0017ô", "");
			default:
				throw new Exception(DecodeString("", ""));
			}
		}

		/// <summary>
		/// Gives the list group for a line kind: unordered and ordered bullets each form their own
		/// group, while to-do and done bullets share the BulletTodo group so they can sit in one
		/// list. Non-list kinds return null.
		/// </summary>
		private LineBreakKind? GetListGroup(LineBreakKind kind)
		{
			switch (kind)
			{
			case LineBreakKind.BulletUnordered:
			case LineBreakKind.BulletOrdered:
				return new LineBreakKind?(kind);
			case LineBreakKind.BulletTodo:
			case LineBreakKind.BulletDone:
				return new LineBreakKind?(LineBreakKind.BulletTodo);
			default:
				return null;
			}
		}

		/// <summary>
		/// Returns the opening tag for a list kind. Kinds that are not bullets, such as Normal or
		/// the headings, throw.
		/// </summary>
		public string GetListOpenTag(LineBreakKind kind, string marker = null)
		{
			switch (kind)
			{
			case LineBreakKind.BulletUnordered:
				return DecodeString("ÂÒ", "¶GmLYMÍ");
			case LineBreakKind.BulletTodo:
			case LineBreakKind.BulletDone:
				if (marker != null)
				{
					return DecodeString("", "4þükÇ«");
				}
				return DecodeString("qg", "Ã À_³êz¿´");
			case LineBreakKind.BulletOrdered:
			{
				string startAttribute = "";
				if (marker != null)
				{
					// Only the parsed start number is used here. Any start other than 1, for
					// example 3, adds a start attribute that holds that number; a start of 1, or
					// no marker, adds nothing.
					AddressHelper.ParseListMarker(marker, out int level, out int start, out int width, out string text);
					if (start != 1)
					{
						startAttribute = DecodeString("\u008DÇÏ£»¤êü", "'©²*[\n£") + start + DecodeString("3", "õD`vWT_pï\u0016ä<®");
					}
				}
				return DecodeString("\u0012è", "\u008BöPª\u001E)5?\u0098OE@\u001B") + startAttribute;
			}
			default:
				throw new Exception(DecodeString("", ""));
			}
		}
	}
}
