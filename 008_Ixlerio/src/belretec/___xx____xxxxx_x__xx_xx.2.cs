/*
 * Turns one source line of text into a list of wrapped display lines, and walks the visible rows
 * to run a timed per-paragraph pass over them. Update gets the line's kind, style, margins and an
 * ordered list of format markers from helpers. It then walks the text from one format boundary to
 * the next, building segments with the local CreateSegment and appending each to the current line
 * until the width runs out. At that point it splits the segment, backtracks to an earlier break
 * point, or forces placement. CreateSegment captures format, kind, iStart and fontSize, so their
 * values at call time set each segment's style and document position. GetVisibleRows maps the
 * viewport rectangle to the inclusive row range that BackdropVisibleRows iterates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using WelreLio.__x__x_xxxxxxxxxx_x_xx_x_;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio._xx_xxx__x_x____x__xx_xx._x_xxxxxxxxx_xx_xx_x;
using SkiaSharp;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace Ixlerio.belretec
{
	public partial class ___xx____xxxxx_x__xx_xx : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Each new line is built with the last line already in ret, and each segment is linked to
		/// prev. Segments therefore form a backward chain ending at lastSegment, which the
		/// colouring pass at the end walks. A listLevel of -1 means no list level is passed on.
		/// </summary>
		public ________xx___x__x__xx_x<_x_x_xx___x___xxx___x_xx> Update(string strText, string strBefore, string name, int width, int iLineIndex, int iLinePosition, int iLineNumber, _x_xx___x_xxxxx__x_x_x_ styleToUse, bool noWrap, int listLevel)
		{
			// Passed by ref to the break search and read only after it; it is not reset between
			// backtracking steps.
			bool bNotSplit = false;
			bool useStyles = __xx__x_xxx______x_xx___.__x_xxx___x__x_x_xxx__x;
			bool isCode = __xx__x_xxx______x_xx___._xxxx_x_____x_x__xxxxxx(iLineIndex);
			bool isInBlock = __xx__x_xxx______x_xx___.__xx____xx__xxxx__x___x(iLineIndex);

			int iBlockBase = 0;
			int iTextStart = 0;
			_x_xx___x_xxxxx__x_x_x_ styleList = _x_xx___x_xxxxx__x_x_x_.Default;

			_xx_____xxxx____xxxxx___ kind;
			// When styles are off, kind is Normal and styleList stays Default, so the caller's
			// style is used below.
			if (useStyles)
			{
				kind = isCode
					? _xx_____xxxx____xxxxx___.Code
					: Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(strText, isInBlock, out styleList, out iBlockBase, out iTextStart, out _,
						_xx___xxx_x_____x_xx__x_._x_xx__x___x_xxx__xxx___);
			}
			else
			{
				kind = _xx_____xxxx____xxxxx___.Normal;
			}
			// Default means the text gave no style of its own, so styleToUse fills in. This also
			// happens when the parser itself returns Default.
			if (styleList == _x_xx___x_xxxxx__x_x_x_.Default) { styleList = styleToUse; }

			float srcFontSizeMultiplier = 1f;
			var lineInfo = __xxx_xxx_xx_x_x_x_x__x_?._xxxx_x_____xxx_x_x___x(iLineIndex);
			if (lineInfo != null)
			{
				srcFontSizeMultiplier = lineInfo.____x___xxx____x_x_x_xx_;
			}
			// Rounds half up, for example 13 * 1.2 = 15.6, plus 0.5 gives 16.1, truncated to 16.
			int fontSize = (int) (___x_xxx_xx_xxxxx_____x * srcFontSizeMultiplier + 0.5f);

			var formats = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x_x_xx__x_xx_xxx_____x(strText, strBefore, name,
				kind, iBlockBase, iTextStart, __xx__x_xxx______x_xx___.__x__xxxxxxx___x__xx___x,
				__xx__x_xxx______x_xx___._x__x_x__x_xxxxxx__xxx_x != Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_._x___x__x_x__xx_xx_,
				listLevel != -1, _xx___xxx_x_____x_xx__x_._xx_xxxx___x_xx_x_xx_x ? listLevel : -1);
			// strText's first character sits one past strBefore in document positions. For
			// example, strBefore "abc" gives 4, so a format ending at position 6 maps to index 2
			// in strText.
			int iOffset = strBefore.Length + 1;
			var tracker = new Ixlerio._xx_xxx__x_x____x__xx_xx.___x________x__xx_____(formats, iOffset, strText.Length);
			// Positions format, marker and iFormat at the first marker for the start of strText.
			_xxx__xxx_xxx__x__x__xxx(formats, iOffset, out var format, out var marker, out int iFormat);

			// Code, unstyled and in-block text get no hanging indent. Otherwise the count from the
			// helper, taken from iTextStart on, is shifted by iTextStart so it counts from the
			// start of strText.
			int iIndentChars = isCode || !useStyles || isInBlock
				? 0
				: Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x__x_x_xxx_x___xxxx___(strText.Substring(iTextStart)) + iTextStart;

			float fMarginFirst = 0f;
			float fMarginLeft = 0f;
			float fMarginBottom = 0f;
			if (useStyles)
			{
				// Margins come back in unscaled units and are scaled with the same multiplier as
				// the font.
				Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._xx_xx_x__x__xx_xx_xx_(kind, Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.____x_xxx___x_xx_xx___xx(strText), iBlockBase, isInBlock, out fMarginFirst, out fMarginLeft, out fMarginBottom);
				fMarginFirst *= srcFontSizeMultiplier;
				fMarginLeft *= srcFontSizeMultiplier;
				fMarginBottom *= srcFontSizeMultiplier;
			}

			var ret = new ________xx___x__x__xx_x<_x_x_xx___x___xxx___x_xx>();
			int iStart = 0;
			// These three hold the previous pass's state so the no-progress guard after each line
			// can detect a layout that does not advance.
			int iLastStart = -1;
			int iLastFormat = -1;
			int iStuckCount = 0;
			int iParagraphLine = 0;
			_x_x_xx____x___xxxx__xx_ prev = null;
			_x_x_xx____x___xxxx__xx_ lastSegment = null;

			while (true)
			{
				// The first line gets null as its predecessor; later ones get the last line added
				// to ret.
				var line = new _x_x_xx___x___xxx___x_xx(kind, iBlockBase, styleList, width, iLineNumber, ret.___x__xxxxx__x__xx_x_x == 0 ? null : ret[ret.___x__xxxxx__x__xx_x_x - 1]);
				bool marginsApplied = false;
				float fRemaining = width;
				_x_x_xx____x___xxxx__xx_ segment = null;
				int end;

				while (true)
				{
					// end is the next format boundary as an index into strText, clamped to the
					// text length.
					end = strText.Length;
					if (iFormat < formats.Count)
					{
						int iFormatEnd = formats[iFormat].__x__x__xx__x_x__x_xx__ - iOffset;
						if (iFormatEnd < strText.Length)
						{
							end = iFormatEnd;
						}
					}

					// A zero-length part is skipped unless this line has no segment yet. This
					// guarantees segment is non-null when it is used after the inner loop.
					if (end != iStart || segment == null)
					{
						string strPart = strText.Substring(iStart, end - iStart);
						segment = CreateSegment(strPart, marker.______________x_x___x__, marker.__x___x_xxxxx__xxxx___xx, prev, iParagraphLine);
						tracker._____x__xx_x_xx___x_xx_x(segment, iLinePosition);

						// Margins are applied once per display line. Only the line starting at
						// index 0 gets the first-line margin; continuation lines get the left
						// margin.
						if (!marginsApplied)
						{
							marginsApplied = true;
							if (iStart == 0)
							{
								line.__x_xxx_x_____x_xx_x_xxx += fMarginFirst * __xxx___xxx_xxxxxx_x_x__;
							}
							else
							{
								line.__x_xxx_x_____x_xx_x_xxx += fMarginLeft * __xxx___xxx_xxxxxx_x_x__;
							}
							line.___x_x_xxx__x_xx__ = fMarginBottom * __xxx___xxx_xxxxxx_x_x__;
							fRemaining -= line.__x_xxx_x_____x_xx_x_xxx + line.___x_x_xxx__x_xx__;
							// Clamping to the minimum leaves room to place something even when
							// margins exceed the width.
							if (fRemaining < _xx________x_xxxxx__x.__xx_x___x___xx_____)
							{
								fRemaining = _xx________x_xxxxx__x.__xx_x___x___xx_____;
							}
						}

						// hanging indent: the leading characters are pulled into the margin
						if (iIndentChars > 0)
						{
							// The indent may span several segments. For example, with 4 indent
							// characters and a 3-character first segment, 3 are pulled into the
							// margin here and 1 is left for the next segment.
							int iChars = Math.Min(segment.__x_x__xxx__xxxx__xx_xxx.Length, iIndentChars);
							float fIndent = _xx_____xxxxx_x_x_x_x_x_(segment, line, iChars);
							fRemaining += fIndent;
							line.__x_xxx_x_____x_xx_x_xxx -= fIndent;
							line._x_xxxx_xxx____xx_x___ += fIndent;
							iIndentChars -= iChars;
						}

						// Passing -1 measures the whole segment.
						float fWidth = _xx_____xxxxx_x_x_x_x_x_(segment, line, -1);
						// With noWrap every part is appended regardless of width, so wrapping
						// never happens.
						if (fWidth <= fRemaining || noWrap)
						{
							line._xxx__xx_xxxxxx_xx__x__(segment);
							prev = lastSegment = segment;
							fRemaining -= fWidth;
						}
						else
						{
							// Asks for the leading text that fits in fRemaining. bNoFit reports
							// that nothing fits.
							List<string> parts = _xx__xxx______xxx_x_xx_(segment, fRemaining, true, out bool bNoFit);
							bool bSegmentBreakable = segment.____xxx_xxx___x_xxx__x_x;
							// Splitting is pointless when nothing fits, or when the only fitting
							// part is the whole single-character segment.
							bool bCannotSplit = bNoFit || parts.Count == 0 || parts[0] == "" ||
							                    parts[0] == segment.__x_x__xxx__xxxx__xx_xxx && segment.__x_x__xxx__xxxx__xx_xxx.Length == 1;
							// The measured segment is dropped here. Every path below builds fresh
							// segments from strPart, parts or the removed ones.
							segment.Dispose();

							// Break handling and backtracking run only when the line already holds
							// content and its tested member allows it. Otherwise the code falls
							// through to placing parts.
							if (line.________x__x__x__xx__x__ != null && bCannotSplit && !line.________x__x__x__xx__x__._x__x_x_xxx_xxx_xx_x__xx && line._x_____xxxx______xxx_x_x > 0)
							{
								// A part with this prefix ends the line with a break segment that
								// stands for one character, so iStart moves past it.
								if (strPart.StartsWith(__xx_xxx_x__x__xxx__x_("F", "qã^²Nv\u0097^"), StringComparison.OrdinalIgnoreCase))
								{
									var breakSegment = CreateSegment(__xx_xxx_x__x__xxx__x_("\u0017", "\u000F\nªsH"), null, null, line.________x__x__x__xx__x__, iParagraphLine);
									tracker._____x__xx_x_xx___x_xx_x(breakSegment, iLinePosition);
									line._xxx__xx_xxxxxx_xx__x__(breakSegment);
									prev = breakSegment;
									iStart++;
									break;
								}

								// A break before strPart is allowed when either neighbour is
								// breakable or there is no usable previous text. Otherwise the
								// pair-check helper decides from the last character of prev and
								// the first of strPart.
								bool bCanBreak = bSegmentBreakable || prev == null || prev.__x_x__xxx__xxxx__xx_xxx.Length == 0 || prev.____xxx_xxx___x_xxx__x_x;
								if (!bCanBreak)
								{
									char lastChar = prev.__x_x__xxx__xxxx__xx_xxx[prev.__x_x__xxx__xxxx__xx_xxx.Length - 1];
									char firstChar = strPart[0];
									bCanBreak = WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.__xxx_xx___x_x__x___xx_(lastChar, firstChar);
								}
								// Leaving iStart unchanged makes the next display line start with
								// strPart.
								if (bCanBreak)
								{
									break;
								}

								// go back through the line to find a place where it can be wrapped
								bool wrapped = false;
								var removed = new List<_x_x_xx____x___xxxx__xx_>();
								// Pops segments off the end of the line. removed holds them in
								// reverse order.
								while (true)
								{
									var last = line.__x__x_xx____xxx_x____();
									if (last == null)
									{
										break;
									}
									removed.Add(last);
									// Segments that are neither flagged nor equal to this string
									// are passed over, and popping continues.
									if (!last._x__xxxxxxxx__x_xx____xx && last.__x_x__xxx__xxxx__xx_xxx != __xx_xxx_x__x__xxx__x_("Ä", "(n±\u009C®à\u0086\r"))
									{
										continue;
									}

									// Looks for a break inside the popped segment's text,
									// searching back from its end.
									string strHead = WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.________x_xx___xxx_xxx_(last.__x_x__xxx__xxxx__xx_xxx, last.__x_x__xxx__xxxx__xx_xxx.Length - 1, true, ref bNotSplit);
									if (!bNotSplit)
									{
										prev = last._______x__x__x_x_x___x__;
										// iStart is rewound by the total length of the removed
										// segments, then the head is placed. For example, iStart
										// 20 with removed lengths 5 and 3 gives 12. A head of 2
										// then re-seeks formats at iOffset + 14 and leaves iStart
										// at 14.
										foreach (var item in removed)
										{
											iStart -= item.__x_x__xxx__xxxx__xx_xxx.Length;
											item.Dispose();
										}
										_xxx__xxx_xxx__x__x__xxx(formats, iOffset + iStart + strHead.Length, out format, out marker, out iFormat);
										segment = CreateSegment(strHead, marker.______________x_x___x__, marker.__x___x_xxxxx__xxxx___xx, prev, iParagraphLine);
										tracker._____x__xx_x_xx___x_xx_x(segment, iLinePosition);
										line._xxx__xx_xxxxxx_xx__x__(segment);
										prev = lastSegment = segment;
										iStart += strHead.Length;
										wrapped = true;
										break;
									}

									// A popped segment with this prefix is replaced by a break
									// segment. Text resumes one character after the rewound start.
									if (last.__x_x__xxx__xxxx__xx_xxx.StartsWith(__xx_xxx_x__x__xxx__x_("\u0003", ""), StringComparison.OrdinalIgnoreCase))
									{
										foreach (var item in removed)
										{
											iStart -= item.__x_x__xxx__xxxx__xx_xxx.Length;
											item.Dispose();
										}
										_xxx__xxx_xxx__x__x__xxx(formats, iOffset + iStart + 1, out format, out marker, out iFormat);
										var breakSegment = CreateSegment(__xx_xxx_x__x__xxx__x_("µ", "*¸\r¥å"), null, null, line.________x__x__x__xx__x__, iParagraphLine);
										tracker._____x__xx_x_xx___x_xx_x(breakSegment, iLinePosition);
										line._xxx__xx_xxxxxx_xx__x__(breakSegment);
										prev = breakSegment;
										iStart++;
										wrapped = true;
										break;
									}

									// Backtracking stops once the line's state no longer permits
									// it, and the segments are restored below.
									if (line.________x__x__x__xx__x__ == null || line.________x__x__x__xx__x__._x__x_x_xxx_xxx_xx_x__xx || line._x_____xxxx______xxx_x_x <= 0)
									{
										break;
									}

									var before = last._______x__x__x_x_x___x__;
									bCanBreak = last.____xxx_xxx___x_xxx__x_x || before == null || before.__x_x__xxx__xxxx__xx_xxx.Length == 0 || before.____xxx_xxx___x_xxx__x_x;
									if (!bCanBreak)
									{
										char lastChar = before.__x_x__xxx__xxxx__xx_xxx[before.__x_x__xxx__xxxx__xx_xxx.Length - 1];
										char firstChar = last.__x_x__xxx__xxxx__xx_xxx[0];
										bCanBreak = WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.__xxx_xx___x_x__x___xx_(lastChar, firstChar);
									}
									// A break between before and last ends the line after before
									// and rewinds iStart to the start of last, so last starts the
									// next line.
									if (bCanBreak)
									{
										prev = before;
										foreach (var item in removed)
										{
											iStart -= item.__x_x__xxx__xxxx__xx_xxx.Length;
											item.Dispose();
										}
										_xxx__xxx_xxx__x__x__xxx(formats, iOffset + iStart, out format, out marker, out iFormat);
										lastSegment = prev;
										wrapped = true;
										break;
									}
								}
								if (wrapped)
								{
									break;
								}
								// nothing found: put the segments back
								removed.Reverse();
								foreach (var item in removed)
								{
									line._xxx__xx_xxxxxx_xx__x__(item);
								}
							}

							// The part that fits goes on this line, and the rest of strPart starts
							// the next one.
							if (parts.Count > 0 && parts[0].Length > 0)
							{
								segment = CreateSegment(parts[0], marker.______________x_x___x__, marker.__x___x_xxxxx__xxxx___xx, prev, iParagraphLine);
								tracker._____x__xx_x_xx___x_xx_x(segment, iLinePosition);
								line._xxx__xx_xxxxxx_xx__x__(segment);
								prev = lastSegment = segment;
								iStart += parts[0].Length;
								break;
							}
							// A non-empty line is closed, and strPart is retried whole on a fresh
							// line.
							if (line._x_____xxxx______xxx_x_x != 0)
							{
								break;
							}

							// does not fit at all on an empty line: place it anyway
							_x_xxx_x_xxx_x_x_x_xx_x_.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__xx_xxx_x__x__xxx__x_(":õõüðò×\u008AÝÑÑ£í½¨Â\u008C\u009D\u0087\u008A\u007F-uuF\t^XJ-%==A\u0001\u001CV\u001Fáâüþ\u0080ÆÊÑÙ§äñ\u0099»\u0082\u0084\u009A\u009C#~y}?@XXWb:5&+\0\u0002\u0010\u001F¡üà¶üÒÄÛÝà¡¯¼°\u0096\u0098\u0094Øth.txUK_[Zh", "¾f«¨ÇV\tJ Az¹"), Array.Empty<object>()), 7571);
							segment = CreateSegment(strPart, marker.______________x_x___x__, marker.__x___x_xxxxx__xxxx___xx, prev, iParagraphLine);
							tracker._____x__xx_x_xx___x_xx_x(segment, iLinePosition);
							line._xxx__xx_xxxxxx_xx__x__(segment);
							prev = lastSegment = segment;
							iStart += strPart.Length;
							break;
						}
						// The whole part was placed, so scanning continues from the format
						// boundary.
						iStart = end;
					}

					if (iStart >= strText.Length)
					{
						break;
					}
					// Past a boundary, the next marker's changes are applied to format and it
					// becomes the marker. iFormat increases even past the end of the list.
					if (iFormat < formats.Count)
					{
						format._xxx_____xx___x_x___x_(formats[iFormat]);
						marker = formats[iFormat];
					}
					iFormat++;
					// The segment's flags decide whether the next part joins this line or a new
					// line starts.
					if (!segment.__xx_xxxxxx_x__x__xx___ && !segment._xxx___xxxxx___x__x_xx_x)
					{
						continue;
					}
					if (!segment.__x_xx_xx_x_xx_xxx_xx_x && segment.__x_x__xxx__xxxx__xx_xxx.Length > 0)
					{
						break;
					}
				}

				ret.___xx_xx____xx___xx_x_xx(line);
				if (iStart >= strText.Length)
				{
					// When the final segment carries this flag, an extra line is added. It gets
					// left and bottom margins and an empty end segment on the following paragraph
					// line. Otherwise the final segment itself is marked as the end.
					if (segment.__xx_xxxxxx_x__x__xx___)
					{
						line = new _x_x_xx___x___xxx___x_xx(kind, iBlockBase, styleList, width, iLineNumber, line);
						line.__x_xxx_x_____x_xx_x_xxx += fMarginLeft * __xxx___xxx_xxxxxx_x_x__;
						line.___x_x_xxx__x_xx__ = fMarginBottom * __xxx___xxx_xxxxxx_x_x__;
						var endSegment = CreateSegment("", "", "", segment, iParagraphLine + 1);
						endSegment._xxx__x___xx_____xx_x___ = true;
						line._xxx__xx_xxxxxx_xx__x__(endSegment);
						ret.___xx_xx____xx___xx_x_xx(line);
						break;
					}
					segment._xxx__x___xx_____xx_x___ = true;
					break;
				}
				iParagraphLine++;

				// guard against a layout that makes no progress
				if (iLastStart == iStart && line._x_____xxxx______xxx_x_x == 0 && iLastFormat == iFormat)
				{
					iStuckCount++;
					if (iStuckCount > 10)
					{
						throw new Exception(string.Concat(new[]
						{
							__xx_xxx_x__x__xxx__x_("\u0015;\u0008\u0004\n\u0012]ðä²øÄÑÏÛß¦ê¡·¬\u008F\u0099\u009D\u0094m*fpzH\rVI'(;>0\u0002L\u001F\u0013ïí¡¶ÉÁÓÆ\u0083Ê", "©WÁ\u0090\u0086"),
							strText,
							__xx_xxx_x__x__xxx__x_("`", ""),
							__xx_xxx_x__x__xxx__x_("", "Ã\u0003\u0098uP4Ýd`2\u00A0\u0097,ó"),
							$"{width}",
							__xx_xxx_x__x__xxx__x_("", ""),
							$"{iLineIndex}",
							__xx_xxx_x__x__xxx__x_("", ""),
							$"{iLinePosition}",
							__xx_xxx_x__x__xxx__x_("Ûdx~mohXYY';jw", "¦ê\u0097ÒÃÇQf:6Cg"),
							$"{iLineNumber}",
							__xx_xxx_x__x__xxx__x_(":", "ª\u008C)¹+\u0018"),
							__xx_xxx_x__x__xxx__x_("428\u0004\u0019\u001F\u000EËýüâôÂÂÑØ´®¡»æÃ", ""),
							$"{styleToUse}",
							__xx_xxx_x__x__xxx__x_("¥èúéÀÊÃÓê«¹¶\u008E\u0092\u0086\u009EÏÜ", "øV§\u008E\u008F,Wx"),
							$"{noWrap}",
							__xx_xxx_x__x__xxx__x_("§íàîäØÞÍÏ\u008A¤º¾²\u0086\u0083ÍÞ", ""),
							$"{iStart}",
							__xx_xxx_x__x__xxx__x_("]áåöÊÅÖÛÐÒ\u00A0¯\u0081·¬ÜÍ", "M[\u008FEñ~Ý§ó«:<"),
							$"{end}",
							__xx_xxx_x__x__xxx__x_("", ""),
							$"{iParagraphLine}",
							__xx_xxx_x__x__xxx__x_("q", "¤½M¡«s"),
							__xx_xxx_x__x__xxx__x_("", "ãvË\u009Co\\\u000CÊå"),
							__xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(iLineIndex),
							__xx_xxx_x__x__xxx__x_("â", "\u0094\u0013tÌZ")
						}));
					}
				}
				else
				{
					iStuckCount = 0;
				}
				iLastStart = iStart;
				iLastFormat = iFormat;
			}

			// colour text that has no own colour from its source
			if (lineInfo != null)
			{
				// Only segments with none of the three flags set and no own colour are coloured,
				// walking the prev chain back from lastSegment.
				var colors = lineInfo._xx___xxx____xx_____xx();
				// For this line index, each eligible segment first gets a default colour. The
				// first optional colour then overrides it, else the second on line number 1, else
				// the third.
				if (lineInfo.___x_x____xxxx_x___xx_ == iLineIndex)
				{
					for (var item = lastSegment; item != null; item = item._______x__x__x_x_x___x__)
					{
						if (!item._xxxx___xx______xx_x_ && !item.__x___x______xxxx_x__xx_ && !item._x__x_x_____x__xxx__x___ && item.__x__xx_xx__x__x_xxxx_ == SKColor.Empty)
						{
							item.___xxx______x__x_x_xxx__ = __xxx_xxx_x_xx_xxxx__x.___x_xxxxxxx___xx__;
							if (colors != null)
							{
								if (colors._x_xx_x____x_x__x_x___xx.HasValue)
								{
									item.___xxx______x__x_x_xxx__ = colors._x_xx_x____x_x__x_x___xx.Value;
								}
								else if (iLineNumber == 1 && colors.__x___xx_x___x_x___x__x.HasValue)
								{
									item.___xxx______x__x_x_xxx__ = colors.__x___xx_x___x_x___x__x.Value;
								}
								else if (colors.___x_xx_xx__x_xx__x____.HasValue)
								{
									item.___xxx______x__x_x_xxx__ = colors.___x_xx_xx__x_xx__x____.Value;
								}
							}
						}
					}
				}
				else if (colors != null && colors.___x_xx_xx__x_xx__x____.HasValue)
				{
					for (var item = lastSegment; item != null; item = item._______x__x__x_x_x___x__)
					{
						if (!item._xxxx___xx______xx_x_ && !item.__x___x______xxxx_x__xx_ && !item._x__x_x_____x__xxx__x___ && item.__x__xx_xx__x__x_xxxx_ == SKColor.Empty)
						{
							if (iLineNumber == 1 && colors.__x___xx_x___x_x___x__x.HasValue)
							{
								item.___xxx______x__x_x_xxx__ = colors.__x___xx_x___x_x___x__x.Value;
							}
							else
							{
								item.___xxx______x__x_x_xxx__ = colors.___x_xx_xx__x_xx__x____.Value;
							}
						}
					}
				}
			}

			return ret;

			// The position uses iStart at the moment of the call. A segment created before iStart
			// advances therefore starts where its text starts.
			_x_x_xx____x___xxxx__xx_ CreateSegment(string strSegment, string strFirst, string strSecond, _x_x_xx____x___xxxx__xx_ previous, int iLine)
			{
				return new _x_x_xx____x___xxxx__xx_(strSegment, format, kind,
					new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(iLineIndex, iLinePosition + iStart), strFirst, strSecond, fontSize,
					previous, iLine, __xxx_xxx_x_xx_xxxx__x, ___xx__x___xx__x__x_____, __xx__x_xxx______x_xx___, _xx___xxx_x_____x_xx__x_._x_xx_xxxx___xx_x__xxx_x);
			}
		}

		/// <summary>
		/// Returns 0 and 0 when the flag is off. Otherwise it returns the rows found at the
		/// viewport's top and bottom, and the caller treats end as inclusive.
		/// </summary>
		private void GetVisibleRows(out int start, out int end)
		{
			if (!_xx_x_x_x_x_____x__xx__x)
			{
				start = end = 0;
				return;
			}

			SKRect rect = _xxxxxxx_x_x_x_x___x_xx_._x__x___x_x_x_x_xx_x__x_();
			start = __xxx_xxx_xx_x_x_x_x__x_.___x__x___xxx_xxxxxx__x(rect.Top, out float offset, false);
			end = __xxx_xxx_xx_x_x_x_x__x_.___x__x___xxx_xxxxxx__x(rect.Bottom, out offset, false);
		}

		private void BackdropVisibleRows()
		{
			// Nothing runs unless the flag is set, the member passed to each paragraph is non-null
			// and the second flag is set.
			if (!_xx_x_x_x_x_____x__xx__x || _x__x_x___xx_x_xx_x_xxx_ == null || !_____x__x_xxx__x_x__x_x_) return;

			GetVisibleRows(out int start, out int end);
			for (int iRow = start; iRow <= end; iRow++)
			{
				// Rows with no elements are skipped.
				var elements = __xxx_xxx_xx_x_x_x_x__x_._x_x_____x_x____x_xx_x(iRow, true);
				if (elements == null) { continue; }
				foreach (________xx___x__x__xx_x<_x_x_xx___x___xxx___x_xx> paragraphs in elements)
				{
					bool hasBackdroped = false;
					// One stopwatch times each paragraph's action, so the pause after it scales
					// with that paragraph's cost.
					var sw = new Stopwatch();
					foreach (_x_x_xx___x___xxx___x_xx paragraph in paragraphs)
					{
						// Paragraphs with this flag are skipped and add no pause.
						if (paragraph._x_____xxxx____xx_xx____) { continue; }
						sw.Restart();
						// The action runs through the member's invoke call. hasBackdroped is
						// OR-ed, so one paragraph reporting true marks the group.
						_xxxxxxx_x_x_x_x___x_xx_._x_xxx_xxxxxxxx_x____xx_(new Action(() => { hasBackdroped |= paragraph.___xxxx__x_x_xx_xxxx__(_x__x_x___xx_x_xx_x_xxx_, _x_x______x____x_xx___x_); }));
						// visualize on its tempo:
						Thread.Sleep((int)sw.ElapsedMilliseconds * 3);
					}
					// render
					if (hasBackdroped)
					{
						// The row is refreshed once per group, and only if some paragraph reported
						// a change.
						__xx_x_x_xxxx_xx__x_xx(iRow, false, 0f);
					}
				}
			}
		}
	}
}
