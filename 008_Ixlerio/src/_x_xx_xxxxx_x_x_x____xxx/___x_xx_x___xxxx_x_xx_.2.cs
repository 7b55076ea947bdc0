/*
 * Handles the row-level objects and links of a sheet whose rows are each split into groups of
 * items. A refresh pass runs over a row range, and a hit-test asks the items at a position for a
 * result. Links are read, edited, checked and inserted in two ways: first by scanning the row's
 * text for link matches, then by falling back to the spans of the row's items. Every per-row
 * lookup goes through the same group-lookup field, and every string literal first passes through
 * the private XOR decoder. Dispose removes the event handlers and releases the registrations,
 * while the geometry queries are passed straight to a layout field.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using Ixlerio._x__xxxxxx__x__x_xxxx__;

namespace Ixlerio._x_xx_xxxxx_x_x_x____xxx
{
	public partial class ___x_xx_x___xxxx_x_xx_ : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Does nothing unless the flag is set and the context field is present. For each row in
		/// the range that passes the row test, items whose flag is false are asked to update. The
		/// row refresh runs once per group in which at least one item reported a change, so a row
		/// can be refreshed more than once.
		/// </summary>
		private void _x_x__xxxxxxxx__x_xxx__()
		{
			if (!_xx__x__xxxx_xx__xxx_x_x || _xxxxx_xxxx_xxxxxx_x_x == null)
			{
				return;
			}
			__xx______x_xxxxx_xxx__x(out var firstRow, out var lastRow);
			for (int row = firstRow; row <= lastRow; row++)
			{
				if (!_xxx_x___xx_x____x_x_x._x_xxxx__xx_______x_____(row))
				{
					continue;
				}
				List<_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___>>? groups = ____xx_xx____xxx_x_____x.__xxxxx__xx_x_xxxxx__x__(row, true);
				if (groups == null)
				{
					continue;
				}
				foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> group in groups)
				{
					bool changed = false;
					foreach (_xx_x________xx_xxxx___ item in group)
					{
						if (!item.__xx_xxx_xx_x_____x_x__)
						{
							// This uses |= instead of || so that every eligible item in the group
							// is still called after an earlier one has returned true.
							changed |= item._x__x___x_xx__x__xxxx_x(_xxxxx_xxxx_xxxxxx_x_x, __x_______xxx_x____xxxxx, false);
						}
					}
					if (changed)
					{
						_x___xx_x_x_x_x__x_x__(row, false, 0f);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the sheet flag is off, the context is missing, the row has no groups,
		/// or no group yields a result. Empty groups are skipped. When the position test passes,
		/// items are tried in order and the first non-null answer wins. Otherwise only the group's
		/// first item is asked.
		/// </summary>
		internal __x_xx_xx_xx_xx_x_xx_ _x__xx_xx_______xxx_x__(__x_xxxxx__x_xx__xxx position)
		{
			if (!_xx__x__xxxx_xx__xxx_x_x || _xxxxx_xxxx_xxxxxx_x_x == null)
			{
				return null;
			}
			List<_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___>>? groups = ____xx_xx____xxx_x_____x.__xxxxx__xx_x_xxxxx__x__(position._xx___xxx__xxxxxxxx_x___, true);
			if (groups != null)
			{
				foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> group in groups)
				{
					if (group._xxx_xx__x__x____xx_ <= 0)
					{
						continue;
					}
					// The result is reset for each group, so a null from one group never hides a
					// later group's answer.
					__x_xx_xx_xx_xx_x_xx_ result = null;
					if (_xxx_x___xx_x____x_x_x._x__x_xx_xx____x__x__xx_(position, position))
					{
						foreach (object entry in group)
						{
							result = ((_xx_x________xx_xxxx___)entry)._x___x_____xx_xx___xxx_x(position);
							if (result != null)
							{
								return result;
							}
						}
					}
					else
					{
						result = group[0]._x___x_____xx_xx___xxx_x(position);
					}
					if (result != null)
					{
						return result;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first item, in enumeration order, whose position is at or after the given
		/// one. It throws with the position in the message if no group holds such an item, so
		/// callers get an item or an exception, never null.
		/// </summary>
		private _xx_x________xx_xxxx___ _x___xx_____xxxxxxxxx(__x_xxxxx__x_xx__xxx position)
		{
			foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> group in _x___xxx__xx_xx_xx_xxxx(position._xx___xxx__xxxxxxxx_x___, _xxxx_xxxxxx_x_x__x__x_, -1))
			{
				foreach (_xx_x________xx_xxxx___ item in group)
				{
					if (item._x_xxxxxx__xx__xxxxx__x_ >= position)
					{
						return item;
					}
				}
			}
			throw new Exception(_xxx___xx__x_x___x_xxxx_("", "D\f\u008a%¹\t\u0087´äs") + $"{position}");
		}

		/// <summary>
		/// Two passes are made. The first looks for a text link covering the offset. Only if it
		/// finds neither a target nor a text does the second look at item spans, and in that case
		/// fromObject becomes true. In both passes the last match wins because each match
		/// overwrites the earlier one. When nothing is found, every output is null except
		/// fromObject, which stays false.
		/// </summary>
		public void _x_xx_x____xxxxxx_x_x_x(__x_xxxxx__x_xx__xxx position, out string linkTarget, out string linkText, out __x_xxxxx__x_xx__xxx linkStart, out __x_xxxxx__x_xx__xxx linkEnd, out bool fromObject)
		{
			fromObject = false;
			if (position == null)
			{
				// A null position falls back to a shared default position, so the rest of the
				// method never dereferences null.
				position = _x_xxxxx_x__x____xx_x___.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x;
			}
			int offset = position.__x__x_xxxxxx__xx_x__xx;
			string foundTarget = null;
			string foundText = null;
			__x_xxxxx__x_xx__xxx foundStart = null;
			int length = 0;
			_x_x_xx_xx__xxx__xx_xxxx._xxx_x__x_x_xx__xx_xxx__(_xxx_x___xx_x____x_x_x._x_xx_xxx_x__x__x_xxx__(_xxx_x___xx_x____x_x_x.__x_xx_xx_xxxxxxxxxxx(position._xx___xxx__xxxxxxxx_x___), position._xx___xxx__xxxxxxxx_x___), delegate(_xxxx_____x_x_xxxx___x_.___x__xxxxxx_xxxxx_x_xx_ link)
			{
				// Both ends are inclusive. A link starting at 10 with length 4 matches offsets 10
				// through 14, so a caret just past the link still counts.
				if (link.___xxxxxx_xx___x_____x__ <= offset && link.___xxxxxx_xx___x_____x__ + link._xx_x_xx_xx__xxx_x__xx__ >= offset)
				{
					foundTarget = link._x__xxx_x_x___xxx__x_[1]._xx___x____x_xx_x_x_xxxx;
					foundText = link._x__xxx_x_x___xxx__x_[2]._xx___x____x_xx_x_x_xxxx;
					foundStart = new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, link.___xxxxxx_xx___x_____x__);
					length = link._xx_x_xx_xx__xxx_x__xx__;
				}
			});
			if (foundTarget == null && foundText == null)
			{
				List<_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___>>? groups = ____xx_xx____xxx_x_____x.__xxxxx__xx_x_xxxxx__x__(position._xx___xxx__xxxxxxxx_x___, true);
				if (groups != null)
				{
					foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> group in groups)
					{
						foreach (object entry in group)
						{
							foreach (_xx__x_____x__x__x__x span in ((_xx_x________xx_xxxx___)entry).____x___x__x_xxx_xxxx_xx())
							{
								if (span.____xx_x__xx___xx_x_x_ <= position && span.______xx_x__x_xx___x_x_x >= position && span._x_x_x__x____xxxx_x__x_)
								{
									foundText = span.___x____xxx__x_____x__xx;
									foundTarget = null;
									foundStart = span.____xx_x__xx___xx_x_x_;
									fromObject = true;
									// For text with one of the two prefixes, only the characters
									// after the first ':' count. A seven-character text with its
									// first ':' at index 2 gives length 4. Without a ':', IndexOf
									// gives -1, and the whole text is counted.
									if (foundText!.StartsWith(_xxx___xx__x_x___x_xxxx_("\u0080\u009eo0", "Yn\u0089£Zéõ\u0013+$")) || foundText!.StartsWith(_xxx___xx__x_x___x_xxxx_("þûÈÄÛÙ\u0087", "")))
									{
										length = foundText!.Substring(foundText!.IndexOf(':') + 1).Length;
									}
									else
									{
										length = foundText!.Length;
									}
								}
							}
						}
					}
				}
			}
			linkTarget = foundTarget;
			linkText = foundText;
			linkStart = foundStart;
			// The end is derived from the found start plus the length, so both outputs are null
			// together.
			linkEnd = ((foundStart == null) ? ((__x_xxxxx__x_xx__xxx)null) : __x_xxxxx__x_xx__xxx._xxxxxx___xxxx_x_x____x(foundStart, length));
		}

		/// <summary>
		/// A text link at the offset is edited in place, and only if its target or text actually
		/// changes. If there is no link, a matching item span is replaced by newText. A null
		/// newText means replace the whole link with newTarget, or, when no link exists, do
		/// nothing.
		/// </summary>
		public void ____xx__xx_xxxx__xxx___x(__x_xxxxx__x_xx__xxx position, string newTarget, string newText)
		{
			int offset = position.__x__x_xxxxxx__xx_x__xx;
			_xxxx_____x_x_xxxx___x_.___x__xxxxxx_xxxxx_x_xx_ found = null;
			_x_x_xx_xx__xxx__xx_xxxx._xxx_x__x_x_xx__xx_xxx__(_xxx_x___xx_x____x_x_x.__x_xx_xx_xxxxxxxxxxx(position._xx___xxx__xxxxxxxx_x___), delegate(_xxxx_____x_x_xxxx___x_.___x__xxxxxx_xxxxx_x_xx_ link)
			{
				if (link.___xxxxxx_xx___x_____x__ <= offset && link.___xxxxxx_xx___x_____x__ + link._xx_x_xx_xx__xxx_x__xx__ >= offset)
				{
					found = link;
				}
			});
			if (found != null)
			{
				if (found._x__xxx_x_x___xxx__x_[1]._xx___x____x_xx_x_x_xxxx != newTarget || found._x__xxx_x_x___xxx__x_[2]._xx___x____x_xx_x_x_xxxx != newText)
				{
					// This call is made before the replacements, and the second decoded-string
					// call after them, so both edits sit between the same pair of calls.
					__xx_xx__x__x__x_x_xx_x_(_xxx___xx__x_x___x_xxxx_("¦\u009esfp{zjDZP\u0003=", "3E\u001c`"), false);
					if (newText == null)
					{
						_x__x__xx_xx__x_xx_xxxx_(newTarget, new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found.___xxxxxx_xx___x_____x__), new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found.___xxxxxx_xx___x_____x__ + found._xx_x_xx_xx__xxx_x__xx__), out var replaced, false);
					}
					else
					{
						// Both ranges come from the link as it was read before any edit. Replacing
						// part 2 first keeps part 1's offsets valid if part 1 lies earlier in the
						// row.
						if (found._x__xxx_x_x___xxx__x_[2]._xx___x____x_xx_x_x_xxxx != newText)
						{
							_x__x__xx_xx__x_xx_xxxx_(newText, new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found._x__xxx_x_x___xxx__x_[2].____xxxx__x___xxxx____xx), new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found._x__xxx_x_x___xxx__x_[2].____xxxx__x___xxxx____xx + found._x__xxx_x_x___xxx__x_[2].__xx_x__xx__x_x_xx__x__), out var textReplaced, false);
						}
						if (found._x__xxx_x_x___xxx__x_[1]._xx___x____x_xx_x_x_xxxx != newTarget)
						{
							_x__x__xx_xx__x_xx_xxxx_(newTarget, new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found._x__xxx_x_x___xxx__x_[1].____xxxx__x___xxxx____xx), new __x_xxxxx__x_xx__xxx(position._xx___xxx__xxxxxxxx_x___, found._x__xxx_x_x___xxx__x_[1].____xxxx__x___xxxx____xx + found._x__xxx_x_x___xxx__x_[1].__xx_x__xx__x_x_xx__x__), out var targetReplaced, false);
						}
					}
					_____x___xxx_xx_xxx____x(_xxx___xx__x_x___x_xxxx_(";\u0015\a\u0012äïöÖÈÆÄ÷É", "¯Éõùö\u007f"));
				}
			}
			else
			{
				if (newText == null)
				{
					return;
				}
				List<_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___>>? groups = ____xx_xx____xxx_x_____x.__xxxxx__xx_x_xxxxx__x__(position._xx___xxx__xxxxxxxx_x___, true);
				if (groups == null)
				{
					return;
				}
				foreach (_x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> group in groups)
				{
					foreach (object entry in group)
					{
						foreach (_xx__x_____x__x__x__x span in ((_xx_x________xx_xxxx___)entry).____x___x__x_xxx_xxxx_xx())
						{
							// Only spans that cover the position and have the non-null property
							// are replaced. Each match gets its own pair of bracketing calls.
							if (span.____xx_x__xx___xx_x_x_ <= position && span.______xx_x__x_xx___x_x_x >= position && span.__xx_____x______x__x_xxx != null)
							{
								__xx_xx__x__x__x_x_xx_x_(_xxx___xx__x_x___x_xxxx_("sM_Z\\'.\u001E0\u000E\u000C/\u0001N", ""), false);
								_x__x__xx_xx__x_xx_xxxx_(newText, span.____xx_x__xx___xx_x_x_, span.______xx_x__x_xx___x_x_x, out var replaced, false);
								_____x___xxx_xx_xxx____x(_xxx___xx__x_x___x_xxxx_("4\b\u0004\u0017ãêõÛ÷ËÇòÎó", ""));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false when a single point already has link or object text, when start and end
		/// are on different rows, when the items found for them differ in the compared property,
		/// when the text between them contains either separator, or when any link overlaps the
		/// range. A link overlaps if it covers start, covers end, or lies wholly inside.
		/// </summary>
		public bool _____xx_x___x_x__x__x__x(__x_xxxxx__x_xx__xxx start, __x_xxxxx__x_xx__xxx end)
		{
			if (start == end)
			{
				_x_xx_x____xxxxxx_x_x_x(start, out var linkTarget, out var linkText, out var linkStart, out var linkEnd, out var fromObject);
				if (linkText != null)
				{
					return false;
				}
			}
			if (start._xx___xxx__xxxxxxxx_x___ != end._xx___xxx__xxxxxxxx_x___)
			{
				return false;
			}
			if (_x___xx_____xxxxxxxxx(start).__xx_x_x_xxxx_x____x_x__ != _x___xx_____xxxxxxxxx(end).__xx_x_x_xxxx_x____x_x__)
			{
				return false;
			}
			string? text = _xxx_x___xx_x____x_x_x._xxx_xx____x_xx__x____(start, end, false);
			if (text.Contains(_x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_) || text.Contains(_x_x_xx_xx__xxx__xx_xxxx._xxx__xxx_x_xxxxx_x___x))
			{
				return false;
			}
			bool canInsert = true;
			_x_x_xx_xx__xxx__xx_xxxx._xxx_x__x_x_xx__xx_xxx__(_xxx_x___xx_x____x_x_x.__x_xx_xx_xxxxxxxxxxx(start._xx___xxx__xxxxxxxx_x___), delegate(_xxxx_____x_x_xxxx___x_.___x__xxxxxx_xxxxx_x_xx_ link)
			{
				if (link.___xxxxxx_xx___x_____x__ <= start.__x__x_xxxxxx__xx_x__xx && link.___xxxxxx_xx___x_____x__ + link._xx_x_xx_xx__xxx_x__xx__ >= start.__x__x_xxxxxx__xx_x__xx || (link.___xxxxxx_xx___x_____x__ <= end.__x__x_xxxxxx__xx_x__xx && link.___xxxxxx_xx___x_____x__ + link._xx_x_xx_xx__xxx_x__xx__ >= end.__x__x_xxxxxx__xx_x__xx) || (link.___xxxxxx_xx___x_____x__ >= start.__x__x_xxxxxx__xx_x__xx && link.___xxxxxx_xx___x_____x__ + link._xx_x_xx_xx__xxx_x__xx__ <= end.__x__x_xxxxxx__xx_x__xx))
				{
					canInsert = false;
				}
			});
			return canInsert;
		}

		public void ___xxx___xxxx__x_x__xx_x(__x_xxxxx__x_xx__xxx start, __x_xxxxx__x_xx__xxx end, string target, string text)
		{
			if (_____xx_x___x_x__x__x__x(start, end))
			{
				// The new range text is built from decoded pieces around target and text. Nothing
				// is inserted when the check fails.
				_x__x__xx_xx__x_xx_xxxx_(_xxx___xx__x_x___x_xxxx_("|", "") + target + _xxx___xx__x_x___x_xxxx_("¿Á", "") + text + _xxx___xx__x_x___x_xxxx_("Ï", "æI\u00815P"), start, end, out var replaced, false);
			}
		}

		/// <summary>
		/// Each -= drops a handler, because while it stays subscribed the event source holds a
		/// reference to this instance and keeps calling it. The same handler is removed from three
		/// events, matching one handler shared by them.
		/// </summary>
		public void Dispose()
		{
			_xxxx_x_x___xx_xxxx_xxx_.___xx_xx_____xxx_x(__x__xxxxx__x_____x__xx_);
			_xxxx_x_x___xx_xxxx_xxx_.___xx_xx_____xxx_x(_x_xxxx____x_x_x_xxxx);
			_x__x______xx__xx__x__._xx_x___xxxxx_x_x_x__xxx(_x_x__xxx__x_x_x__xxxxx);
			____xx___x____xxxx_xx_x_._xx__x_xxxx___xxx_____x(_x_x__xxxxxxxx__x_xxx__);
			_xxx_x___xx_x____x_x_x._xx_x_x_xxx___x_xx_ -= _xxx__x__xxxx____x__x__x;
			_xxx_x___xx_x____x_x_x.___xxxx_x___x__xx__x_x_x -= _xxx__x__xxxx____x__x__x;
			_xxx_x___xx_x____x_x_x.____xx__xx___xxxxxxxx___ -= _xxx__x__xxxx____x__x__x;
			_xxx_x___xx_x____x_x_x.______xx_x____xxx_xxx__ -= _xxxxx_____x_x_x___xx__;
			_xxx_x___xx_x____x_x_x._xxx_x_xx____xxx_____xxx -= __x______xxx_x__x_x_x_xx;
			_xxxx_x_x___xx_xxxx_xxx_._x__x_xx_xxx____xx_x_x -= ___x_xxx_xx____x__xx_x__;
			_xxx___x__xx___xx___xxx_.__x___xxx__x_x_xxx_x_x._xxx_x__xxxxxxx__x_xx_x(this, ____xx_xx____xxx_x_____x);
		}

		/// <summary>
		/// These position and point geometry queries are answered entirely by the layout field.
		/// </summary>
		public SKRect _____x_x_xx___xx_xx___(__x_xxxxx__x_xx__xxx position)
		{
			return __x___xx__x____xx___x_xx.____xxx____xx_xx_x_(position);
		}

		public SKPoint _xxx____xx__xxx__x_____(__x_xxxxx__x_xx__xxx position, out float left, out float top, out float width, out float height, out _xx_x________xx_xxxx___ owner)
		{
			return __x___xx__x____xx___x_xx._____x______xx_x_xx_xxx_(position, out left, out top, out width, out height, out owner);
		}

		public SKRect _x_xx_xxxxxxx__xxx__xx_(__x_xxxxx__x_xx__xxx position)
		{
			return __x___xx__x____xx___x_xx.__xx_x_xx_xxxx__x__xx___(position);
		}

		public __x_xxxxx__x_xx__xxx _x__x__x_xx_xxx_x_xxx_x_(float x, float y, bool clamp)
		{
			// The clamp flag is passed through unchanged.
			return __x___xx__x____xx___x_xx.___xxxxx_xxxx__x_x_____x(x, y, clamp);
		}

		/// <summary>
		/// The key's first four characters are summed into one 16-bit char, which wraps on
		/// overflow. Each character is then XORed with (c + 7i) % 255, a mask from 0 to 254. With c
		/// = 400, index 0 uses 145 and index 1 uses 152. XOR with the same key reverses itself, so
		/// one routine both encodes and decodes.
		/// </summary>
		private static string _xxx___xx__x_x___x_xxxx_(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
