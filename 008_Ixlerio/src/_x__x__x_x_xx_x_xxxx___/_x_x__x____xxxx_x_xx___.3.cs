/*
 * Trims selections and turns line ranges into one output string. _xxx___xx_xxxx__xxx_xxx narrows a
 * selection by stepping its ends inward past whitespace or punctuation, then rebuilds it with the
 * same direction and range flag. _xx_x___xx____xx_x_xxAttribute wraps an optional color in fixed
 * text. __xxxx_x_x_xxx__x___x___ reads each line through _xx_xxx__x_xx_x_x___x_, applies
 * replacements and regex-driven word rewriting, alignment and prefix handling, and appends it all
 * to one StringBuilder. Lines that start a block found by a scanner it owns for the call are
 * passed to __xx_xxxxx___xxx__x_xx_, and the loop then jumps past them.
 */
using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using Ixlerio._x__x__xxxxx__x__xx__x_x_;
using WelreLio.______x__xxx_x__x__xx_x;
using System.Collections.Generic;
using ReverseMarkdown;
using HtmlAgilityPack;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using Ixlerio._xxxx_x___xxx_x___x___;
using Newtonsoft.Json.Linq;
using DiffPlex.DiffBuilder;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio.____x_x_xxx____xx__xx__;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
	public partial class _x_x__x____xxxx_x_xx___
	{
        /// <summary>
        /// Returns the input selection unchanged when it is empty, when either end is the sentinel
        /// position, or when trimming would remove everything; otherwise it returns a new
        /// selection.
        /// </summary>
        public _xxx___xxxx__xx_xx_____ _xxx___xx_xxxx__xxx_xxx(_xxx___xxxx__xx_xx_____ selection, bool trimWhitespace, bool trimPunctuation)
		{
			if (selection._____xx_xxxxx__x_xxx == selection._xxx_x______x_x__x_x__)
			{
                return selection;
            }
			// Direction and range-ness are captured before the ends move, so the result keeps the
			// shape of the input.
			bool isReversed = (selection._____xx_xxxxx__x_xxx == selection._x_xx_x__x___x___xx___x_);
			bool isRange = (selection.____xx_xx_x___xxx_xx__x != selection._x___x____________xx);
			__x_xx_x_xx___x__x____xx start = selection._____xx_xxxxx__x_xxx;
			__x_xx_x_xx___x__x____xx end = selection._xxx_x______x_x__x_x__;
			if (start == __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x || end == __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x)
			{
				return selection;
			}
			// Moves start forward one step at a time until it reaches a character that passes both
			// filters. A column at or past the end of its line is never kept, so line ends are
			// skipped as well. For example, in "  foo. " with start at column 0 and both flags
			// set, start stops at column 2.
			while (start < end)
			{
				string startText = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
				// When a flag is false, its check is skipped, so with both flags false start stops
				// at the first column that lies inside the line.
				if (start._xxxxx_x___x____x____xxx < startText.Length &&
					(!trimWhitespace || !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._____xxx____x______xx_x(startText[start._xxxxx_x___x____x____xxx])) &&
					(!trimPunctuation || !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__x_xxxxxxxxxx___xxx_xx(startText[start._xxxxx_x___x____x____xxx])))
				{
                    break;
                }
				start = __xxx__x_xxx__x_____x__(start, 1, true);
			}
			// The selection held only filtered characters, so the original is returned rather than
			// an empty or inverted one.
			if (start >= end)
			{
                return selection;
            }
			// The end is tested on the character before it, because end is exclusive. In "  foo. "
			// with end at column 7, the space at 6 and the period at 5 are dropped, and end stops
			// at column 5 after the "o".
			while (end > start)
			{
                string endText = _xx_xxx__x_xx_x_x___x_(end.____xx_x_x_x_x__x_xxx___);
                // Column 0 has no character before it, so end always steps back past a line start.
                if (end._xxxxx_x___x____x____xxx > 0 &&
					(!trimWhitespace || !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._____xxx____x______xx_x(endText[end._xxxxx_x___x____x____xxx - 1])) &&
					(!trimPunctuation || !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__x_xxxxxxxxxx___xxx_xx(endText[end._xxxxx_x___x____x____xxx - 1])))
				{
                    break;
                }
                end = __xxx__x_xxx__x_____x__(end, -1, true);
            }
			// This guards against the backward loop meeting start, which returns the original
			// selection.
			if (end <= start)
			{
                return selection;
            }
            // Both ends are passed through __x____x__xx__x_xxxxx_ with different enum values
            // before the result is built.
            start = __x____x__xx__x_xxxxx_(start, _x_x_xxx_xx_x__xxxxx_xx_._xx_____xxx____x___xx_x_, false, false, false, false);
			end = __x____x__xx__x_xxxxx_(end, _x_x_xxx_xx_x__xxxxx_xx_.__xx__xxx_xxx_xx_x_____, false, false, false, false);
			___xx_____x_xxx____x____ result = new ___xx_____x_xxx____x____();

			// In a reversed selection this field takes start, otherwise end.
			result.__xxxx_x_x__________xx_x = isReversed ? start : end;
			if (isRange)
			{
				result._______x_xxxxx___x_x__ = start;
				result._____xxx__x____x__x__xx_ = end;
			}
			else
			{
				// For a non-range selection both fields get the same single position: end if
				// reversed, start if not.
				result._______x_xxxxx___x_x__ = result._____xxx__x____x__x__xx_ = isReversed ? end : start;
            }
			return new _xxx___xxxx__xx_xx_____(result);
		}
        /// <summary>
        /// Returns an empty string for a null color, so callers can concatenate the result
        /// unconditionally.
        /// </summary>
        private string _xx_x___xx____xx_x_xxAttribute(string prefix, SKColor? color)
		{
			if(color.HasValue)
			{
				return prefix + _xx_xx_xxxx____x__xxx__x("A", "") + WelreLio.______x__xxx_x__x__xx_x._x_x__xxxx___xxxx_x__x__._____x_x___xx_______xx_x(color.Value) + _xx_xx_xxxx____x__xxx__x("\u007F", "jù@\u009Ff?§\u009F");
			}
			return "";
		}
		/// <summary>
		/// Renders lines firstLine to lastLine inclusive. Lines for which _x__xxx__x_xxxx__xxx_xx
		/// returns null produce no output at all.
		/// </summary>
		public string __xxxx_x_x_xxx__x___x___(int firstLine, int lastLine, Dictionary<string, string> replacements = null)
		{
			// The block scanner lives only for this call and is disposed when the method returns.
			using (_xxxx_x___xxx_x__x_xx_xx.__x_x_x_xxxxx_x__x_____ blockScanner = new _xxxx_x___xxx_x__x_xx_xx.__x_x_x_xxxxx_x__x_____(null, this))
			{
				StringBuilder builder = new StringBuilder();
				// listNumber counts only the lines for which __xx_x___xxx_____x___xx is true in
				// the trailer section, starting at 1.
				int listNumber = 1;
				for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
				{
					string line = _xxx__xx_x____x_xxx_xxx(_xx_xxx__x_xx_x_x___x_(lineIndex), lineIndex);
					line = _x__xxx__x_xxxx__xxx_xx(line);
					if (line != null)
					{
						_xxxx_x___xxx_x__x_xx_xx._xx_x__x__xx_x_x____xx__ block = blockScanner._x_xx_x___x_x_xx_xx___x_(lineIndex);
						if (block != null)
						{
							builder.Append(_x___xxx_x_x__xxx__x_xxx);
						}

						// Replacements and word rewriting are skipped for lines where
						// _xxxxx_x__xx_x__xxxxx_xx is true. Those lines keep their text after
						// _x__xxx__x_xxxx__xxx_xx.
						if (!_xxxxx_x__xx_x__xxxxx_xx(lineIndex))
						{
							if (replacements != null)
							{
								// Replacements run in dictionary enumeration order, and each one
								// works on the output of the previous one, so overlapping keys can
								// interact.
								foreach (KeyValuePair<string, string> replacement in replacements)
								{
									line = line.Replace(replacement.Key, replacement.Value);
								}
							}
							bool wordsChanged = false;
							MatchCollection firstMatches = __x_x___xx__x_x_x__x___.___xxx__xx__x__xx___.Matches(line);
							MatchCollection secondMatches = __x_x___xx__x_x_x__x___.__xx_xxxxx__x____x_x_x.Matches(line);
							MatchCollection thirdMatches = __x_x___xx__x_x_x__x___.__xx__xx__xxxxx_xxxxx_.Matches(line);
							if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
							{
								// Words are split on single spaces only. Each pattern check starts
								// again from the original word, so when more than one pattern
								// matches, the last match decides the result.
								String[] words = line.Split(' ');
								for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
								{
									string word = _xx_x__xx_x_xxxxx__x_xx.__xx_x___xxx_x_x_xx_x_x_(words[wordIndex]);
									string source = words[wordIndex];
									if (__x_x___xx__x_x_x__x___.______x__x___xxx_x_x_x(__x_x___xx__x_x_x__x___.___xxx__xx__x__xx___, word))
									{
										words[wordIndex] = source.Replace(word, _xx_xx_xxxx____x__xxx__x("Ì", "") + word + _xx_xx_xxxx____x__xxx__x("£.", "") + word + _xx_xx_xxxx____x__xxx__x("\u0087", "Ï÷ª<g"));
										wordsChanged = true;
									}
									if (__x_x___xx__x_x_x__x___.______x__x___xxx_x_x_x(__x_x___xx__x_x_x__x___.__xx_xxxxx__x____x_x_x, word))
									{
										words[wordIndex] = source.Replace(word, _xx_xx_xxxx____x__xxx__x("6", "\"²¨ï)m\\më\u00914t¹\u001Cý") + word + _xx_xx_xxxx____x__xxx__x("", "ý¢%\u001B[\u009D") + word + _xx_xx_xxxx____x__xxx__x("\\", "Í\u0092&î8xà\u0087Ê\t"));
										wordsChanged = true;
									}
									if (__x_x___xx__x_x_x__x___.______x__x___xxx_x_x_x(__x_x___xx__x_x_x__x___.__xx__xx__xxxxx_xxxxx_, word))
									{
										words[wordIndex] = source.Replace(word, _xx_xx_xxxx____x__xxx__x("k", "ó\u009Bz&â\u00A0\u001EÔ") + word + _xx_xx_xxxx____x__xxx__x("6Z\råë´", "0y(\u0099Ç¬\u0001\\") + word + _xx_xx_xxxx____x__xxx__x("Ï", "Z©tn\u0010~sO¡"));
										wordsChanged = true;
									}
								}
								// The line is rebuilt only when some word was rewritten. A fixed
								// separator follows every word, including the last, rather than
								// the original spaces.
								if (wordsChanged)
								{
                                    line = "";
									foreach (string changedWord in words)
									{
										line += changedWord + _xx_xx_xxxx____x__xxx__x("Ó", "¦;z\u0097¨¸");
									}
								}
                            }
						}

						// content stays empty for block lines, so their text is emitted only by
						// __xx_xxxxx___xxx__x_xx_ further down.
						string content = "";
						if (block == null)
						{
							content = line;
						}
                        _x____xx__x__xx_xxx_xxx alignment = _x____xx__x__xx_xxx_xxx.Default;
						_xx_xx__xxx____xx_xx__x prefixKind = _xx_xx__xxx____xx_xx__x.__x_____x___x_xx__x_xx_;
						bool isSpecialLine = line.StartsWith(_xx_xx_xxxx____x__xxx__x("\u009Bcj", "\u0082Ê»òõ½"), StringComparison.OrdinalIgnoreCase);
						// Passing lineIndex - 1 means this check also looks at the line just
						// before firstLine.
						if (isSpecialLine && !_xxxxx_x__xx_x__xxxxx_xx(lineIndex - 1))
						{
                            builder.Append(_x___xxx_x_x__xxx__x_xxx);
						}
						bool closeAlignment = false;

						if (!_xxxxx_x__xx_x__xxxxx_xx(lineIndex))
						{
							// content must come back as a suffix of line, because indentation is
							// taken as the leading characters that the call removed.
							_xx_x__xx_x_xxxxx__x_xx.__xxx_xxx_x_xx__xx__xx_(line, out content);
							string indentation = line.Substring(0, line.Length - content.Length);
							alignment = _xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(content, out content);
							int prefixLength;
							// The prefix characters are cut from content and then re-emitted below
							// as prefixLength copies of a fixed string, after the indentation.
							prefixKind = _xx_x__xx_x_xxxxx__x_xx._x_x__x_x__x_x__xxx__x_x(content, out prefixLength);
							content = content.Substring(prefixLength);
							if (!___xx_xx_x____xxx_x_x_(lineIndex))
							{
								if (_xx_x__xx_x_xxxxx__x_xx.__xx_x__xx__x_xx__xx__xx(content) || _xx_x__xx_x_xxxxx__x_xx._xxx_xx_x__x__xxx_x__xx(line))
								{
									builder.Append(_x___xxx_x_x__xxx__x_xxx);
								}
							}

							if (alignment != _x____xx__x__xx_xxx_xxx.Default)
							{
								// For block lines the alignment is opened in a form that is closed
								// after the block body, which closeAlignment records.
								if (block != null)
								{
									builder.Append(_x___xxx_x_x__xxx__x_xxx + _xx_xx_xxxx____x__xxx__x("C¬Å»½¾", "\u0002\u009EbîÀ") + _xx_x__xx_x_xxxxx__x_xx._xx_____x__xxx__x__xx(alignment) + _xx_xx_xxxx____x__xxx__x("C<[r&x", "\u00193¦è¦(i") + _x___xxx_x_x__xxx__x_xxx + _x___xxx_x_x__xxx__x_xxx);
									closeAlignment = true;
								}
								else
								{
									builder.Append(_x___xxx_x_x__xxx__x_xxx + _xx_xx_xxxx____x__xxx__x("Gñùñù¾ÖØÊÖ¤õè", "") + _xx_x__xx_x_xxxxx__x_xx.__xx__xx__x_x___x_x_xx(alignment) + _xx_xx_xxxx____x__xxx__x("Éºü¾Ì", "àÅºü¾Ï¦õë­Øù¦·úëÔ") + _x___xxx_x_x__xxx__x_xxx + _x___xxx_x_x__xxx__x_xxx);
								}
							}

							builder.Append(indentation);
							for (int i = 0; i < prefixLength; i++)
							{
								builder.Append(_xx_xx_xxxx____x__xxx__x("4", "Â\u0001H1»á\u0003²"));
							}
							// Both prefix kinds replace the first two characters of content, so
							// content needs at least two characters; Substring(2) throws
							// otherwise.
							if (prefixKind == _xx_xx__xxx____xx_xx__x._xxxxx__x_x_xx_x_xxxxx_x)
							{
								content = _xx_xx_xxxx____x__xxx__x("ÎÊªØ]'", "ÖD1\u0097\u000CÚÅ") + content.Substring(2);
							}
							else if (prefixKind == _xx_xx__xxx____xx_xx__x._xx__xx__xxx___xx_xxxx__)
							{
								content = _xx_xx_xxxx____x__xxx__x("BV&üÖ²", "") + content.Substring(2);
							}
							content = _x__x_xx____x_x____x__xx(content);
						}

						if (block == null)
						{
							builder.Append(content);
						}

						// The trailer is added only for lines that are ordinary on all four
						// checks; alignment closing takes precedence over the other endings.
						if (!_xxxxx_x__xx_x__xxxxx_xx(lineIndex) && !_x_____xxx_xx__x__x__xx(lineIndex) && !isSpecialLine && !_xx_x__xx_x_xxxxx__x_xx.___x__xxx___x_xxxxxxxxxx(line))
						{
							if (alignment != _x____xx__x__xx_xxx_xxx.Default)
							{
								builder.Append(_x___xxx_x_x__xxx__x_xxx + _x___xxx_x_x__xxx__x_xxx + _xx_xx_xxxx____x__xxx__x("«±ÖÜÒÔÿ", "") + _x___xxx_x_x__xxx__x_xxx);
							}
							else
							{
								if (line.Length > 0 && !__xx__xxx_x_x_x_x_xx_xxx(lineIndex) && !__xx_x___xxx_____x___xx(lineIndex) && prefixKind == _xx_xx__xxx____xx_xx__x.__x_____x___x_xx__x_xx_)
								{
									if (_xx_x__xx_x_xxxxx__x_xx._xxx_xx_x__x__xxx_x__xx(line))
									{
										builder.Append(_x___xxx_x_x__xxx__x_xxx);
									}
									else
									{
										builder.Append(_xx_xx_xxxx____x__xxx__x("\u0086£ºñ", "`Øé\u0097Å\u00ADª\u008Dtà¤"));
									}
								}
								// An empty line gets its own ending only when
								// __xx__xxx_x_x_x_x_xx_xxx holds for it.
								if (line.Length == 0 && __xx__xxx_x_x_x_x_xx_xxx(lineIndex))
								{
									builder.Append(_xx_xx_xxxx____x__xxx__x("ü¥¼ë", "\u009E66µ¹ýö\u00ADÀ"));
								}
							}
							if (__xx_x___xxx_____x___xx(lineIndex))
							{
								builder.Append(_xx_xx_xxxx____x__xxx__x("", "¿!Êý^\u001B") + listNumber + _xx_xx_xxxx____x__xxx__x("", ""));
								listNumber++;
							}
						}

						// The block body is rendered by __xx_xxxxx___xxx__x_xx_ with the same
						// replacements. Its alignment is closed if one was opened above, and
						// otherwise it gets a plain separator.
						if (block != null)
						{
							__xx_xxxxx___xxx__x_xx_(builder, false, null, line, block, replacements, null, null, null);
							if (closeAlignment)
							{
								builder.Append(_x___xxx_x_x__xxx__x_xxx + _xx_xx_xxxx____x__xxx__x("2:xJ\\\u000F", "×\u001B½]Ý\u009F\u000E") + _x___xxx_x_x__xxx__x_xxx + _x___xxx_x_x__xxx__x_xxx);
							}
							else
							{
								builder.Append(_x___xxx_x_x__xxx__x_xxx);
							}
							// The loop continues from the line after the block's
							// ___xxx__x_xx_xx_xxx___ value, so the lines inside the block are not
							// visited again.
							lineIndex = block.___xxx__x_xx_xx_xxx___;
						}

						builder.Append(_x___xxx_x_x__xxx__x_xxx);
                        // A special line gets a separator on each side unless its neighbor is a
                        // line where _xxxxx_x__xx_x__xxxxx_xx is true.
                        if (isSpecialLine && !_xxxxx_x__xx_x__xxxxx_xx(lineIndex + 1))
						{
                            builder.Append(_x___xxx_x_x__xxx__x_xxx);
						}
					}
				}

				return builder.ToString();
			}
		}
	}
}
