using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReverseMarkdown;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Tester;
using WelreLio;
using WelreLio._x___x__xxx_x_x_x____x_x._x_x____xx___xx_.____xx___xxx__;
using WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using xxxxxx;
using xxxxxxxxxx;

namespace Ixlerio.___xxx________xx_xxx___
{
	/// <summary>
	/// Parser class
	/// </summary>
	public partial class _xxx_xx__x_x_xx__x_
	{
	    private static string _xxx_____x_xx_x_xx__x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Recursive method, that jumps over tags, as they are parsed.
		/// </summary>
		/// <param name="jumpMode">Jump mode (start/end)</param>
		private _xx_x_____xxxx_x_____xx_ _xxxx__xxxx___xx__x(_xx_x_____xxxx_x_____xx_ position, __xxx_xxxx_x__xxx_xx_xx_ jumpMode, bool checkLatex, bool wordOption, bool skipBoundsTest, bool boundsOption, HashSet<_xx_x_____xxxx_x_____xx_> visitedStarts, HashSet<_xx_x_____xxxx_x_____xx_> visitedEnds)
		{
			_xx_x_____xxxx_x_____xx_ originalPosition = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(position, 0);
			bool visitedBefore = false;

			// Add positions to the duplicates check (we need to look out for things declared as start or end preferably)
			if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___)
			{
				if (visitedStarts.Contains(position))
				{
					// We've jumpted to the start of this spot before, so we need to abort
					visitedBefore = true;
				}
				else
				{
					visitedStarts.Add(position);
				}
			}
			else if (visitedEnds.Contains(position))
			{
				// We've jumpted to the end of this spot before, so we need to abort
				visitedBefore = true;
			}
			else
			{
				visitedEnds.Add(position);
			}

			// We have a duplicate, so we need to exit here and throw an exception
			if (visitedBefore)
				throw new Exception(_xxx_____x_xx_x_xx__x_("", "\u00887®\u0084Ëäm") + $"{position}" + _xxx_____x_xx_x_xx__x_("À", "ME|ÑòñÜn6ó\u000C") + $"{jumpMode}" + _xxx_____x_xx_x_xx__x_("ÿ", "") + $"{checkLatex}");

			// Special cases
			// End of the bounds...
			if (position == _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx)
				return position;

			// Negative position...
			if (position._x_x__xxx___xx____xxx_x < 0)
				throw new Exception(_xxx_____x_xx_x_xx__x_("", "Ç¸XU\u0015L³]ù+§o") + $"{position._x_x__xxx___xx____xxx_x}");

			// Rewrite "out of scope"...
			if (position._x_x__xxx___xx____xxx_x >= ___x____xxxx__xx_xx_)
				position = new _xx_x_____xxxx_x_____xx_(___x____xxxx__xx_xx_ - 1, __x__x_x__x_x_x_xxx_x__[___x____xxxx__xx_xx_ - 1].Length);

			// Recalculate the caret from the beginning of the row...
			_xx_x_____xxxx_x_____xx_ caret = OffsetPosition(new _xx_x_____xxxx_x_____xx_(position._x_x__xxx___xx____xxx_x, 0), position.___xxx_xx_xx_____xxx___x, true);

			// Variables
			string lineText = _xxx_xx_x_xx_x_xx____x_x(caret._x_x__xxx___xx____xxx_x);
			bool isSpecialLine = ___x__xxx__xxx__xx_xxxx(position._x_x__xxx___xx____xxx_x) || _xx__x____x__xxx____xxx_._xx____xx____x__xx_xx_(lineText);

