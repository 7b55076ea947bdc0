/*
 * Renders an inclusive range of document lines into one markup string built in a StringBuilder.
 * Each line is fetched, optionally rewritten and classified as code or as a kind chosen by a
 * classifier, which also yields alignment, indent, start and depth; the line is then tokenized. A
 * line that belongs to a block is handed to a helper as a unit, and the loop skips past the block.
 * Other lines open and close wrapper strings whenever the kind, indent, list kind or list nesting
 * differs from the previous rendered line. Code lines are HTML-encoded character by character with
 * position markers inserted, while other lines interleave tokens with their characters. State
 * carried between iterations is the previous kind, indent, list kind, nesting and whether a marker
 * was written, and the final output depends on that whole history.
 */
using Ixlerio._x_xx_x___xxxxx___xxx_;
using Ixlerio._x_xx__x__xx_xx__xxx_;
using Ixlerio._xx__x_x__x___xxx___;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using Ixlerio._xxxxxx__x__x__x__xx__x;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using WelreLio.__x__x_x_____x__x_xxxx_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
	public partial class ____xx___xx_xx__xxxx_x__
	{
		/// <summary>
		/// Returns the rendered text for lines first to last inclusive; if first exceeds last the
		/// loop never runs and the result is an empty string. The first bool switches on the
		/// per-line id mode used throughout, and the second allows a static replacement of whole
		/// non-code lines.
		/// </summary>
		public string _xxxxx_x____x____xx___x_(int ___x__xx_xxx_xx_xxx___xx, int ___x__x____x______xx__xx, bool _x_x__xx_x_x_xx_______x, bool _x_xx_x___x_x_xx_x_x_xx_, _xx__xxx_xx_x___xx_xxx__ _xx_xxxxx_____xx_______x, Dictionary<string, string> _xxx_____x_____xx_xxx = null, bool ___xxxxx_xxx___x_x_x___x = false, Ixlerio._xx__xx___x___xx__x_xx_x.__xxx____x___xxxx_xxx___ ___x___x___x__xx__xxxx__ = null, string _xxx__x_x__xx_x___x_x__x = null, string _x__xx_xx_xxxxx_xxxxx_x_ = null, Func<string, bool> ___xx_x_x_x__x_xx____ = null, int? _x_xxxxx_xx_xx__xx_xx___ = null)
		{
			// Set when either marker of the marker object is emitted; if the object was supplied
			// but no marker landed in the rendered range, a message with code 3076 is reported
			// after the loop.
			bool markerWritten = false;
			// The scope is built over this instance and disposed when the method returns; inside
			// the loop it is only used to look up a block for each line.
			using (Ixlerio._xx__xx___x___xx__x_xx_x._xx_x__xx_xx__x__xx__x__ scope = new Ixlerio._xx__xx___x___xx__x_xx_x._xx_x__xx_xx__x__xx__x__(null, this))
			{
				StringBuilder builder = new StringBuilder();
				__xx_____x____xx_x_x_xxx? listKind = null;
				__xx_____x____xx_x_x_xxx? previousListKind = null;
				// Starting at Unknown makes the first rendered line count as a kind change, so a
				// range that begins with code still gets the code-opening string.
				__xx_____x____xx_x_x_xxx previousKind = __xx_____x____xx_x_x_xxx.Unknown;
				int nesting = 0;
				int previousNesting = 0;
				int indent = 0;
				int previousIndent = 0;
				// Alignment and indent live outside the loop because the classifier is skipped for
				// code lines; a code line therefore keeps the values left by the last classified
				// line.
				_x__xxx_xxx_x__x_xxxxx_x alignment = _x__xxx_xxx_x__x_xxxxx_x.Unknown;
				for (int line = ___x__xx_xxx_xx_xxx___xx; line <= ___x__x____x______xx__xx; line++)
				{
					string text = ___xx_x__xx_xx_xxxx_x_xx(line);
					// Outside id mode, lines that pass the check are either blanked when the
					// null-out flag is set or rewritten with two placeholder substitutions; the
					// same two placeholder fields are swapped for fixed strings at the end, under
					// the same non-id-mode condition.
					if (!_x_x__xx_x_x_xx_______x && _xx_x__x_xx____x___x____(text))
					{
						if (___xxxxx_xxx___x_x_x___x)
						{
							text = null;
						}
						else
						{
							text = _xx__x____xx___xx_xxx_x(text, line);
							text = text.Replace(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_, _____xx__xx___xx_xx);
							text = text.Replace(___x__x_xx_x_xx__x_xx("ÚË", "\u008B\u0099ÊôIb"), _x_x__xxxxx__xxxxx______);
						}
					}
					text = ___x__x__xx__x___x__x(text);
					// Blank or null lines produce output only in id mode, where an element
					// carrying the line number is written. previousKind is left unchanged, so a
					// blank line between two lines of the same kind does not close and reopen the
					// wrapper.
					if (text == null || __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(text))
					{
						if (_x_x__xx_x_x_xx_______x)
						{
							builder.Append(string.Concat(new string[]
							{
								"**x**==empty==DxDy",
								_xxx__x____x__x_____x__,
								___x__x_xx_x_xx__x_xx("\u001Fd\"6dB", "Ý¬¿òp"),
								__x_x___xx_____x__xxx___ + line,
								___x__x_xx_x_xx__x_xx("BYRZ\u000Fóëÿ¦", "")
							}));
						}
					}
					else
					{
						// The replacement and dictionary steps below apply only to non-code lines;
						// code text is passed through untouched.
						bool isCode = _xxx_x_____xx_x_x_x_x_x(line);
						if (!isCode)
						{
							if (_x_xx_x___x_x_xx_x_x_xx_)
							{
								// A non-null result replaces all further processing for this line.
								// The continue skips the state updates, so previousKind, indent
								// and list state still describe the line before it.
								string replacement = WelreLio.__x__x_xx_xx_xx___x__x_.__xx_x_xxx__xx_xx_xxxx_._x_x_x_x_x_xxxxx____xx_(text);
								if (replacement != null)
								{
									builder.Append(replacement);
									continue;
								}
							}
							// Pairs are applied in the dictionary's enumeration order, and each
							// works on the result of the earlier ones. For example, with a→b then
							// b→c, an "a" ends up as "c".
							if (_xxx_____x_____xx_xxx != null)
							{
								foreach (KeyValuePair<string, string> pair in _xxx_____x_____xx_xxx)
								{
									text = text.Replace(pair.Key, pair.Value);
								}
							}
						}
						// start and depth are reset on each line. For code lines they stay 0
						// because the classifier is not called for them.
						int start = 0;
						int depth = 0;
						Ixlerio._xx__xx___x___xx__x_xx_x.____xxxxxxxx___x_x_xx block = scope._x___x__x______xxxxxx___(line);
						__xx_____x____xx_x_x_xxx kind = (isCode ? __xx_____x____xx_x_x_xxx.Code : __xxx___xxx_xx___xx_x__._xxxxxxxxx___xx__x_xx__(text, _x____x_xx___x____xxxx(line), out alignment, out indent, out start, out depth, __xx__x__x_x_x_xx_____x_));
						// Tokens are produced for each non-blank line, even one that will be
						// handed to the block helper.
						List<_x_xxx__x____xxxx_x> tokens = __xxx___xxx_xx___xx_x__.______xx_xx_x_xxx__x_x_(text, kind, indent, start, _xx______xxx__x__x_x__x, true, true, -1);
						if (block != null)
						{
							bool wrapped = false;
							// Any alignment other than Default, including Unknown, wraps the
							// block. The opening string here and the closing string after the
							// helper call are written together.
							if (alignment != _x__xxx_xxx_x__x_xxxxx_x.Default)
							{
								builder.Append(string.Concat(___x__x_xx_x_xx__x_xx("", "EÂ¯\u0094äãuðØÚV"), __xxx___xxx_xx___xx_x__.__xxx__xxx_x__x_x_xx_(alignment), ___x__x_xx_x_xx__x_xx("(mHL[^\u0007\"\"&t\u0003\u0008\0\u0001\u0019íþª¿¡", "")));
								wrapped = true;
							}
							__x__x_xxxxxx__x_____x_x(builder, _x_x__xx_x_x_xx_______x, _xx_xxxxx_____xx_______x, text, block, _xxx_____x_____xx_xxx, _xxx__x_x__xx_x___x_x__x, _x__xx_xx_xxxxx_xxxxx_x_, _x_xxxxx_xx_xx__xx_xx___);
							if (wrapped)
							{
								builder.Append(___x__x_xx_x_xx__x_xx("\u008A\u0092\u00A0¢¤ç", "\u008Dü¦\u0085"));
							}
							// The loop variable jumps to the block's end field, and the for-step
							// then moves one past it, so the block's remaining lines are not
							// visited again. previousKind is not updated on this path.
							line = block._______x____x_x__x___xx_;
						}
						else
						{
							// Entering code writes the code-opening string and leaving code writes
							// its closing string. Both cannot happen on the same line, because the
							// kinds differ.
							if (previousKind != kind)
							{
								if (kind == __xx_____x____xx_x_x_xxx.Code)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("g\u0012\u001B\u0015W\u001Déíàé\u009C\u008AßÄØ°¿«©\u0092\u008E\u0080\u0081Þ:7vpV\u0007MY]09lz<\t\t\u0011Vàåÿôõ\u0087\u008CÀÊ¤¤£µµ\u0081\u0088\u0099Ä#nnznA\t\u000C", ""));
								}
								if (previousKind == __xx_____x____xx_x_x_xxx.Code)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("", "à7µÓµu\u0094ð\u009CZ#"));
								}
							}
							// One string is written per indent level crossed. For example, going
							// from indent 1 to 3 appends two opening strings, and a later return
							// to 0 appends three closing strings.
							if (indent != previousIndent)
							{
								while (indent < previousIndent)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("", "ÜÚd¤-\u00AD¯Rø") + ______xxxx_x_xx__x____x);
									previousIndent--;
								}
								while (indent > previousIndent)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("", "Ý\u0095èOû@\u0080J") + ______xxxx_x_xx__x____x);
									previousIndent++;
								}
							}
							// For list kinds the classifier's depth becomes the list nesting and
							// is cleared, so the per-depth loop further down writes nothing for
							// list lines. Non-list lines reset nesting to 0 and keep their depth.
							listKind = _x_x_xx_xxx_x__x__xx____(kind);
							if (listKind.HasValue)
							{
								nesting = depth;
								depth = 0;
							}
							else
							{
								nesting = 0;
							}
							// A change of list kind closes the old list before opening the new
							// one, and the current text is passed only when opening.
							if (listKind != previousListKind)
							{
								if (previousListKind.HasValue)
								{
									builder.Append(string.Concat(___x__x_xx_x_xx__x_xx("$0", "ü\u0087¯ã\u001F/ë=r)"), _x_x_x_x_x_xxxx___xx_xx(previousListKind.Value, null), ___x__x_xx_x_xx__x_xx("È", ""), ______xxxx_x_xx__x____x));
								}
								if (listKind.HasValue)
								{
									builder.Append(string.Concat(___x__x_xx_x_xx__x_xx("ï", "Ê)8§êí¥"), _x_x_x_x_x_xxxx___xx_xx(listKind.Value, text), ___x__x_xx_x_xx__x_xx("\u0017", "Á}#Æ\nù\u001F\u00186E`\u0080À"), ______xxxx_x_xx__x____x));
								}
							}
							// previousListKind has a value whenever previousNesting is above 0,
							// since the two are saved together below and nesting is nonzero only
							// for list kinds. This is what makes the .Value reads in these loops
							// hold. For example, nesting 2 falling to 0 writes two closing
							// strings.
							if (nesting != previousNesting)
							{
								while (nesting < previousNesting)
								{
									builder.Append(string.Concat(___x__x_xx_x_xx__x_xx(".6", "mÅQ\u008D÷\""), _x_x_x_x_x_xxxx___xx_xx(previousListKind.Value, null), ___x__x_xx_x_xx__x_xx("a", ""), ______xxxx_x_xx__x____x));
									previousNesting--;
								}
								while (nesting > previousNesting)
								{
									builder.Append(string.Concat(___x__x_xx_x_xx__x_xx("Ú", ""), _x_x_x_x_x_xxxx___xx_xx(listKind.Value, text), ___x__x_xx_x_xx__x_xx("ü", "¸\u0016Ó î.ûYºj\u0085"), ______xxxx_x_xx__x____x));
									previousNesting++;
								}
							}
							previousListKind = listKind;
							previousNesting = nesting;
							if (kind == __xx_____x____xx_x_x_xxx.Code)
							{
								if (_x_x__xx_x_x_xx_______x)
								{
									builder.Append(string.Concat(new string[]
									{
										___x__x_xx_x_xx__x_xx("\u0008H2(>w=\t\r\0\t¼ª", "º¢V\u0080\u0012¨\u001CÕý×s'A?=J"),
										_xxx__x____x__x_____x__,
										___x__x_xx_x_xx__x_xx("\\¥å÷§\u0083", "\u0089§ª¢ß"),
										__x_x___xx_____x__xxx___ + line,
										___x__x_xx_x_xx__x_xx("|[", "wuúv\u0097k\u001CJ")
									}));
								}
								builder.Append(___x__x_xx_x_xx__x_xx("j-Z", "©$±ÖÌè`C)r"));
								// The loop runs one past the end so that a marker whose column
								// equals the text length can still be written after the last
								// character. Markers are checked before the character, so a marker
								// at column c precedes character c; with text "ab", column 2 puts
								// it after "ab".
								for (int position = 0; position <= text.Length; position++)
								{
									if (_xx_xxxxx_____xx_______x != null)
									{
										// The first marker position is always checked, while the
										// second is checked only when the marker object's flag is
										// set. Both must match this line and this column exactly.
										if (_xx_xxxxx_____xx_______x._xx_xx__xxxxxxxxx_x_x__.__x_xxx__x____xxx_x_xxx == line && _xx_xxxxx_____xx_______x._xx_xx__xxxxxxxxx_x_x__._x__x__xxx__x__xx__xx_x_ == position)
										{
											builder.Append(_xx_xxxx_xx__xx___xx(_x_xxxxx_xx_xx__xx_xx___));
											markerWritten = true;
										}
										if (_xx_xxxxx_____xx_______x.__x_xx_xx___x_x_xx____ && _xx_xxxxx_____xx_______x._x____x____xxxx_x____.__x_xxx__x____xxx_x_xxx == line && _xx_xxxxx_____xx_______x._x____x____xxxx_x____._x__x__xxx__x__xx__xx_x_ == position)
										{
											builder.Append(_x__x_xxxx__xx__x_xx_x(_x_xxxxx_xx_xx__xx_xx___));
											markerWritten = true;
										}
									}
									if (position < text.Length)
									{
										builder.Append(HttpUtility.HtmlEncode((object)text[position]));
									}
								}
								// An empty code line gets an extra filler string, and the trailing
								// piece appended after the close is skipped for it.
								bool isEmpty = text.Length == 0;
								if (isEmpty)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("â\u0087\u009EÜÄ", ""));
								}
								if (_x_x__xx_x_x_xx_______x)
								{
									if (line == _xxx_xxxx__xx_xx_x___xx_ - 2)
									{
										builder.Append(__x_xx_x___xxx___xx_x);
									}
									if (line == 2)
									{
										builder.Append(__xx_x_xx___x_x__x___);
									}
								}
								builder.Append(___x__x_xx_x_xx__x_xx("", "÷¾K(Ä"));
								if (!isEmpty)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("\0", "½ýí`F"));
								}
								if (_x_x__xx_x_x_xx_______x)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("¾¦ãçÿË\u0092", "\u009Fþ\u0087\\ûd"));
								}
							}
							else
							{
								// The helper returns the tag for the kind together with an
								// optional style and end tag through out parameters. A null style
								// becomes an empty string, and a null end tag writes no end-tag
								// attribute.
								string tag = ___xxx_x___xxx_xx__x__(kind, out string style, out string endTag);
								style = ((style != null) ? string.Concat(___x__x_xx_x_xx__x_xx("»ÁÅÑÄÍøî", "E,É`\u0012´"), style, ___x__x_xx_x_xx__x_xx("J", "")) : "");
								string endTagAttribute;
								// In id mode, and only for two specific end-tag values, the
								// attribute also carries a close name, which is one of two strings
								// chosen by comparing endTag with a further value.
								if ((endTag == ___x__x_xx_x_xx__x_xx("H\\T$", "") || endTag == ___x__x_xx_x_xx__x_xx("guEG", "ð'\u007F{ëêX-ú¬")) && _x_x__xx_x_x_xx_______x)
								{
									string closeName = ((endTag == ___x__x_xx_x_xx__x_xx("³¡±³", "gà\u008EðÒ40IôH")) ? ___x__x_xx_x_xx__x_xx("ZGI&", "¹¥þÏ\u00906ò×'Ì¬") : ___x__x_xx_x_xx__x_xx("1?\t\u001F\u0016", "Jd\u0017\u0091Xm;Ê³K"));
									endTagAttribute = ((endTag != null) ? string.Concat(new string[]
									{
										___x__x_xx_x_xx__x_xx("", "Å\u000E¦Ù"),
										endTag,
										___x__x_xx_x_xx__x_xx("", "nP¿\u008B\u008CU\u009DYªÎµû\u000B"),
										closeName,
										___x__x_xx_x_xx__x_xx("Ó 7,8mUM]\u0004", "r\u0015k\u0008~?ð")
									}) : null);
								}
								else
								{
									endTagAttribute = ((endTag != null) ? string.Concat(___x__x_xx_x_xx__x_xx("Ó\u0085\u008Ddb3yMI\\E\0f", "Üs¦øNKcîwç\u0085"), endTag, ___x__x_xx_x_xx__x_xx("~ATMW\u000Cöìú¥", "\r¾\u0006\u008A")) : null);
								}
								string alignClass;
								// Only Center and Right add a class. Every other alignment,
								// including Unknown, adds nothing.
								if (alignment == _x__xxx_xxx_x__x_xxxxx_x.Center)
								{
									alignClass = ___x__x_xx_x_xx__x_xx("¢èüþùË\u0091\u0091Ù¤¦»³¯Æ", "");
								}
								else if (alignment == _x__xxx_xxx_x__x_xxxxx_x.Right)
								{
									alignClass = " class=\"right\"";
								}
								else
								{
									alignClass = "";
								}
								string idAttribute = "";
								if (_x_x__xx_x_x_xx_______x)
								{
									idAttribute = string.Concat(new string[]
									{
										___x__x_xx_x_xx__x_xx("C\t\u001D\u0019\u000Cõ°¶", "Þ>]è]GïÆ©ª_Ïo\u008C\u0091ð"),
										_xxx__x____x__x_____x__,
										___x__x_xx_x_xx__x_xx("t}\r\u000FO[", ""),
										__x_x___xx_____x__xxx___ + line,
										___x__x_xx_x_xx__x_xx("x", "\u0099Ñ\u0006èhíÅQ")
									});
								}
								string prefix = "";
								string suffix = "";
								// Horizontal-rule lines get a prefix and suffix only in id mode.
								// The per-character loop writes nothing for them, because it
								// breaks on the first entry.
								if (_x_x__xx_x_x_xx_______x && kind == __xx_____x____xx_x_x_xxx.HR)
								{
									prefix = ___x__x_xx_x_xx__x_xx("~: 60E\u000F\u001F\u001Bòû²´ôÊÝÓÕ©£¾º¯\u008A\u009E\u0098\u0097n%0", "hÂø\u001EÖ\u001AÒÁK");
									suffix = ___x__x_xx_x_xx__x_xx("\u0011\u001BH2(>i", "");
								}
								builder.Append(string.Concat(new string[]
								{
									prefix,
									___x__x_xx_x_xx__x_xx("ê", "ð®\u0018\u001F~>Ö§\u008C½æ 6"),
									tag,
									alignClass,
									style,
									idAttribute,
									___x__x_xx_x_xx__x_xx("©", "ií\u0015+Bgú")
								}));
								if (endTagAttribute != null)
								{
									builder.Append(endTagAttribute);
								}
								// One string is appended per depth level. List lines reach this
								// point with depth already cleared to 0.
								for (int j = 0; j < depth; j++)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("", "Ò`ó2BJû"));
								}
								List<___xxx__x_xxx_x_x__xxxx_> characters = ____xx_xxxxx__x__x_xx_x(text, kind, tokens, false);
								bool wroteContent = false;
								int lastIndex = -1;
								bool pendingSpace = false;
								// Each entry carries an index into the text. Tokens whose
								// positions fall after lastIndex and up to that index are written
								// before the character itself.
								for (int i = 0; i < characters.Count; i++)
								{
									// When there are at least two entries, an extra string is
									// inserted just before the last one.
									if (i == characters.Count - 1 && i > 0)
									{
										builder.Append(___x__x_xx_x_xx__x_xx("", "¹\u0089ºâ\u001AÖ"));
									}
									___xxx__x_xxx_x_x__xxxx_ character = characters[i];
									int index = character._xx___xx_xxxx_x_xxx_x__x;
									if (kind == __xx_____x____xx_x_x_xxx.HR)
									{
										break;
									}
									List<_x_xxx__x____xxxx_x[]> segments = new List<_x_xxx__x____xxxx_x[]>();
									// The first token in the window whose kind is one of two kinds
									// splits the window at its position. Both halves are then
									// filtered again with the same window, so each token is still
									// considered only once.
									_x_xxx__x____xxxx_x? split = tokens.FirstOrDefault((_x_xxx__x____xxxx_x candidate) => candidate._____xx__x____x_xx__xxx_ > lastIndex && candidate._____xx__x____x_xx__xxx_ <= index && (candidate._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.____xx_x_x_xx_x_xxxx_xxx || candidate._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.__x___xxx__xxx_xxx_xx__));
									if (split.HasValue)
									{
										segments.Add(_xx__xx__xx_xx_xxx_xx(tokens, lastIndex, split.Value._____xx__x____x_xx__xxx_));
										segments.Add(_xx__xx__xx_xx_xxx_xx(tokens, split.Value._____xx__x____x_xx__xxx_, index));
									}
									else
									{
										segments.Add(_xx__xx__xx_xx_xxx_xx(tokens, lastIndex, index));
									}
									foreach (_x_xxx__x____xxxx_x[] segment in segments)
									{
										_x_xxx__x____xxxx_x[] range = _xx__xx__xx_xx_xxx_xx(segment, lastIndex, index);
										// Within a segment, each flagged token cancels the first
										// unflagged token of the same kind, and neither is
										// written. A default struct from FirstOrDefault counts as
										// no partner. Unflagged leftovers are written first, then
										// the remaining flagged tokens.
										List<_x_xxx__x____xxxx_x> paired = new List<_x_xxx__x____xxxx_x>();
										List<_x_xxx__x____xxxx_x> unpaired = new List<_x_xxx__x____xxxx_x>();
										foreach (_x_xxx__x____xxxx_x token in range)
										{
											if (token._x_x__xxxx___xxxx_xxx__x)
											{
												paired.Add(token);
											}
											else
											{
												unpaired.Add(token);
											}
										}
										List<_x_xxx__x____xxxx_x> matched = new List<_x_xxx__x____xxxx_x>();
										foreach (_x_xxx__x____xxxx_x opening in paired)
										{
											_x_xxx__x____xxxx_x partnerToken = unpaired.FirstOrDefault((_x_xxx__x____xxxx_x candidate) => candidate._xx_x_____x__x_x___xx__ == opening._xx_x_____x__x_x___xx__);
											if (partnerToken._xx_x_____x__x_x___xx__ != default(_x_x_xxxx_xxx_x_xxx____x))
											{
												unpaired.Remove(partnerToken);
												matched.Add(opening);
											}
										}
										paired.RemoveAll((_x_xxx__x____xxxx_x candidate) => matched.Contains(candidate));
										foreach (_x_xxx__x____xxxx_x token in unpaired)
										{
											builder.Append(_x_x_xxx__x__xx_x__xxx_x(token, null, line, ___x___x___x__xx__xxxx__, _xxx__x_x__xx_x___x_x__x, _x__xx_xx_xxxxx_xxxxx_x_, ___xx_x_x_x__x_xx____));
										}
										foreach (_x_xxx__x____xxxx_x token in paired)
										{
											_x_xxx__x____xxxx_x? partner = null;
											if (token._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.__x_x___x__x_x__xxx_xx_)
											{
												// For this one kind, the partner is looked up among
												// all tokens of the line, not just the current
												// segment.
												partner = __x______xx__xxx___xxxx_(token, tokens);
											}
											builder.Append(_x_x_xxx__x__xx_x__xxx_x(token, partner, line, ___x___x___x__xx__xxxx__, _xxx__x_x__xx_x___x_x__x, _x__xx_xx_xxxxx_xxxxx_x_, ___xx_x_x_x__x_xx____));
											if (token._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.____xx_x_x_xx_x_xxxx_xxx)
											{
												wroteContent = true;
											}
										}
									}
									if (_xx_xxxxx_____xx_______x != null)
									{
										// Markers are tested against the same window as the
										// tokens, after them and before the character; a marker at
										// column c therefore appears just before character c.
										if (_xx_xxxxx_____xx_______x._xx_xx__xxxxxxxxx_x_x__.__x_xxx__x____xxx_x_xxx == line && _xx_xxxxx_____xx_______x._xx_xx__xxxxxxxxx_x_x__._x__x__xxx__x__xx__xx_x_ > lastIndex && _xx_xxxxx_____xx_______x._xx_xx__xxxxxxxxx_x_x__._x__x__xxx__x__xx__xx_x_ <= index)
										{
											builder.Append(_xx_xxxx_xx__xx___xx(_x_xxxxx_xx_xx__xx_xx___));
											markerWritten = true;
										}
										if (_xx_xxxxx_____xx_______x.__x_xx_xx___x_x_xx____ && _xx_xxxxx_____xx_______x._x____x____xxxx_x____.__x_xxx__x____xxx_x_xxx == line && _xx_xxxxx_____xx_______x._x____x____xxxx_x____._x__x__xxx__x__xx__xx_x_ > lastIndex && _xx_xxxxx_____xx_______x._x____x____xxxx_x____._x__x__xxx__x__xx__xx_x_ <= index)
										{
											builder.Append(_x__x_xxxx__xx__x_xx_x(_x_xxxxx_xx_xx__xx_xx___));
											markerWritten = true;
										}
									}
									lastIndex = index;
									// A NUL entry ends the line after its pending tokens are
									// written, and it does not set wroteContent.
									if (character._xxx_xxx_x_x__x__xxx___ == '\0')
									{
										break;
									}
									if (character._xxx_xxx_x_x__x__xxx___ == ' ')
									{
										// Runs of spaces alternate between the returned string and
										// a plain space. For three interior spaces this gives
										// plain, string, plain. A space written as the first entry
										// or the second-to-last entry uses the string.
										if (i == 0 || i == characters.Count - 2 || pendingSpace)
										{
											builder.Append(___x__x_xx_x_xx__x_xx(",\u007FzlV\u0016", "I}Üf\u000B¾î\u0093\u0093"));
											pendingSpace = false;
										}
										else
										{
											builder.Append(' ');
											pendingSpace = true;
										}
									}
									else
									{
										// Characters covered by a token of this kind are written
										// without encoding, while all others are HTML-encoded. The
										// very first entry is preceded by an extra string.
										if (__xxx___xxx_xx___xx_x__._x__xx___xxxx__xxxx__x_(_x_x_xxxx_xxx_x_xxx____x.___x_x__xx_xx____x_____x, character._xx___xx_xxxx_x_xxx_x__x, tokens))
										{
											builder.Append(character._xxx_xxx_x_x__x__xxx___.ToString());
										}
										else
										{
											if (i == 0)
											{
												builder.Append(___x__x_xx_x_xx__x_xx("\u0019_C[/h<\"$\u0008\u000EO[äîýåðÂÓ\u008B\u0098Ö¨¡½µ\u0087ÒÐ\u0081\u009Bty}xCE\u001DVR,+=`A\n\0\u0002\tëæ©»\u009E", "\u008B\u0019N2RË)"));
											}
											builder.Append(HttpUtility.HtmlEncode(character._xxx_xxx_x_x__x__xxx___.ToString()));
										}
										pendingSpace = false;
									}
									wroteContent = true;
								}
								// A non-rule line that wrote no content still gets a filler
								// string, so the element is not empty.
								if (!wroteContent && kind != __xx_____x____xx_x_x_xxx.HR)
								{
									builder.Append(___x__x_xx_x_xx__x_xx("+|W\u0003\r", "g3Ò©\u0008Û\u00A0£;\u0015éÏ"));
								}
								builder.Append(string.Concat(___x__x_xx_x_xx__x_xx("µ¿", ""), tag, ___x__x_xx_x_xx__x_xx("F", ""), suffix));
								builder.Append(______xxxx_x_xx__x____x);
							}
							// previousKind is updated only here, so blank lines, whole-line
							// replacements and blocks never change it.
							previousKind = kind;
						}
					}
				}
				// Closes a code run that reaches the end of the range; without this the
				// code-opening string written earlier would stay unmatched.
				if (previousKind == __xx_____x____xx_x_x_xxx.Code)
				{
					builder.Append(___x__x_xx_x_xx__x_xx("ÌØ\u009Ao{*'\rYBR\0", "\r¸8ò\u008Fëß\u008F,Ô"));
				}
				if (_xx_xxxxx_____xx_______x != null && !markerWritten)
				{
					_xx___x__x_xxx_xx_xx__._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(___x__x_xx_x_xx__x_xx("", "l`\u0005\u0099®Éý"), $"{_xx_xxxxx_____xx_______x}"), Array.Empty<object>()), 3076);
				}
				if (!_x_x__xx_x_x_xx_______x)
				{
					// The value produced by the first Replace is itself searched for by the third,
					// so the order of this chain determines the result. The last two calls resolve
					// the placeholders inserted near the top of the loop.
					return builder.ToString().Replace(_xx_x_x__xx__xx___xx_xx_, ___x___xxxxx_x_xx_x_x).Replace(___xxxxx_x__x_xxxxxx_x_x, __x____xxxx__x_x_xxxx__).Replace(___x___xxxxx_x_xx_x_x, __xxx__x__x__x___xx_____)
						.Replace(_____xx__xx___xx_xx, ___x__x_xx_x_xx__x_xx("h9\u0010FN", ""))
						.Replace(_x_x__xxxxx__xxxxx______, ___x__x_xx_x_xx__x_xx("8xbxN\u0007MY]09lz+\u0007\u000FVE¾¦ãçÿË\u0092", ""));
				}
				return builder.ToString();
			}
		}
	}
}
