/*
 * Turns paragraphs of character runs into marked-up text and reshapes paragraph lists around up to
 * three marker characters. _xxxxxxx____x____x_x__x_ writes a paragraph's prefixes and then walks
 * its characters plus one trailing sentinel. At each step it closes spans that ended, opens spans
 * that begin, and writes the character itself. It also reports where each of three marker kinds
 * landed in the output. ____x___xxx_xxxxx_xxxxx drops the content between the first and third
 * marker and gathers every marker into one paragraph, while __x___xxxx_xx__x_x____ keeps only that
 * span. Both count markers only in paragraphs with __xx_x__x___x_xxxx__x_x_ set.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
	public partial class __x___xx_xxxxx_xx___xx
	{
		/// <summary>
		/// Each out value is set to the builder length just after a marker of the matching kind is
		/// written. It stays null when the paragraph has no marker of that kind.
		/// </summary>
		private string _xxxxxxx____x____x_x__x_(_x_xx__x_xx____xxxx_xx paragraph, out int? firstMarkerPosition, out int? secondMarkerPosition, out int? thirdMarkerPosition)
		{
			// Out parameters must be assigned on every path, so they are cleared before anything
			// is written.
			thirdMarkerPosition = null;
			secondMarkerPosition = null;
			firstMarkerPosition = null;
			StringBuilder builder = new StringBuilder();
			string previousLink;
			_ = paragraph.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___;
			// The prefix goes in a fixed order: one string per count, the text for the non-default
			// value, tabs, heading marks, a flag string, a list marker, then a number.
			for (int i = 0; i < paragraph.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx; i++)
			{
				builder.Append(__x__xx__x___x_xx__xxx("ZK", ""));
			}

			if (paragraph.__xxxxx_x___x__xxx_xx__x._x_x___xxx__xx__x_xx_x__ != _xxxx_x____xxx___xx.Default && paragraph.__xxxxx_x___x__xxx_xx__x._x_x___xxx__xx__x_xx_x__ != _xxx__xx__xxx__xxxxx__xx.__xx_xxxxx___xx_x_xx__x_)
			{
				builder.Append(_x____xx____x_xxx_xx_x.__xxxx____xx________x__x(paragraph.__xxxxx_x___x__xxx_xx__x._x_x___xxx__xx__x_xx_x__));
			}

			if (paragraph.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x != 0)
			{
				builder.Append(new string('\t', paragraph.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x));
			}

			// For example, a level that casts to 2 writes "## ". Level 0 and the excluded member
			// write no heading marks.
			if ((int)paragraph.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ != 0 && paragraph.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ != __xxxxxx_x_xx_xxx_x_xxx_._xx__xx__xx__xxx_x_xxxx)
			{
				builder.Append(new string('#', (int)paragraph.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____));
				builder.Append(' ');
			}

			if (paragraph.__xxxxx_x___x__xxx_xx__x._xxx___x_xx__x_xxx_xxx__)
			{
				builder.Append(__x__xx__x___x_xx__xxx("mn", "Ë¥%°«\u009C\u0093ëì]×zØ'Æ[ü"));
			}

			// Only the two list kinds tested here write a marker; any other kind adds nothing.
			if (paragraph.__xxxxx_x___x__xxx_xx__x._xxxx___xx__x___x_xxxxx)
			{
				__xx_____x_________x__ listKind = paragraph.__xxxxx_x___x__xxx_xx__x.___xx__xx_x___x_x____x;
				if (listKind == __xx_____x_________x__._x__x___xx_xx__x_xxx_x_)
				{
					builder.Append(__x__xx__x___x_xx__xxx("ãï", "ê\u0099\u0087¼"));
				}
				else if (listKind == __xx_____x_________x__._x___x__xx__x__xx___x_x_)
				{
					builder.Append(__x__xx__x___x_xx__xxx("\0\u0014", "\u000F(u\u0080T"));
				}
			}

			if (paragraph.__xxxxx_x___x__xxx_xx__x._xxxx____x___xx_xxxx_x_x)
			{
				builder.Append(@$"{paragraph.__xxxxx_x___x__xxx_xx__x._x_x_x__xx__x__x__xx_x__}" + __x__xx__x___x_xx__xxx("(-", ""));
			}
			// These hold the span state of the character written last. Null or SKColor.Empty means
			// that span is not open.
			previousLink = "";
			SKColor previousTextColor = SKColor.Empty;
			SKColor previousHighlightColor = SKColor.Empty;
			string previousMarkup = null;
			string previousAnnotation = null;
			_xxxxxxx____xx__ previous = new _xxxxxxx____xx__();

			// The loop runs one step past the last character so that spans still open at the end
			// are closed. On that final step the current character is a newly constructed sentinel
			// instance.
			for (int index = 0; index < paragraph.___xxxx_xx_xxx_x_x____xx.Count + 1; index++)
			{
				_xxxxxxx____xx__ character = (index < paragraph.___xxxx_xx_xxx_x_x____xx.Count) ? paragraph.___xxxx_xx_xxx_x_x____xx[index] : new _xxxxxxx____xx__();
				bool isSpace = character._____x_x_xx_x__x__xxxx == ' ';

				_xxxxxxx____xx__ next;
				// next is null for the last real character and for the sentinel, which turns off
				// the space-bridging rule at the paragraph's end.
				if (index < (paragraph.___xxxx_xx_xxx_x_x____xx.Count - 1))
				{
					next = paragraph.___xxxx_xx_xxx_x_x____xx[index + 1];
				}
				else
				{
					next = null;
				}

				// Closers are written in the reverse of the order openers are written further
				// down, so nested spans close innermost first. For example, a link opened after a
				// color span is closed before that color span.
				if (!character.__x_x__xxxxx_x__xxxxx__ && previous.__x_x__xxxxx_x__xxxxx__)
				{
					builder.Append(previous._x_xxx_xxx_xxxx_xxx__xxx);
				}

				if (!character.__x_______x__xxx_xxx_ && previous.__x_______x__xxx_xxx_)
				{
					builder.Append(__x_xxxxx_x_xxxxx__xx__);
				}

				// An empty link counts as no link. The closer embeds the ending span's link value
				// taken from previous.
				if (character.__xxx_xxx_x__xxx_______x != previousLink && !string.IsNullOrEmpty(previousLink))
				{
					builder.Append(
						__x__xx__x___x_xx__xxx("ê\u0096", "\u0012\u008F\"ó|îh\n") +
						previous.__xxx_xxx_x__xxx_______x +
						__x__xx__x___x_xx__xxx("R", "")
					);
				}

				// Annotation, highlight, text color and markup closers embed the stored previous
				// value. A change from one non-empty value to another closes the old span here and
				// opens the new one below.
				if (character._x___xx____x_x_xx____x_ != previousAnnotation && previousAnnotation != null)
				{
					builder.Append(
						__x__xx__x___x_xx__xxx("", ";Ý|º\u008DßºÚEÓ8") + previousAnnotation +
						__x__xx__x___x_xx__xxx("~JP\u000CB", "\u0007%Ná\u0012RýT")
					);
				}

				// Colors are turned into text by the WelreLio helper before being embedded.
				if (character._xx_xxxx___xxxxxxxx___x_ != previousHighlightColor && previousHighlightColor != SKColor.Empty)
				{
					builder.Append(
						__x__xx__x___x_xx__xxx("", "õ}\u0014Qý\u0091þ") + WelreLio.__xxxxxxx______xx_xx__xx.__x_xxxxxxxx_xx_xx___x_x.__x__x_x____x____x__x___(previousHighlightColor) +
						__x__xx__x___x_xx__xxx("ª¦¬à\u009E", "Í\u0090Î[ò\u0089Qð")
					);
				}
				
				if (character._xx_xx_xxxxx__x___x__x_x != previousTextColor && previousTextColor != SKColor.Empty)
				{
					builder.Append(
						__x__xx__x___x_xx__xxx(".3Q]I[[xn05\r\u0007\u001DL", "ì=Ü\r|Ö7") + WelreLio.__xxxxxxx______xx_xx__xx.__x_xxxxxxxx_xx_xx___x_x.__x__x_x____x____x__x___(previousTextColor) +
						__x__xx__x___x_xx__xxx("öòØ\u0094Ê", "î5GivÖ#¿ @")
					);
				}

				if (character._x___xx__x__xx_x_x_x__x != previousMarkup && previousMarkup != null)
				{
					builder.Append(
						__x__xx__x___x_xx__xxx("", "") + previousMarkup +
						__x__xx__x___x_xx__xxx("", "ÁíY\u009BLÖ")
					);
				}

				// These two closers are skipped while the current character is a space. They are
				// checked only on a non-space character that holds a value or is a marker, or on
				// the sentinel step.
				if (!isSpace && (character._____x_x_xx_x__x__xxxx.HasValue || character._xx____xxx______x_x || index == paragraph.___xxxx_xx_xxx_x_x____xx.Count))
				{
					if (!character._xxx_x_xx_x__x__x___x && previous._xxx_x_xx_x__x__x___x)
					{
						builder.Append(_xxxxxxxx_xxxxx__x_x_xxx);
					}
				}

				if (!isSpace && (character._____x_x_xx_x__x__xxxx.HasValue || character._xx____xxx______x_x || index == paragraph.___xxxx_xx_xxx_x_x____xx.Count))
				{
					if (!character.___x___x__x_x_x___xx_x_ && previous.___x___x__x_x_x___xx_x_)
					{
						builder.Append(_x_x_x____xx_xxxxx_xx_xx);
					}
				}

				// For these four flags, a space whose next character matches previous inherits
				// previous's value, so the span is neither closed nor reopened around it. This
				// changes the paragraph's own character object. Example: flag true on 'a', false
				// on ' ', true on 'b' sets the space to true, and the run continues.
				if (!character._x_x_x_xxxx___xx____xxx && previous._x_x_x_xxxx___xx____xxx)
				{
					if (isSpace && next != null && previous._x_x_x_xxxx___xx____xxx == next._x_x_x_xxxx___xx____xxx)
					{
						character._x_x_x_xxxx___xx____xxx = previous._x_x_x_xxxx___xx____xxx;
					}
					else if (character._x_x_x_xxxx___xx____xxx)
					{
						builder.Append(_______xx_x_xxx_x___x__);
					}
					else
					{
						builder.Append(_xx_xx__x_x__x_xxxxxxxx_);
					}
				}

				if (!character._x__xx_x_xxxx_x____xxx && previous._x__xx_x_xxxx_x____xxx)
				{
					if (isSpace && next != null && previous._x__xx_x_xxxx_x____xxx == next._x__xx_x_xxxx_x____xxx)
					{
						character._x__xx_x_xxxx_x____xxx = previous._x__xx_x_xxxx_x____xxx;
					}
					else if (character._x__xx_x_xxxx_x____xxx)
					{
						builder.Append(_xxx__xx_x_xxx_____xx_x_);
					}
					else
					{
						builder.Append(____x_x_x__x_____x___);
					}
				}

				if (!character._x___xx___x_x_x__xx_xx__ && previous._x___xx___x_x_x__xx_xx__)
				{
					if (isSpace && next != null && previous._x___xx___x_x_x__xx_xx__ == next._x___xx___x_x_x__xx_xx__)
					{
						character._x___xx___x_x_x__xx_xx__ = previous._x___xx___x_x_x__xx_xx__;
					}
					else if (_______x_x_xx_xxxxx__._x_xx___xx_x_x__xxxxx__x)
					{
						builder.Append(__xxx____xx__x____xx_xxx);
					}
					else
					{
						builder.Append(_xx___xxxx__xxx__x__x_);
					}
				}

				// This flag writes the same marker text when it closes and when it opens.
				if (!character._x___xx_xx_xxxx__x___xx && previous._x___xx_xx_xxxx__x___xx)
				{
					if (isSpace && next != null && previous._x___xx_xx_xxxx__x___xx == next._x___xx_xx_xxxx__x___xx)
					{
						character._x___xx_xx_xxxx__x___xx = previous._x___xx_xx_xxxx__x___xx;
					}
					else
					{
						builder.Append(_x__xxx_x_xxx_x____xxx_x);
					}
				}

				// Openers begin here, after every closer, so a changed state always closes its old
				// span before opening the new one.
				if (character._x___xx_xx_xxxx__x___xx && !previous._x___xx_xx_xxxx__x___xx)
				{
					if (isSpace && next != null && previous._x___xx_xx_xxxx__x___xx == next._x___xx_xx_xxxx__x___xx)
					{
						character._x___xx_xx_xxxx__x___xx = previous._x___xx_xx_xxxx__x___xx;
					}
					else
					{
						builder.Append(_x__xxx_x_xxx_x____xxx_x);
					}
				}

				if (character._x___xx___x_x_x__xx_xx__ && !previous._x___xx___x_x_x__xx_xx__)
				{
					if (isSpace && next != null && previous._x___xx___x_x_x__xx_xx__ == next._x___xx___x_x_x__xx_xx__)
					{
						character._x___xx___x_x_x__xx_xx__ = previous._x___xx___x_x_x__xx_xx__;
					}
					else if (_______x_x_xx_xxxxx__._x_xx___xx_x_x__xxxxx__x)
					{
						builder.Append(__xxx____xx__x____xx_xxx);
					}
					else
					{
						builder.Append(_xx___xxxx__xxx__x__x_);
					}
				}

				if (character._x__xx_x_xxxx_x____xxx && !previous._x__xx_x_xxxx_x____xxx)
				{
					if (isSpace && next != null && previous._x__xx_x_xxxx_x____xxx == next._x__xx_x_xxxx_x____xxx)
					{
						character._x__xx_x_xxxx_x____xxx = previous._x__xx_x_xxxx_x____xxx;
					}
					else if (character._x__xx_x_xxxx_x____xxx)
					{
						builder.Append(_xxx__xx_x_xxx_____xx_x_);
					}
					else
					{
						builder.Append(____x_x_x__x_____x___);
					}
				}

				if (character._x_x_x_xxxx___xx____xxx && !previous._x_x_x_xxxx___xx____xxx)
				{
					if (isSpace && next != null && previous._x_x_x_xxxx___xx____xxx == next._x_x_x_xxxx___xx____xxx)
					{
						character._x_x_x_xxxx___xx____xxx = previous._x_x_x_xxxx___xx____xxx;
					}
					else if (character._x_x_x_xxxx___xx____xxx)
					{
						builder.Append(_______xx_x_xxx_x___x__);
					}
					else
					{
						builder.Append(_xx_xx__x_x__x_xxxxxxxx_);
					}
				}

				// Openers for these two flags are written only before a non-space character that
				// holds a value or is a marker, never on the sentinel step.
				if (!isSpace && (character._____x_x_xx_x__x__xxxx.HasValue || character._xx____xxx______x_x))
				{
					if (character.___x___x__x_x_x___xx_x_ && !previous.___x___x__x_x_x___xx_x_)
					{
						builder.Append(_x_x_x____xx_xxxxx_xx_xx);
					}
				}

				if (!isSpace && (character._____x_x_xx_x__x__xxxx.HasValue || character._xx____xxx______x_x))
				{
					if (character._xxx_x_xx_x__x__x___x && !previous._xxx_x_xx_x__x__x___x)
					{
						builder.Append(_xxxxxxxx_xxxxx__x_x_xxx);
					}
				}

				// Markup, color, highlight and annotation openers are fixed strings. Their values
				// are written only by the closers above.
				if (character._x___xx__x__xx_x_x_x__x != previousMarkup && character._x___xx__x__xx_x_x_x__x != null)
				{
					builder.Append(__x__xx__x___x_xx__xxx("\"d", ""));
				}

				if (character._xx_xx_xxxxx__x___x__x_x != previousTextColor && character._xx_xx_xxxxx__x___x__x_x != SKColor.Empty)
				{
					builder.Append(__x__xx__x___x_xx__xxx("y1", ""));
				}

				if (character._xx_xxxx___xxxxxxxx___x_ != previousHighlightColor && character._xx_xxxx___xxxxxxxx___x_ != SKColor.Empty)
				{
					builder.Append(__x__xx__x___x_xx__xxx("i!", ""));
				}

				if (character._x___xx____x_x_xx____x_ != previousAnnotation && character._x___xx____x_x_xx____x_ != null)
				{
					builder.Append(__x__xx__x___x_xx__xxx("ðª", ""));
				}

				if (character.__xxx_xxx_x__xxx_______x != previousLink && !string.IsNullOrEmpty(character.__xxx_xxx_x__xxx_______x))
				{
					builder.Append('[');
				}

				if (character.__x_______x__xxx_xxx_ && !previous.__x_______x__xxx_xxx_)
				{
					builder.Append(__x_xxxxx_x_xxxxx__xx__);
				}

				if (character.__x_x__xxxxx_x__xxxxx__ && !previous.__x_x__xxxxx_x__xxxxx__)
				{
					builder.Append(character._x_xxx_xxx_xxxx_xxx__xxx);
				}

				// If the object's text starts with the constant, it is parsed and only a non-empty
				// Expression is written, wrapped. Otherwise both text fields are written between
				// fixed separators.
				if (character.__x_xxxx_______x_x__x)
				{
					if (character._xxxxx_xx_x_____x.Value._x_xxx___xx__xx_xx.StartsWith(_x_xx__xxxx_xxx_x_xx___x.__x_x___xx_____x_x__xxxx))
					{
						___xx__xxxxx_xx_xx___xx_ formula = ___xx__xxxxx_xx_xx___xx_.____x__xxx__xx_x_x_xx(character._xxxxx_xx_x_____x.Value._x_xxx___xx__xx_xx);
						if (formula.Expression.Length > 0)
						{
							builder.Append(
								__x__xx__x___x_xx__xxx("ÕÜ", "&\u0090Zàµ\\") + formula.Expression +
								__x__xx__x___x_xx__xxx("\0\u000F", "çâa÷<U#XI\u0096t")
							);
						}
					}
					else
					{
						builder.Append(
							__x__xx__x___x_xx__xxx("ç\u0096", "HA}¿qÍh") + character._xxxxx_xx_x_____x.Value.____x_xxxx_x__x_x____x_x +
							__x__xx__x___x_xx__xxx("^\"", "LôD}") + character._xxxxx_xx_x_____x.Value._x_xxx___xx__xx_xx +
							__x__xx__x___x_xx__xxx("$", "")
						);
					}
				}

				if (character._xxxx__xx___x_xxx_xx____)
				{
					builder.Append(character._xxxxxx__xx_x_x_x_x____);
				}

				if (character._x__xxx_xxx_xx_x_x_xxx)
				{
					builder.Append(__x__xx__x___x_xx__xxx("p1(_", ""));
				}

				if (character.__xxxxx___xxx__x_xx__)
				{
					builder.Append(_x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__);
				}

				if (character._x_xx_x____x_xx__xxxx___)
				{
					builder.Append(__x__xx__x___x_xx__xxx("2\u000B\0", "Í\u0016\u0010+fÖ"));
				}

				if (character._____x_xxx_x____xxx_)
				{
					builder.Append(__x__xx__x___x_xx__xxx("", "ö¡\u0013ÄÃWF="));
				}

				if (character._xxx_xxx__xx___x_x__xx_)
				{
					builder.Append(__x__xx__x___x_xx__xxx("fmt", "8xaóI¿"));
				}

				// The backslash is added only outside the span toggled by __x_______x__xxx_xxx_.
				if (character._x_xx__x__xx_x__xx_x_xxx && !character.__x_______x__xxx_xxx_)
				{
					builder.Append('\\');
				}

				// Must be last
				if (character._____x_x_xx_x__x__xxxx.HasValue)
				{
					builder.Append(character._____x_x_xx_x__x__xxxx.Value);
				}

				// The position is read after the marker's own value, if any, has been appended, so
				// it points just past it. A later marker of the same kind overwrites an earlier
				// position.
				if (character._xx____xxx______x_x)
				{
					switch (character._xx_xxxx____xx_x_____x)
					{
						case _xx__x__xx__x_xx_xx__x.___x_xxx__xx_xxxx__xx_:
							{
								firstMarkerPosition = builder.Length;
							}
							break;
						case _xx__x__xx__x_xx_xx__x.__x___x_x_x_xx_x_x_x____:
							{
								secondMarkerPosition = builder.Length;
							}
							break;
						case _xx__x__xx__x_xx_xx__x._____x____xx__x_xxxx_x:
							{
								thirdMarkerPosition = builder.Length;
							}
							break;
					}
				}

				// State is saved only after the space-bridging rule may have changed the
				// character's flags, so the next step compares against the adjusted values.
				previousLink = character.__xxx_xxx_x__xxx_______x;
				previousAnnotation = character._x___xx____x_x_xx____x_;
				previousMarkup = character._x___xx__x__xx_x_x_x__x;
				previousHighlightColor = character._xx_xxxx___xxxxxxxx___x_;
				previousTextColor = character._xx_xx_xxxxx__x___x__x_x;

				previous = character;
			}
			return builder.ToString();
		}
		/// <summary>
		/// At least one paragraph must have __xx_x__x___x_xxxx__x_x_ set. Otherwise FirstOrDefault
		/// and LastOrDefault return null and the index lookups throw NullReferenceException. Each
		/// index is -1 when its paragraph has no marker, and both out paragraphs may be the same
		/// one.
		/// </summary>
		private void __x__xx__xxx__x__x______(List<_x_xx__x_xx____xxxx_xx> paragraphs, out _x_xx__x_xx____xxxx_xx firstTable, out _x_xx__x_xx____xxxx_xx lastTable, out int firstMarkerIndex, out int lastMarkerIndex)
		{
			firstTable = paragraphs.FirstOrDefault(paragraph => paragraph.__xx_x__x___x_xxxx__x_x_);
			firstMarkerIndex = firstTable.___xxxx_xx_xxx_x_x____xx.FindIndex(character => character._xx____xxx______x_x);
			lastTable = paragraphs.LastOrDefault(paragraph => paragraph.__xx_x__x___x_xxxx__x_x_);
			lastMarkerIndex = lastTable.___xxxx_xx_xxx_x_x____xx.FindLastIndex(character => character._xx____xxx______x_x);
		}

		/// <summary>
		/// Returns new paragraph copies. markerCount counts marker characters across flagged
		/// paragraphs in list order and is never reset.
		/// </summary>
		private List<_x_xx__x_xx____xxxx_xx> ____x___xxx_xxxxx_xxxxx(
			List<_x_xx__x_xx____xxxx_xx> paragraphs
		)
		{
			List<_x_xx__x_xx____xxxx_xx> result = new List<_x_xx__x_xx____xxxx_xx>();
			int markerCount = 0;
			_x_xx__x_xx____xxxx_xx markerParagraph = null;

			foreach (_x_xx__x_xx____xxxx_xx paragraph in paragraphs)
			{
				if (!paragraph.__xx_x__x___x_xxxx__x_x_)
				{
					// Unflagged paragraphs are kept only before the first marker or after exactly
					// three. Any other count, including more than three, drops them. For example,
					// with markers in paragraphs 2 and 5, unflagged paragraphs 3 and 4 are
					// skipped.
					if (markerCount == 0 || markerCount == 3)
					{
						_x_xx__x_xx____xxxx_xx copy = new _x_xx__x_xx____xxxx_xx(
							new ___xx__x__xxx_____xx___(paragraph.__xxxxx_x___x__xxx_xx__x),
							paragraph.__xxxx____xx_xxx_x__xxx
						);
						result.Add(copy);
						copy.__x___x__x__xx__xxx_x__x(0, paragraph.___xxxx_xx_xxx_x_x____xx);
					}
					else if (markerCount > 0)
					{
						continue;
					}
				}
				else
				{
					_x_xx__x_xx____xxxx_xx tableCopy = new _x_xx__x_xx____xxxx_xx(
						new ___xx__x__xxx_____xx___(paragraph.__xxxxx_x___x__xxx_xx__x),
						paragraph.__xxxx____xx_xxx_x__xxx
					);
					foreach (_xxxxxxx____xx__ character in paragraph.___xxxx_xx_xxx_x_x____xx)
					{
						if (character._xx____xxx______x_x)
						{
							markerCount++;

							// This lookup runs before markerParagraph is set, so for the first
							// marker it yields null and is then replaced by the marker itself.
							_xxxxxxx____xx__ firstMarker = markerParagraph?.___xxxx_xx_xxx_x_x____xx.FirstOrDefault(item => item._xx____xxx______x_x);

							if (markerCount == 1)
							{
								firstMarker = character;
								markerParagraph = tableCopy;
								tableCopy.____xxx____xx_xx_____x_(character);
							}
							else
							{
								// Later markers receive the first marker and are moved into the
								// paragraph holding it, so all markers end up together even when
								// they were in different paragraphs.
								character.__xx__x_x_x____x___xx__x(firstMarker);
								markerParagraph.____xxx____xx_xx_____x_(character);
							}
						}
						else if (markerCount == 0 || markerCount == 3)
						{
							// Characters before any marker stay in this copy, and characters
							// between markers are dropped. After the third marker they join the
							// gathering paragraph, except those with _xxx_xxx__xx___x_x__xx_ set.
							if (markerCount == 0)
							{
								tableCopy.____xxx____xx_xx_____x_(character);
							}
							else if (!character._xxx_xxx__xx___x_x__xx_)
							{
								markerParagraph.____xxx____xx_xx_____x_(character);
							}
						}
						else
						{
							// Ignore the line
						}
					}

					// A copy left with no characters, because all were moved or dropped, is not
					// added.
					if (tableCopy.___xxxx_xx_xxx_x_x____xx.Count > 0)
					{
						if (
							paragraphs[0].__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ is not 0 and not __xxxxxx_x_xx_xxx_x_xxx_._xx__xx__xx__xxx_x_xxxx &&
							tableCopy.___xxxx_xx_xxx_x_x____xx.First()._xx____xxx______x_x &&
							tableCopy.___xx____x_x__xx___x_xx_ &&
							result.Count == 0
						)
						{
							// Only promote headers that don't have previous content
							tableCopy.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ = __xxxxxx_x_xx_xxx_x_xxx_._xxxx__xxxx__x_x_x__xx;
						}
						result.Add(tableCopy);
					}
				}
			}
			// When an odd number of input paragraphs contain a character with
			// _xxx_xxx__xx___x_x__xx_ set, one paragraph holding a single such character is
			// appended, so three become four. Last throws InvalidOperationException if result is
			// empty.
			if (paragraphs.Where(
				paragraph => paragraph.___xxxx_xx_xxx_x_x____xx.Any(
					character => character._xxx_xxx__xx___x_x__xx_
				)
			).Count() % 2 != 0)
			{
				_x_xx__x_xx____xxxx_xx closingParagraph = new _x_xx__x_xx____xxxx_xx(
					new ___xx__x__xxx_____xx___(),
					result.Last().__xxxx____xx_xxx_x__xxx + 1
				);
				// Intended to be part of a table (given the "---" separator), so don't display it.
				_xxxxxxx____xx__ hiddenCharacter = new _xxxxxxx____xx__();
				hiddenCharacter._xxx_xxx__xx___x_x__xx_ = true;
				closingParagraph.____xxx____xx_xx_____x_(hiddenCharacter);
				result.Add(closingParagraph);
				// An empty paragraph is added only when the static check on the position after the
				// last input paragraph returns true.
				if (_x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(_xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(paragraphs.Last().__xxxx____xx_xxx_x__xxx + 1)))
				{
					_x_xx__x_xx____xxxx_xx emptyParagraph = new _x_xx__x_xx____xxxx_xx(
						new ___xx__x__xxx_____xx___(),
						result.Last().__xxxx____xx_xxx_x__xxx + 1
					);
					result.Add(emptyParagraph);
				}
			}
			return result;
		}
		/// <summary>
		/// Returns copies of the content from the first marker up to the third, with the markers
		/// themselves only when includeMarkers is true. With fewer than three markers, everything
		/// after the first is kept to the end of the list.
		/// </summary>
		internal List<_x_xx__x_xx____xxxx_xx> __x___xxxx_xx__x_x____(
			List<_x_xx__x_xx____xxxx_xx> paragraphs,
			bool includeMarkers = false
		)
		{
			List<_x_xx__x_xx____xxxx_xx> result = new List<_x_xx__x_xx____xxxx_xx>();
			int markerCount = 0;

			foreach (_x_xx__x_xx____xxxx_xx paragraph in paragraphs)
			{
				// Before the first marker, only flagged paragraphs are copied. Each gets an entry
				// even if it ends up empty because all its characters come before the marker.
				if (paragraph.__xx_x__x___x_xxxx__x_x_ || markerCount != 0)
				{
					_x_xx__x_xx____xxxx_xx copy = new _x_xx__x_xx____xxxx_xx(
						new ___xx__x__xxx_____xx___(paragraph.__xxxxx_x___x__xxx_xx__x),
						paragraph.__xxxx____xx_xxx_x__xxx
					);
					result.Add(copy);
					if (!paragraph.__xx_x__x___x_xxxx__x_x_)
					{
						if (markerCount > 0)
						{
							copy.__x___x__x__xx__xxx_x__x(0, paragraph.___xxxx_xx_xxx_x_x____xx);
						}
						else
						{
							throw new Exception();
						}
					}
					else
					{
						foreach (_xxxxxxx____xx__ character in paragraph.___xxxx_xx_xxx_x_x____xx)
						{
							if (character._xx____xxx______x_x)
							{
								markerCount++;
								if (includeMarkers)
								{
									copy.____xxx____xx_xx_____x_(character);
								}
								// Stopping at the third marker ends this character loop, and the
								// check after the loop ends the paragraph loop, so nothing later
								// is included.
								if (markerCount == 3)
								{
									break;
								}
							}
							else if (markerCount > 0)
							{
								copy.____xxx____xx_xx_____x_(character);
							}
						}
					}
					if (markerCount == 3)
					{
						break;
					}
				}
			}

			return result;
		}
	}
}