			// Test partial LaTeX entry (some characters after the LaTeX holder character)
			if (!EditorDrawingSettings.____x___xx_xxxxxx___xxx)
			{
				int minimumIndex = _xx__x____x__xxx____xxx_._xxxxxxxxx__x___x__x__x_(lineText);
				if (minimumIndex > caret.___xxx_xx_xx_____xxx___x)
				{
					if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ && caret._x_x__xxx___xx____xxx_x > 0)
						caret = OffsetPosition(new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, 0), -1, true);
					caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, minimumIndex);
				}
			}

			// Testing 1st of the things after LaTeX
			if (checkLatex && _x__xxxxxx___x____x_x_x)
			{
				int latexStart = _xx__x____x__xxx____xxx_._x_xx__x___xxx___x___x_(lineText);
				string cleanedText = _xx__x____x__xxx____xxx_._x__x________xx_x_xxx_x_(lineText.Replace(_xx__x____x__xxx____xxx_._xx_x_____x_xx_______x__, '~'));

				if (latexStart > 0 && caret.___xxx_xx_xx_____xxx___x < latexStart)
				{
					// If we are at the beginning of the LaTeX, we jump to the end of the previous row...

					if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___
						&& caret._x_x__xxx___xx____xxx_x > 0
						&& !_xx_xxx___x____xx_xxx(caret._x_x__xxx___xx____xxx_x - 1, true))
					{
						caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x - 1, _xxx_xx_x_xx_x_xx____x_x(caret._x_x__xxx___xx____xxx_x - 1).Length);
						return _xxxx__xxxx___xx__x(caret, __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___, checkLatex, wordOption, skipBoundsTest, boundsOption, visitedStarts, visitedEnds);
					}

					caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, latexStart);
				}
				else if (_xx__x____x__xxx____xxx_.________xxxx_x___xxxx___(lineText) || _xx__x____x__xxx____xxx_.__x__x______xxxx____x_x_(lineText) || _xx__x____x__xxx____xxx_.____x_x_xxxx__xx_____x_x(lineText))
				{
					// LaTeX isn't over, so we need to jump there and start over. Right now we are within the LaTeX block and not within an entry.
					if (caret.___xxx_xx_xx_____xxx___x > 0)
					{
						if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___)
							caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, 0);
						else
							caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x + 1, 0);
					}
				}
				else if (cleanedText.Contains(_xx__x____x__xxx____xxx_._xx_x_____x_xx_______x__))
				{
					if (caret.___xxx_xx_xx_____xxx___x > 0 && caret.___xxx_xx_xx_____xxx___x < cleanedText.Length && cleanedText[caret.___xxx_xx_xx_____xxx___x] == _xx__x____x__xxx____xxx_._xx_x_____x_xx_______x__)
					{
						if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ || jumpMode == default(__xxx_xxxx_x__xxx_xx_xx_))
							caret = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(caret, -1);
						else
							caret = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(caret, 1);
					}
				}
				else
				{
					List<_x___x_x_xxxxx______x_> tags = __x_______x_x_____x_xx_(lineText, ___x__xxx__xxx__xx_xxxx(caret._x_x__xxx___xx____xxx_x), _xx_x__x_xxx_x____x__x__(caret._x_x__xxx___xx____xxx_x));

					int tagStart = Int32.MaxValue;
					int tagEnd = Int32.MaxValue;

					foreach (_x___x_x_xxxxx______x_ tag in tags)
					{
						if (tag.__xx__xx__xxxxxxx_xxx_xx == _x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______)
						{
							if (tag.__xx_xxx__xx_xxx___x_x_x)
							{
								tagStart = tag.___xx_xx_x_xxxxx__xxx__x;
							}
							else
							{
								tagEnd = tag.___xx_xx_x_xxxxx__xxx__x;

								if (tagStart < caret.___xxx_xx_xx_____xxx___x && tagEnd > caret.___xxx_xx_xx_____xxx___x)
								{
									caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ || jumpMode == default(__xxx_xxxx_x__xxx_xx_xx_) ? tagStart : tagEnd);

									// Test for LaTeX jump

									if (caret.___xxx_xx_xx_____xxx___x >= lineText.Length)
									{
										if (caret._x_x__xxx___xx____xxx_x < ___x____xxxx__xx_xx_ - 1)
										{
											caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x + 1, 0);
											return _xxxx__xxxx___xx__x(caret, __xxx_xxxx_x__xxx_xx_xx_.___xx____x___xxx____x__, checkLatex, wordOption, skipBoundsTest, boundsOption, visitedStarts, visitedEnds);
										}

										caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, tagStart);
									}
								}
							}
						}
						else if (tag.__xx__xx__xxxxxxx_xxx_xx == _x___x_xxxxxxxx_xxx__x_.__x_x_x___xxx_xx_xxxxx && tag.__xx_xxx__xx_xxx___x_x_x && tag.___xx_xx_x_xxxxx__xxx__x == caret.___xxx_xx_xx_____xxx___x)
						{
							// The entry is empty...
							if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ || jumpMode == default(__xxx_xxxx_x__xxx_xx_xx_))
								caret = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(caret, -1);
							else
								caret = _xx_x_____xxxx_x_____xx_._x___x__x___xxx___xxxx_(caret, 1);
						}
					}
				}
			}
			else if (caret.___xxx_xx_xx_____xxx___x == 0 && !___xxx_x_xx___xxxxxx(caret, true, false))
			{
				// If this is the beginning of a row, we return the position as it is...
				return caret;
			}

			// Normal test
			int newIndex = -1;

			WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xx_xxx____x_x____xxx_.__xxx______________x_xx_(lineText, new WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.TargetCharacterTypeFound((int start, int length) =>
			{
				__x__xxxx__x__xx_x_xx_xx(start, length, caret.___xxx_xx_xx_____xxx___x, jumpMode, out newIndex);

				if (newIndex != -1)
					caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, newIndex);

				return;
			}));

			// Word test
			if (!isSpecialLine && _x__xxxxxx___x____x_x_x)
			{
				_xx__x____x__xxx____xxx_.__x__x_x__xx___x_x____x(lineText, wordOption, new _xx__x____x__xxx____xxx_.TextFound((int start, int length, string text) =>
				{
					bool includeEnd = _xx_x__x_xxx_x____x__x__(position._x_x__xxx___xx____xxx_x) && !____x__xx_xx_x_x_x__x__(position, position)
						&& _xx__x____x__xxx____xxx_.____xxxx_xx_x__xx_x__.IsMatch(text);

					__x__xxxx__x__xx_x_xx_xx(start, length, caret.___xxx_xx_xx_____xxx___x, jumpMode, out newIndex, includeEnd);

					if (newIndex != -1)
						caret = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, newIndex);

					return;
				}));
			}

			// Test start of the bounds
			if (!skipBoundsTest)
			{
				_xx_x_____xxxx_x_____xx_ startCaret = caret;
				int step = jumpMode == __xxx_xxxx_x__xxx_xx_xx_.___xx____x___xxx____x__ ? 1 : -1;
				int reversals = 0;
				bool usingLatexBounds; _xx_x_____xxxx_x_____xx_ lowerBound, upperBound;

				if (jumpMode == default(__xxx_xxxx_x__xxx_xx_xx_))
				{
					usingLatexBounds = false;
					lowerBound = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, 0);
					upperBound = new _xx_x_____xxxx_x_____xx_(caret._x_x__xxx___xx____xxx_x, lineText.Length);
				}
				else
				{
					usingLatexBounds = true;
					lowerBound = __xxx_____xx_x___x_____x;
					upperBound = ___x__x__xx___x__xx_x_x;
				}

				while (_____x__x____xxx_xxxx_x_(caret, false, boundsOption))
				{
					if (reversals > 1)
					{
						if (!usingLatexBounds)
						{
							usingLatexBounds = true;
							reversals = 0;
							lowerBound = __xxx_____xx_x___x_____x;
							upperBound = ___x__x__xx___x__xx_x_x;
						}
						else
						{
							__x_x_x___x_xx__x_x__.__xx_xxx_x_xxxxx__xxxx(
								_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_____x_xx_x_xx__x_("", "ô\u007F\u001E®ÕµS¢ì¬\u0097¢ÛÚ"), Array.Empty<object>()), 4700);
							return __xxx_____xx_x___x_____x;
						}
					}

					caret = OffsetPosition(caret, step, true);

					if (caret <= lowerBound || caret >= upperBound) // Check for out of bounds...
					{
						if (!_____x__x____xxx_xxxx_x_(caret, false, boundsOption))
							break;

						// If we're out of bounds, we reverse the direction to test that way...
						step *= -1;
						caret = startCaret;
						reversals++;
					}
				}
			}

			// If after superhardcore testing the position is now different, we apply the maths in a fresh function call
			if (caret != originalPosition)
				return _xxxx__xxxx___xx__x(caret, jumpMode, checkLatex, wordOption, skipBoundsTest, boundsOption, visitedStarts, visitedEnds);

			return caret;
		}

		public bool TryGetLink(SavedSelectionState source, out string result)
		{
			result = null;

			__x_____x_x____x__x match;

			// If we haven't found a solution, we try the second text as well
			if (!_x_xx__x_x_x____x_xx_xx(source.Caret, out match, out result, __xxx_xxxx_x__xxx_xx_xx_._x___xx_x_xx__x_xx__x_xx, true))
				_x_xx__x_x_x____x_xx_xx(source._x__x_xxx___xxx___x__xx, out match, out result, __xxx_xxxx_x__xxx_xx_xx_._x___xx_x_xx__x_xx__x_xx, true);

			if (result != null) return true;

			return false;
		}

		/// <summary>
		/// Finds the tags within the provided text...
		/// </summary>
		/// <param name="text">The text to process</param>
		/// <param name="isCode">True for code</param>
		internal List<_x___x_x_xxxxx______x_> __x_______x_x_____x_xx_(string text, bool isCode, bool isEntry)
		{
			int first = 0, second = 0;
			__xxx__x___x_x_x_xxxxx_ kind;
			_xxx___x_xxxx_xxxxx_ style;
			int extra;
			kind = isCode ? __xxx__x___x_x_x_xxxxx_.Code : _xx__x____x__xxx____xxx_._xxx__x__x__x_(text, isEntry, out style, out first, out second, out extra, new Func<__xxx__x___x_x_x_xxxxx_, _xxx___x_xxxx_xxxxx_>(_xxxx_xxx____xxxx__x_x_x));
			return _xx__x____x__xxx____xxx_._xxxx__x___x__x__xxxxxx(text, kind, first, second, __x_x_xxxx____xxx__x_x__, !(_xxxx_xxxx__x__x__x___xx == ___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x), false, -1);
		}

		private void __x__xxxx__x__xx_x_xx_xx(int start, int length, int caretIndex, __xxx_xxxx_x__xxx_xx_xx_ jumpMode, out int newIndex, bool includeEnd = false)
		{
			// We have found the position within the expression

			newIndex = -1;

			int end = start + length;

			if (start < caretIndex && end > caretIndex
				|| includeEnd && end == caretIndex)
			{
				// If we jump in on a group of characters, we test if we should jump to the character we are closer to...
				bool closerToStart = caretIndex - start < end - caretIndex;

				if (jumpMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ || jumpMode == default(__xxx_xxxx_x__xxx_xx_xx_) && includeEnd | closerToStart)
					newIndex = start;
				else
					newIndex = end;
			}
		}

		/// <summary>
		/// Appends plain text to the parser, to be processed later.
		/// </summary>
		/// <param name="text">Text, that is in question.</param>
		/// <param name="suffix">Text, that is added at the end of the ixlerio text at the end.</param>
		public void _x_x_x__x_x_x_x_xxxx__xx(SavedSelectionState text, string suffix, bool flag = false)
		{
			_x___x__xx_xxxxx___xx__x(this, null);
			_xx__xx_x__xxxxx__x_x_x.__xx_x_____xxx_x_x_____x(text, suffix, flag);
		}

		/// <summary>
		/// Appends plain text to the parser, to be processed later.
		/// </summary>
		/// <param name="text">Text, that is in question.</param>
		/// <param name="suffix">Text, that is added at the end of the ixlerio text at the end.</param>
		public void _x___x_x___x_xx_xxx_x_x_(SavedSelectionState text, string suffix)
		{
			_xx__xx_x__xxxxx__x_x_x._xx____x_x_x__x____x_x_x(text, suffix);
		}

		internal void __xx___x_____x_____xx_(int row)
		{
			__x_x_____x__x_x__xxxx_?.Invoke(this, new _x_xxx__xxxxxxx___x_xxxx(__xx__x_xxxxxx_x___xxxxx._xx____x_x___x_xx_x_x__, row, 1, false, true, ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___, null));
		}

		internal void _x_x__xx__x_____x_x_____(___xxx_x_x___xx_x___x_x key)
		{
			lock (_______x_xxx__x_xxx___xx)
			{
				foreach (_xx_x_____xxxx_x_____xx_ position in _______x_xxx__x_xxx___xx[key])
					__xx___x_____x_____xx_(position._x_x__xxx___xx____xxx_x);

				_______x_xxx__x_xxx___xx.Remove(key);
			}
		}

		internal void __xxxxx__x__x_xxxxx_xxx(___xxx_x_x___xx_x___x_x key, _xx_x_____xxxx_x_____xx_ position)
		{
			lock (_______x_xxx__x_xxx___xx)
			{
				if (!_______x_xxx__x_xxx___xx.ContainsKey(key))
					_______x_xxx__x_xxx___xx[key] = new HashSet<_xx_x_____xxxx_x_____xx_>();

				_______x_xxx__x_xxx___xx[key].Add(position);
			}
		}

		/// <summary>
		/// Calculate the autocompletion codex and various infos about it
		/// </summary>
		/// <param name="position">The current caret position</param>
		/// <param name="countHidden">Importent for take in account the invisible characters in the peculier positions</param>
		/// <param name="blockStart">The beginning of the closest element</param>
		/// <param name="hiddenCharacters">The invisible characters</param>
		public string _xx_x____xx_xxx_xxx_xx__(_xx_x_____xxxx_x_____xx_ position, bool countHidden, out int blockStart, out string hiddenCharacters)
		{
			if (!____x__xx_xx_x_x_x__x__(position, position))
				throw new Exception($"{position}" + _xxx_____x_xx_x_xx__x_(" n}5rL^\u0011QQ5$0>B\u0006\u0016W\u001F¥øòøÍÍ\u008FÕØ¨§", ""));

			// Analisys
			string lineText = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);
			System.Text.RegularExpressions.MatchCollection matches = Tester._xx__x____x__xxx____xxx_.___xxxxx_x_x_xx_xx_x__x_.Matches(lineText);
			blockStart = matches.Cast<Match>().Last(match => match.Groups[1].Index < position.___xxx_xx_xx_____xxx___x).Groups[1].Index + 1;
			int blockEnd = matches.Cast<Match>().First(match => match.Groups[1].Index >= position.___xxx_xx_xx_____xxx___x).Groups[1].Index;
			string content = lineText.Substring(blockStart, blockEnd - blockStart);
			string suffix = _xxx_____x_xx_x_xx__x_("S", "=§¹ºëìe");
			hiddenCharacters = "";

			if (countHidden)
			{
				// If we want to count the hidden characters...

				hiddenCharacters = new string('\u200B', Tester._xx__x____x__xxx____xxx_.___x__xx________x__xx_.Length - 1);
				suffix = hiddenCharacters + _xxx_____x_xx_x_xx__x_("e", "");
			}

			return Tester._xx__x____x__xxx____xxx_._xx_x_xxxx_x_xxx_x___(content, suffix);
		}

		internal void ___xx_______x_xxxx_x__x_(SavedSelectionState source)
		{
			bool first, second;
			_x_x_xxxxxxx____xxx____(source.End, _xx_x_xx__xx____xxxx__x_, source, out first, out second, false);
			_x_x_xxxxxxx____xxx____(source.Start, _xxx___x_x___x_x__xxxx_, source, out second, out first, false);
		}
	}
}
