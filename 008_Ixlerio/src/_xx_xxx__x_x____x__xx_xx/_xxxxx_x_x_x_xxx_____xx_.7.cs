#pragma warning disable 108

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{

	public partial class _xxxxx_x_x_x_xxx_____xx_
	{
	    private static string _xx_xxx__xxx__xxx_xx___x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		#region itextlist

		/// <summary>
		/// Works through lines from the start line to the end line inclusive and returns the shared
		/// item type, with the subtype through the out parameter. A conflict between Code and
		/// Normal lines returns Unknown at once, while mixed BulletTodo and BulletDone lines become
		/// BulletTodo.
		/// </summary>
		public _xx_____xxxx____xxxxx___ _____x___x___xxxxx_____x(IxlerioDocPosition _xx_xxxxx__x_xxxxxx_x_, IxlerioDocPosition __xxxx_xx__xxxxx_x__x, out _x_xx___x_xxxxx__x_x_x_ _x_xxxxxx__x_xx_xxx_x__, bool ___xxx____xxx_____xx__x = false)
		{
			var itemType = _xx_____xxxx____xxxxx___.Normal;
			_x_xx___x_xxxxx__x_x_x_ subType = _x_xx___x_xxxxx__x_x_x_.Unknown;
			bool hasItemType = false;
			bool hasSubType = false;

			// With the flag set, the text at the start is handed to MediaHelper, and the
			// organizer's own instance classifies its stored range with the flag still true;
			// parsedType stays Unknown if the callback never runs.
			if (___xxx____xxx_____xx__x)
			{
				var value = __xxxxx__x_xx___xx_x__x_(_xx_xxxxx__x_xxxxxx_x_, true, out _, out _);
				var parsedType = _xx_____xxxx____xxxxx___.Unknown;
				MediaHelper._x_xxx_xx_xx______x_x_x(value, false, (Ixlerio.IIxlerioOrganizer organizer) =>
					{
						parsedType = organizer.__xx__x_x_x_x_xx__x_x._____x___x___xxxxx_____x(organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, organizer._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out subType, ___xxx____xxx_____xx__x);
					});
				_x_xxxxxx__x_xx_xxx_x__ = subType;
				return parsedType;
			}

			_x_xxxxxx__x_xx_xxx_x__ = _x_xx___x_xxxxx__x_x_x_.Unknown;
			var lineIndex = _xx_xxxxx__x_xxxxxx_x_.__xxx_x___x____x_xxxx;
			// Each branch moves lineIndex forward, so the inclusive loop always ends.
			while (lineIndex <= __xxxx_xx__xxxxx_x__x.__xxx_x___x____x_xxxx)
			{

				// Lines matching this first check count as Code with Default subtype, and an
				// earlier non-Code type makes the whole range Unknown.
				if (_xxxx_x_____x_x__xxxxxx(lineIndex) && !___xxx____xxx_____xx__x)
				{
					var codeType = _xx_____xxxx____xxxxx___.Code;
					_x_xxxxxx__x_xx_xxx_x__ = _x_xx___x_xxxxx__x_x_x_.Default;
					hasSubType = true;
					//one consolidated item type per itextlist
					if (hasItemType && codeType != itemType)
					{
						return _xx_____xxxx____xxxxx___.Unknown;
					}
					itemType = codeType;
					hasItemType = true;
					lineIndex++;
				}
				else if (__xx____xx__xxxx__x___x(lineIndex) && !___xxx____xxx_____xx__x)
				{
					#region Text Attribute
					// Only attributeLine is used from this call; the subtype is read from that
					// line's text, while the item type counts as Normal.
					Ixlerio.belretec.___x___xx__x_x__x__x__x_._xx__x__x_xxxx___x_xx_x_(this, lineIndex, out int attributeLine, out _, out _);

					_____x_x__xx_x__xxx_xx__.__x_____x__xxxxx__xx__x_(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex), false);

					_x_xxxxxx__x_xx_xxx_x__ = _____x_x__xx_x__xxx_xx__.___x____xx_xx_x__x_(_xxx_xxxxxxxxxx_xxxxxx_x(attributeLine), out _);
					var attributeType = _xx_____xxxx____xxxxx___.Normal;
					hasSubType = true;

					if (hasItemType && attributeType != itemType)
					{
						return _xx_____xxxx____xxxxx___.Unknown;
					}
					itemType = attributeType;
					hasItemType = true;
					lineIndex++;
					#endregion //Text Attribute
				}
				else
				{
					// The first line of the block read here decides the type, and the block's
					// other lines only move the index.
					List<string> lines = _xxxx_xx_x_x_xx______x_x(lineIndex, out int nextIndex);
					string firstLine = lines[0];
					lineIndex = nextIndex;

					// An empty first line leaves type and subtype as they were.
					if (firstLine.Length > 0)
					{
						_xx_____xxxx____xxxxx___ lineType = _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(firstLine, __xx____xx__xxxx__x___x(lineIndex), out _x_xx___x_xxxxx__x_x_x_ lineSubType, out _, out _, out _, _x___xxx_xx__xxx_xx_x_x_);
						// The first subtype seen is kept, and a later line with a different
						// subtype sets it to Unknown.
						if (!hasSubType)
						{
							_x_xxxxxx__x_xx_xxx_x__ = lineSubType;
						}
						else if (lineSubType != _x_xxxxxx__x_xx_xxx_x__)
						{
							_x_xxxxxx__x_xx_xxx_x__ = _x_xx___x_xxxxx__x_x_x_.Unknown;
						}

						hasSubType = true;
						// Here a differing type does not return Unknown: the first type stays,
						// unless both are bullet kinds, for example BulletDone followed by
						// BulletTodo, which gives BulletTodo.
						if (hasItemType)
						{
							//[Code][Default]blah[Default][BulletTodo]
							if (lineType != itemType && (lineType == _xx_____xxxx____xxxxx___.BulletTodo || lineType == _xx_____xxxx____xxxxx___.BulletDone) && (itemType == _xx_____xxxx____xxxxx___.BulletTodo || itemType == _xx_____xxxx____xxxxx___.BulletDone))
							{
								itemType = _xx_____xxxx____xxxxx___.BulletTodo;
							}
						}
						else
						{
							itemType = lineType;
						}
						hasItemType = true;
						hasSubType = true;
					}

					lineIndex += lines.Count;
				}
			}

			// A range where no line was classified reports type Normal with Default subtype.
			if (!hasSubType)
			{
				_x_xxxxxx__x_xx_xxx_x__ = _x_xx___x_xxxxx__x_x_x_.Default;
			}
			return itemType;
		}

		#endregion //itextlist
		#region __xx___x_x__x_x__x_x_xx_x__

		/// <summary>
		/// The value is stored first so that the rewrite below reads it from the entry.
		/// </summary>
		public void _x__x__x___x__xx__x____x(Guid _x_x__xxxxx_x_xx__xxx, string _x_____x____x_xxx____xx)
		{
			___xxxx_xxx_xxx__x___x_x[_x_x__xxxxx_x_xx__xxx].__x_x__x______xx_____x_x = _x_____x____x_xxx____xx;
			_x___x__xx_xxxxxx_xx__xx(_x_x__xxxxx_x_xx__xxx);
		}

		public string _x___xx__xxxx_xx__x___(Guid __x__xx_____xx____xx_x_)
		{
			return ___xxxx_xxx_xxx__x___x_x[__x__xx_____xx____xx_x_].__x_x__x______xx_____x_x;
		}

		void _x___x__xx_xxxxxx_xx__xx(Guid ____x___x__x__x_xxxxx_xx)
		{
			// The lock covers locating the item's range and rewriting its last line as one step.
			lock (__xx________x_xxx_xx_x__)
			{
				IxlerioDocPosition start, end;
				ShowSystemMenu(____x___x__x__x_xxxxx_xx, false, out start, out end);

				//Get line text without its stored marker
				string text = _xxx_xxxxxxxxxx_xxxxxx_x(end.__xxx_x___x____x_xxxx);
				text = _xx_xx_xx_xxx_____x_x(text);

				//Append the stored value between marker characters
				if (!string.IsNullOrEmpty(___xxxx_xxx_xxx__x___x_x[____x___x__x__x_xxxxx_xx].__x_x__x______xx_____x_x))
				{
					// Characters given by the decoded strings are replaced or removed from the
					// stored value before it is embedded.
					string marker = ___xxxx_xxx_xxx__x___x_x[____x___x__x__x_xxxxx_xx].__x_x__x______xx_____x_x.Replace(_xx_xxx__xxx__xxx_xx___x("S", ""), _xx_xxx__xxx__xxx_xx___x(")", ""));
					marker = marker.Replace(_xx_xxx__xxx__xxx_xx___x("É", ""), "");

					text = System.String.Format("{0}{1}{2}{3}", text, '\uF406', marker, '\uF406');

					___xx_x__xxx_____xxxx__(end.__xxx_x___x____x_xxxx, text);
				}

				//Update line
				_xxx____xxxx_xxxx_xx___(end.__xxx_x___x____x_xxxx, __xx_xx_xx__xx_x_xxxx_x._xxxxx__x_x_x_x____x_x, new __xx_x___x____xx__x__xx(new _____xxx__x_xxxxxxxxx_xx()));
			}
		}

		string _xx___x_x_x__x__x_x_xxx_(string _xx_xx____xx_x____x__x_)
		{
			if (_xx_xx____xx_x____x__x_ == null || WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(_xx_xx____xx_x____x__x_, '\uF403') || WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(_xx_xx____xx_x____x__x_, '\uF405'))
			{
				return null;
			}

			_xx_xx____xx_x____x__x_ = _xx_xx_xx_xxx_____x_x(_xx_xx____xx_x____x__x_);
			_xx_xx____xx_x____x__x_ = _x_x_xxxxxx_xxx____xxx_x.____xx__x__x_x__xxx__x__(_xx_xx____xx_x____x__x_);

			return _xx_xx____xx_x____x__x_;
		}

		string _xx_xx_xx_xxx_____x_x(string __xx__x_xxx_x_x_xxx_)
		{
			int index = __xx__x_xxx_x_x_xxx_.IndexOf('\uF406');
			if (index != -1)
			{
				__xx__x_xxx_x_x_xxx_ = __xx__x_xxx_x_x_xxx_.Remove(index);
			}

			return __xx__x_xxx_x_x_xxx_;
		}

		internal bool ___xxxxxxx_____x__x_xx__(int ___xxx_x_xx_x_____xxxxx_)
		{
			// Maps the number to a guid and returns a flag from that entry, which the entry
			// constructor sets to true.
			Guid guid = _x_xxx_x_xxxx_x__xxx__(___xxx_x_xx_x_____xxxxx_);
			return ___xxxx_xxx_xxx__x___x_x[guid].__x_x_xxx_x___xx_x_x_xxx;
		}
		#endregion //__xx___x_x__x_x__x_x_xx_x__
		#region _xx_x__xx_xxx_x_x_xx_____x

		internal void _xxx_xx__x_x___x_xxx_x__(IxlerioDocPosition _xx_x__x_xx__x___xxxx__x, IxlerioDocPosition ____x__xxx_xx___xx__xxx_, string _x____xx_x_x__x_xxxxx_x, string ___x__x_xx__x_xx_xxx____, string value, __xx_x___x____xx__x__xx _xxx_____x__xx__x____x, bool ____xx_x_______x__ = false)
		{
			//Range over several lines: apply per line
			if (_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx < ____x__xxx_xx___xx__xxx_.__xxx_x___x____x_xxxx)
			{
				_x__x__xxx_xx_xxx___x_xx(_xxx_____x__xx__x____x, _xx_xxx__xxx__xxx_xx___x("ÊâéÌÞïÁÈ±£³\u00AD«\u0083¹\u009B©bdv}", ""), false);

				_xxx_xx__x_x___x_xxx_x__(_xx_x__x_xx__x___xxxx__x, new IxlerioDocPosition(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx, _xxx_xxxxxxxxxx_xxxxxx_x(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx).Length), _x____xx_x_x__x_xxxxx_x, ___x__x_xx__x_xx_xxx____, value, _xxx_____x__xx__x____x, true);

				for (int line = _xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx + 1; line < ____x__xxx_xx___xx__xxx_.__xxx_x___x____x_xxxx; line++)
				{
					_xxx_xx__x_x___x_xxx_x__(new IxlerioDocPosition(line, 0), new IxlerioDocPosition(line, _xxx_xxxxxxxxxx_xxxxxx_x(line).Length), _x____xx_x_x__x_xxxxx_x, ___x__x_xx__x_xx_xxx____, value, _xxx_____x__xx__x____x, true);
				}

				_xxx_xx__x_x___x_xxx_x__(new IxlerioDocPosition(____x__xxx_xx___xx__xxx_.__xxx_x___x____x_xxxx, 0), ____x__xxx_xx___xx__xxx_, _x____xx_x_x__x_xxxxx_x, ___x__x_xx__x_xx_xxx____, value, _xxx_____x__xx__x____x, true);

				__xxx__xxxxxxx__xxx_xxxx(_xxx_____x__xx__x____x, _xx_xxx__xxx__xxx_xx___x("G}dw[hDCL,.&.\u0004<\0$\u001Cêì÷", "\u008C~$ÖÃ\u001B\u0092y"));

				return;
			}

			//make sure we don't replace something that's already replaced
			if (____xx_x_______x__ && _xx_x__x_xx__x___xxxx__x == ____x__xxx_xx___xx__xxx_)
			{
				return;
			}

			//do not write if has special char already
			string tran = _xxx_xxxxxxxxxx_xxxxxx_x(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx);
			// The check comes before the first action call, so a skipped line starts no action.
			if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(tran, '\uF408'))
			{
				return;
			}

			_x__x__xxx_xx_xxx___x_xx(_xxx_____x__xx__x____x, _xx_xxx__xxx__xxx_xx___x("ÈàçòÜíÇÎ³¡\u00AD£©\u0081¿\u009D«`fhs/", "\u0013½Ìë(`"), false);

			//Empty selection covers the whole line
			if (_xx_x__x_xx__x___xxxx__x == ____x__xxx_xx___xx__xxx_)
			{
				// For example, a caret at (7,4) on a 10-character line becomes (7,0)-(7,10).
				_xx_x__x_xx__x___xxxx__x = new IxlerioDocPosition(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx, 0);
				____x__xxx_xx___xx__xxx_ = new IxlerioDocPosition(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx, tran.Length);
			}

			//Prune any round trip links
			bool prune = _xx_x__x_xx__x___xxxx__x != ____x__xxx_xx___xx__xxx_ && (_xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___ != 0 || !(____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___ == tran.Length)); //not first char or last
			if (prune)
			{
				MatchCollection mc = _____x_x__xx_x__xxx_xx__.___x__xxx_xxxxx_x_x_x__x.Matches(tran);
				bool found = true;
				// Passes over the same matches repeat until none touches a boundary: a match
				// ending at the start pulls the start back to it, and a match beginning at the end
				// pushes the end past it.
				while (found)
				{
					found = false;
					foreach (Match m in mc)
					{
						if ((m.Index + m.Length) == _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___)
						{
							_xx_x__x_xx__x___xxxx__x = new IxlerioDocPosition(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx, m.Index);
							found = true;
						}
						if (m.Index == ____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___)
						{
							____x__xxx_xx___xx__xxx_ = new IxlerioDocPosition(____x__xxx_xx___xx__xxx_.__xxx_x___x____x_xxxx, m.Index + m.Length);
							found = true;
						}
					}
				}

				// The start and end patterns are each checked at the position and at one and two
				// characters before it; when both are found, pruning is cancelled.
				bool startInside = _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____, _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___)
				   || _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____, _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___ - 1)
				   || _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____, _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___ - 2);
				bool endInside = _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__.___xxx_x_x_x_x__x_x_____, ____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___)
				   || _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__.___xxx_x_x_x_x__x_x_____, ____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___ - 1)
				   || _____x_x__xx_x__xxx_xx__.__xx_x__x___xx__x_xxx_(tran, _____x_x__xx_x__xxx_xx__.___xxx_x_x_x_x__x_x_____, ____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___ - 2);
				if (startInside && endInside)
				{
					prune = false;
				}
			}

			if (prune)
			{
				bool first = false;
				bool second = false;
				// The end is adjusted against the unchanged start before the start itself is
				// reassigned, so both use the same reference position, and the end pattern is then
				// handled at the new end.
				__xxx____xx__xxx__xxxxx(_xx_x__x_xx__x___xxxx__x, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____, _xxx_____x__xx__x____x, out first, out second, false);
				____x__xxx_xx___xx__xxx_ = ____x__xxx_xx___xx__xxx_._xxx_xx_x__x_x____x_x_xx(_xx_x__x_xx__x___xxxx__x, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____);
				_xx_x__x_xx__x___xxxx__x = _xx_x__x_xx__x___xxxx__x._xxx_xx_x__x_x____x_x_xx(_xx_x__x_xx__x___xxxx__x, _____x_x__xx_x__xxx_xx__._xxxx_xx____xx__xxx____);
				__xxx____xx__xxx__xxxxx(____x__xxx_xx___xx__xxx_, _____x_x__xx_x__xxx_xx__.___xxx_x_x_x_x__x_x_____, _xxx_____x__xx__x____x, out second, out first, false);
			}

			// The line is read again because the insertions above may have changed it.
			tran = _xxx_xxxxxxxxxx_xxxxxx_x(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx);
			// Offset and length locate existing markup within the selected text; the first parsed
			// markup is the one that receives the new pair.
			__x_x___x_x_xx_x___x__x markup = _____x_x__xx_x__xxx_xx__.___xx_x_x___xx_x(tran.Substring(_xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___,
							   ____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___ - _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___), out int offset, out int length);
			if (markup == null)
			{
				markup = new __x_x___x_x_xx_x___x__x();
			}
			else
			{
				//now remove any markups on leftovers
				__x_x___x_x_xx_x___x__x current = markup;
				// Each pass removes the found markup from the line, shrinks the end by the removed
				// length, reads the line again and parses again until no markup remains.
				while (current != null)
				{
					var position = IxlerioDocPosition._____xxx__xxxxx__xxx__x_(_xx_x__x_xx__x___xxxx__x, offset);
					_x_xxxx_xxx_x_xxxxx_xx(position, length, _xxx_____x__xx__x____x, out _);
					____x__xxx_xx___xx__xxx_ = ____x__xxx_xx___xx__xxx_._xx_x___x_xx___xxxx__xx(position, length);
					tran = _xxx_xxxxxxxxxx_xxxxxx_x(_xx_x__x_xx__x___xxxx__x.__xxx_x___x____x_xxxx);
					current = _____x_x__xx_x__xxx_xx__.___xx_x_x___xx_x(tran.Substring(_xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___,
								____x__xxx_xx___xx__xxx_._____x_x_xx____x____x___ - _xx_x__x_xx__x___xxxx__x._____x_x_xx____x____x___), out offset, out length);
				}
			}
			// An empty markup string inserts nothing, but the closing action call still runs.
			markup._xxx__x_xxxx_x__xx_x__x_(_x____xx_x_x__x_xxxxx_x, ___x__x_xx__x_xx_xxx____, value);
			var markupText = markup.ToString();
			if (markupText.Length > 0)
			{
				__xxx____xx__xxx__xxxxx(____x__xxx_xx___xx__xxx_, markupText, _xxx_____x__xx__x____x, out _, out _, false);
			}

			__xxx__xxxxxxx__xxx_xxxx(_xxx_____x__xx__x____x, _xx_xxx__xxx__xxx_xx___x("JbiL^oAH1#3-+\u00039\u001B)ãç÷ò¬", "8M el\u001C>"));
		}

		#endregion //_xx_x__xx_xxx_x_x_xx_____x
		#region nested

		/// <summary>
		/// Holds seven values that are set once in the constructor and cannot change afterwards.
		/// </summary>
		class __xxx_x_xxx_xx___x_xxx_x
		{
			public readonly _xxxxx_x_x_x_xxx_____xx_._x_xx__x__x____x__xx__xx __xx_x__xxxxxxx___xxx_x;
			public readonly int _xxxx__x__xx___x_xx___x;
			public readonly int _x_xx___x____xx___x___x;

			public readonly bool ___xxxx__x__x__xxxx_xx;
			public readonly bool _xxx___x_x_x_____x_xxxxx;
			public readonly __xx_xx_xx__xx_x_xxxx_x _xxx____x____x__x______x;
			public readonly __xx_x___x____xx__x__xx _x_xxx_x__xx_x__x__x;
			public __xxx_x_xxx_xx___x_xxx_x(_xxxxx_x_x_x_xxx_____xx_._x_xx__x__x____x__xx__xx ___x_____x_x___x__xx_xx, int __xx__xx_x_____x__x_x__, int _xxxx___x__xx__x_______, bool _x_____xx____xxxx__xxxx, bool _x_x_x_____x________xx_x, __xx_xx_xx__xx_x_xxxx_x __x__x__xx_xx____x_x_x_x, __xx_x___x____xx__x__xx ______xx___xx_xxx_x__x_)
			{
				__xx_x__xxxxxxx___xxx_x = ___x_____x_x___x__xx_xx;
				_xxxx__x__xx___x_xx___x = __xx__xx_x_____x__x_x__;
				_x_xx___x____xx___x___x = _xxxx___x__xx__x_______;
				___xxxx__x__x__xxxx_xx = _x_____xx____xxxx__xxxx;
				_xxx___x_x_x_____x_xxxxx = _x_x_x_____x________xx_x;
				_xxx____x____x__x______x = __x__x__xx_xx____x_x_x_x;
				_x_xxx_x__xx_x__x__x = ______xx___xx_xxx_x__x_;
			}
		}
		/// <summary>
		/// Pairs a character with an int, both fixed at construction.
		/// </summary>
		public struct VisibleChar
		{
			public readonly int _xx_xx______xxx___xx____;
			public readonly char ___x_x_xxx__xx__xxxxx__;
			internal VisibleChar(char _xxx___xx__xxx____x__x__, int _x_xx_x_x____x_xx_____)
			{
				___x_x_xxx__xx__xxxxx__ = _xxx___xx__xxx____x__x__;
				_xx_xx______xxx___xx____ = _x_xx_x_x____x_xx_____;
			}
		}
		/// <summary>
		/// Per-item entry: string fields start empty, numeric fields start at zero, three flags
		/// start true and one starts false.
		/// </summary>
		class _xx____x_x_xx___x_x___
		{
			public readonly Guid _xx____x___xxx_x__x____;
			public bool _x___xxxxx__xxxx__x_x_;
			public string __x______x_xxxx_xx_xxx_x;
			public int ___x_x_xx_x_xxx____xx_xx;
			public int _xxxxx_______xxxxxx__x;
			public string __x_x__x______xx_____x_x;
			public int _x_xxx___xxxxxxx__x___xx;
			public double _____xxx__x__x__xx__;
			public bool __x_x_xxx_x___xx_x_x_xxx;
			public bool _xxxx_x__xxx__x_x__xxxxx;
			public bool _x_x_xxxx______x__x__x_x;
			public _xx____x_x_xx___x_x___(int _xx_____x_x_x_x__xx__xxx, Guid? _x_xx_x_xxxx_x__x____xx)
			{
				// Uses the given guid when there is one, otherwise a new one.
				_xx____x___xxx_x__x____ = _x_xx_x_xxxx_x__x____xx.HasValue ? _x_xx_x_xxxx_x__x____xx.Value : Guid.NewGuid();
				_x___xxxxx__xxxx__x_x_ = false;
				__x______x_xxxx_xx_xxx_x = "";
				_xxxxx_______xxxxxx__x = 0;
				___x_x_xx_x_xxx____xx_xx = 0;
				__x_x__x______xx_____x_x = "";
				_x_xxx___xxxxxxx__x___xx = _xx_____x_x_x_x__xx__xxx;
				_____xxx__x__x__xx__ = 0;
				__x_x_xxx_x___xx_x_x_xxx = true;
				_xxxx_x__xxx__x_x__xxxxx = true;
				_x_x_xxxx______x__x__x_x = true;
			}
		}

		#endregion
	} //_xxxxx_x_x_x_xxx_____xx_


	public partial class _xxxxx_x_x_x_xxx_____xx_
	{
		/// <summary>
		/// Holds a value and two ints, and the last field always starts at the same enum member,
		/// whatever arguments are passed.
		/// </summary>
		class ____x___xxxx___xx__xxx__
		{
			public _xxxxx_x_x_x_xxx_____xx_.______x_x_x_xx_x_x_x_x_x ____xx___x________x_xx_;
			public int _xx____xxxx_xxxx____x_;
			public int _xx_xxxxx__x_x_xxxx_xx__;
			public _xxxxx_x_x_x_xxx_____xx_._x_xx___x_x_x__x____x _x___x_____xx____x__x_x;
			public ____x___xxxx___xx__xxx__(_xxxxx_x_x_x_xxx_____xx_.______x_x_x_xx_x_x_x_x_x _x_____x_xx_xx__x___xx__, int __xx__x__x___xx__xxxx, int ___xxx_x_xxxx_xx_xxx)
			{
				____xx___x________x_xx_ = _x_____x_xx_xx__x___xx__;
				_xx____xxxx_xxxx____x_ = __xx__x__x___xx__xxxx;
				_xx_xxxxx__x_x_xxxx_xx__ = ___xxx_x_xxxx_xx_xxx;
				_x___x_____xx____x__x_x = _xxxxx_x_x_x_xxx_____xx_._x_xx___x_x_x__x____x._xxxx__x___x____xx_xxxx_;
			}
		}


		partial class _x_x_xxxx__xx_xx____
		{
			public _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx _xxxx_xx__xx__x_x____x;
			public int _x__xx_xxxx___x__x__xx__;
			public int __xx__xx_x_____x___xx__;
		}
	}
}
