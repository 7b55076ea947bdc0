using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._x__xx__x_xxxxx_xx______
{
	/// <summary>Statement collection. It gives access to the statement items, but also keeps track of breakpoints and the current execution statement.</summary>
	public partial class __xxxx___x____xxx_x___x_
	{
		/// <summary>
		/// Returns the text of the valid statements starting at a given statement index, each entry followed by its statement number.
		/// </summary>
		/// <param name="documentId">Identifier of the text.</param>
		/// <param name="fromIndex">First statement index.</param>
		/// <returns>Built text, or <a>__x_x__x__x_xxxx__xxxx_x</a> if the range is empty.</returns>
		public string _x__x_x_xxx___xxx_xxx_x_(Guid documentId, int fromIndex)
		{
			StringBuilder builder = new StringBuilder();
			_xx_x________x___xxxxx_x start;
			_xx_x________x___xxxxx_x end;
			this._______xx__xxxx_xx_xx_x_(documentId, false, out start, out end);
			if (start.____x_x___x__xxxxx_x_x_ == end.____x_x___x__xxxxx_x_x_)
			{
				return __x_x__x__x_xxxx__xxxx_x;
			}
			if (fromIndex < start.____x_x___x__xxxxx_x_x_)
			{
				fromIndex = start.____x_x___x__xxxxx_x_x_;
			}
			int minDepth = int.MaxValue;
			int baseIndent = int.MaxValue;
			int number;
			for (int i = fromIndex; i <= end.____x_x___x__xxxxx_x_x_; i++)
			{
				__xxxx___x____xxx_x___x_.__x__x_x_xx__xxxx__xxx__ result = this._xx_x_xxx___xxx_x_x_xx_x[i];
				if (result._x_xxxxx____xxx___xx_x_ == __xxxx___x____xxx_x___x_._xxxxxxxxxxxx___x__x__x.__x___x_xx_x_______x_x__)
				{
					if (result._x____xxx___x_xx__xxx_x < minDepth)
					{
						minDepth = result._x____xxx___x_xx__xxx_x;
						baseIndent = _x_____xxxx_xxx___x__xx_._x_x_xxx_x_x____________(__xx____x_xxxxxx_x_xx_x_(i));
					}
				}
			}
			number = 1;
			for (int index = 0; index <= end.____x_x___x__xxxxx_x_x_; index++)
			{
				if (this._xx_x_xxx___xxx_x_x_xx_x[index]._x_xxxxx____xxx___xx_x_ == __xxxx___x____xxx_x___x_._xxxxxxxxxxxx___x__x__x.__x___x_xx_x_______x_x__)
				{
					if (index >= fromIndex)
					{
						if (builder.Length > 0)
						{
							builder.Append(_x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_);
						}
						string statement = __xx____x_xxxxxx_x_xx_x_(index);
						int indent = _x_____xxxx_xxx___x__xx_._x_x_xxx_x_x____________(statement);
						string text;
						__xxxx____x_x___xx_xxx kind;
						string suffix;
						text = _x_____xxxx_xxx___x__xx_._x__x_x_xxx_xx__xxxx__x(statement, out kind, out suffix);
						string[] lines = text.Split(new string[] { ___xx_x_xxxxx_x_xx_xx__("k<\u0017R", "\u0095Gê\u008FÐHïÆA\u007Fài÷") }, StringSplitOptions.RemoveEmptyEntries);
						for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
						{
							text = lines[lineIndex];
							if (lineIndex > 0)
							{
								builder.Append(_x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_);
							}
							string anchor;
							for (int pad = baseIndent; pad < indent; pad++)
							{
								builder.Append(___xx_x_xxxxx_x_xx_xx__("úë", "@\u009EÄ!\u007F\\"));
							}
							if (indent == baseIndent)
							{
								text = _xxxxx_xx__xxx_x___xxx_x._xxxx__x___x__xx___x_x_(text);
								text = ___xx_x_xxxxx_x_xx_xx__("ÆÙ", "oì\u0088\u0008ÏîCõW") + text.Trim() + ___xx_x_xxxxx_x_xx_xx__("qH", "");
							}
							for (;;)
							{
								List<__x___x__xxxxx_xxx__x.___xx____x___x___x_xxx__> matches = _xx____x_x_xx_xx_xx_x__._x__xxxx_xxxx___xx_xxx_(text);
								if (matches.Count == 0)
								{
									break;
								}
								text = text.Replace(matches[0].__x_xx_xxx____x_____x_x, matches[0]._xx_xx_x__x_xx_____xx__x[1].____x_x_xxx_xx___xxx_x);
							}
							anchor = ___xx_x_xxxxx_x_xx_xx__("", "p\u000EÁ§î0") + number.ToString();
							builder.Append(___xx_x_xxxxx_x_xx_xx__("Û", "\nw|\u0082¥$¿\u008B\nÌd") + text + ___xx_x_xxxxx_x_xx_xx__("Ï±\u0083", "¼ZÜ\u009EÊik\u0088!") + anchor + ___xx_x_xxxxx_x_xx_xx__("r", "nÐ\u00A0{*\u0097\u0094À¸rgò") + "\uF401");
						}
					}
					number++;
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Returns the statement index of a given valid statement number.
		/// </summary>
		/// <param name="number">Statement number, starting at 1.</param>
		/// <returns>Statement index, or -1 if there is no such statement.</returns>
		internal int ___x_____xxxx_x__xxx_x_(int number)
		{
			int count = 1;
			for (int i = 0; i < this._xx_x_xxx___xxx_x_x_xx_x.Count; i++)
			{
				if (this._xx_x_xxx___xxx_x_x_xx_x[i]._x_xxxxx____xxx___xx_x_ == __xxxx___x____xxx_x___x_._xxxxxxxxxxxx___x__x__x.__x___x_xx_x_______x_x__)
				{
					if (count == number)
					{
						return i;
					}
					count++;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the statement number of a given statement index.
		/// </summary>
		/// <param name="index">Statement index.</param>
		/// <returns>Number of the statement, from 1 to the number of valid statements, or -1 if the statement is not valid.</returns>
		internal int _x__xxx_x_x_x_x_______x_(int index)
		{
			int count = 0;
			for (int i = 0; i <= index; i++)
			{
				if (this._xx_x_xxx___xxx_x_x_xx_x[i]._x_xxxxx____xxx___xx_x_ == __xxxx___x____xxx_x___x_._xxxxxxxxxxxx___x__x__x.__x___x_xx_x_______x_x__)
				{
					count++;
					if (i == index)
					{
						return count;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns TRUE if a given message represents the NULL message.
		/// </summary>
		/// <param name="message">Message or NULL.</param>
		/// <returns>TRUE or FALSE.</returns>
		private static bool __x__xxxxx_x_____x_xx__x(string message)
		{
			if (message == __xxxx___x____xxx_x___x_.__x_x__x__x_xxxx__xxxx_x)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns TRUE if a given statement is NULL.
		/// </summary>
		/// <param name="index">Statement index.</param>
		/// <returns>TRUE or FALSE.</returns>
		public bool ___x__xx_x__x___xx_x___(int index)
		{
			return __x__xxxxx_x_____x_xx__x(this.__xx____x_xxxxxx_x_xx_x_(index));
		}

		/// <summary>
		/// Given a statement boundaries, returns its length.
		/// </summary>
		/// <param name="start">Starting statement and character.</param>
		/// <param name="end">End statement and character.</param>
		/// <returns>Length of the statement boundaries.</returns>
		public int __x__x_xxxxxx_x_x_x_x_x_(_xx_x________x___xxxxx_x start, _xx_x________x___xxxxx_x end)
		{
			if (start.____x_x___x__xxxxx_x_x_ == end.____x_x___x__xxxxx_x_x_)
			{
				return end.______xxx___x__x__x__x_x - start.______xxx___x__x__x__x_x;
			}
			if (start > end)
			{
				_xx_x________x___xxxxx_x swap = start;
				start = end;
				end = swap;
			}
			int length = 0;
			length += this.__xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_).Length - start.______xxx___x__x__x__x_x + 1;
			for (int i = start.____x_x___x__xxxxx_x_x_ + 1; i < end.____x_x___x__xxxxx_x_x_; i++)
			{
				length += this.__xx____x_xxxxxx_x_xx_x_(i).Length + 1;
			}
			length += end.______xxx___x__x__x__x_x;
			return length;
		}

		/// <summary>
		/// Applies the text between two positions and returns the starting position.
		/// </summary>
		/// <param name="start">Starting position.</param>
		/// <param name="end">End position.</param>
		/// <param name="editor">Text editor that the positions relate to.</param>
		/// <param name="valid">Returns TRUE if the text was applied.</param>
		/// <param name="force">If TRUE, applies the text even when it is unchanged.</param>
		/// <returns>Starting position.</returns>
		public _xx_x________x___xxxxx_x _x_xx____x_xxx__xx_xxx_(_xx_x________x___xxxxx_x start, _xx_x________x___xxxxx_x end, _xxxxx_xx_____x__ editor, out bool valid, bool force = false)
		{
			return this._xxxx_x_xxx_____xxxx___x(start, end, __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x, editor, out valid, force);
		}

		/// <summary>
		/// Applies the text between a position and an offset from it and returns the first of both positions.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="offset">Offset from the position.</param>
		/// <param name="editor">Text editor that the positions relate to.</param>
		/// <param name="valid">Returns TRUE if the text was applied.</param>
		/// <returns>First of both positions.</returns>
		public _xx_x________x___xxxxx_x _x_xx____x_xxx__xx_xxx_(_xx_x________x___xxxxx_x position, int offset, _xxxxx_xx_____x__ editor, out bool valid)
		{
			return this._x_xx____x_xxx__xx_xxx_(position, offset, __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x, editor, out valid);
		}

		/// <summary>
		/// Applies the text between a position and an offset from it and returns the first of both positions.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="offset">Offset from the position.</param>
		/// <param name="flags">Extra flags.</param>
		/// <param name="editor">Text editor that the positions relate to.</param>
		/// <param name="valid">Returns TRUE if the text was applied.</param>
		/// <returns>First of both positions.</returns>
		internal _xx_x________x___xxxxx_x _x_xx____x_xxx__xx_xxx_(_xx_x________x___xxxxx_x position, int offset, __x___x____x_x___xxxx__x flags, _xxxxx_xx_____x__ editor, out bool valid)
		{
			_xx_x________x___xxxxx_x other = this._xxxx_x_xx_xx__x__xx_x__(position, offset, true);
			if (other < position)
			{
				return this._xxxx_x_xxx_____xxxx___x(other, position, flags, editor, out valid, false);
			}
			return this._xxxx_x_xxx_____xxxx___x(position, other, flags, editor, out valid, false);
		}

		/// <summary>
		/// Applies the text between two positions and returns the starting position.
		/// </summary>
		/// <param name="start">Starting position.</param>
		/// <param name="end">End position.</param>
		/// <param name="flags">Additional flags.</param>
		/// <param name="editor">Text editor that the positions relate to.</param>
		/// <param name="valid">Returns TRUE if the text was applied.</param>
		/// <param name="force">If TRUE, applies the text even when it is unchanged.</param>
		/// <returns>Starting position.</returns>
		private _xx_x________x___xxxxx_x _xxxx_x_xxx_____xxxx___x(_xx_x________x___xxxxx_x start, _xx_x________x___xxxxx_x end, __x___x____x_x___xxxx__x flags, _xxxxx_xx_____x__ editor, out bool valid, bool force = false)
		{
			lock (this.__x__xxxx_x_xx___x__)
			{
				if (flags != __x___x____x_x___xxxx__x.___xx__x_x___xxx_x_xx__x && this.______xxxx__x_______x__x(start, end, true, false) && !force)
				{
					valid = false;
					return start;
				}
				if (start == end)
				{
					valid = false;
					return start;
				}
				if (flags == __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x)
				{
					this._x____x_x__x_xx__xx(editor, ___xx_x_xxxxx_x_xx_xx__("", "1ÞjPSd"), false);
				}
				this._x_xxxxxxxx___x_x__x_xxx();
				string html = this.__x___xx_xxxxxxx____x_(start, end, false);
				this._xx____xx___xx__xx_xxx.____x_x__x_xx_x_xx_x_xx_(_x_x_x_x___x__x____x____._xx__x_x____x__x_x__xx(start, html, editor), flags);
				if (start.____x_x___x__xxxxx_x_x_ == end.____x_x___x__xxxxx_x_x_)
				{
					string line = this.__xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_);
					line = line.Substring(0, start.______xxx___x__x__x__x_x) + line.Substring(end.______xxx___x__x__x__x_x);
					this._xx___xx__xxxxxx___x_xx(start.____x_x___x__xxxxx_x_x_, line);
					this.__x_xxxx_xx__x____x_x_(start.____x_x___x__xxxxx_x_x_, flags, editor);
				}
				else
				{
					string head = this.__xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_);
					head = head.Substring(0, start.______xxx___x__x__x__x_x);
					string tail = this.__xx____x_xxxxxx_x_xx_x_(end.____x_x___x__xxxxx_x_x_);
					tail = tail.Substring(end.______xxx___x__x__x__x_x);
					this._xx___xx__xxxxxx___x_xx(start.____x_x___x__xxxxx_x_x_, head + tail);
					int removed = end.____x_x___x__xxxxx_x_x_ - start.____x_x___x__xxxxx_x_x_;
					if (removed > 0)
					{
						this.____xx_xxxxxxx_____x_x__(start.____x_x___x__xxxxx_x_x_ + 1, removed, flags, editor);
					}
					this.__x_xxxx_xx__x____x_x_(start.____x_x___x__xxxxx_x_x_, flags, editor);
				}
				this._x____x_xxxx__xx_x__x_x_(flags, editor);
				if (flags == __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x)
				{
					this.__x____x_xxxx___x____x__(editor, ___xx_x_xxxxx_x_xx_xx__("y!'7-\u00055\u000F\u001B\u001Bæ", ""));
				}
				if (this._x_x_x__x___xx_x_x___xx_ != null)
				{
					this._x_x_x__x___xx_x_x___xx_(this, _xxxx_xxx__xxx__xxx_x__.__x_xxx____x_x__x_xx___(start, end));
				}
				this.__x_xxxx__xxxx__xx__xxxx(_xxxx_xxx__xxx__xxx_x__.__x_xxx____x_x__x_xx___(start, end));
				valid = true;
				return start;
			}
		}

		/// <summary>
		/// When _xx____xx___xx__xx_xxx.____xx__xx_xx__xxx_xxx_ is TRUE, this method stacks the event for later posting. Otherwise, event is posted immediately.
		/// </summary>
		/// <param name="args">Event to post.</param>
		private void __x_xxxx__xxxx__xx__xxxx(_xxxx_xxx__xxx__xxx_x__ args)
		{
			if (this._xx____xx___xx__xx_xxx.____xx__xx_xx__xxx_xxx_)
			{
				this.______xx_xxx_xxx___x__x.Enqueue(args);
				return;
			}
			if (this._x___x__x_xx__xxx__x____ != null)
			{
				this._x___x__x_xx__xxx__x____((object) this, args);
			}
		}

		/// <summary>
		/// Dequeues and sends all stacked events.
		/// </summary>
		internal void _xxxx___xxxxxxx__x__xx_x()
		{
			while (this.______xx_xxx_xxx___x__x.Count > 0)
			{
				_xxxx_xxx__xxx__xxx_x__ args = this.______xx_xxx_xxx___x__x.Dequeue();
				if (this._x___x__x_xx__xxx__x____ != null)
				{
					this._x___x__x_xx__xxx__x____((object) this, args);
				}
			}
		}

		/// <summary>
		/// Refreshes the breakpoint cache.
		/// </summary>
		private void _x_xxxxxxxx___x_x__x_xxx()
		{
			this.____xx_x_____xxx_x__xxx(this.______xxx_x_xx___xxx_xxx);
		}

		/// <summary>
		/// Refreshes a specific breakpoint cache.
		/// </summary>
		/// <param name="target">Target list.</param>
		private void ____xx_x_____xxx_x__xxx(List<int> target)
		{
			target.Clear();
			foreach (__xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x item in this._x___xx__xx_x__x__xxx__)
			{
				if (item._x__x_xx_x_xx__x____x__ == __xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xxxx____xxx_x_xx__xx_)
				{
					if (item._x_x_xx_x_x_x_x__xxx_x_ == __xxxx___x____xxx_x___x_._x_xxx_xx__xx___x_____._xxx_xx_x_xxx___x___xxx)
					{
						target.Add(item.__x_____xxxx_xx_x____xx + 1);
					}
					else if (item._x_x_xx_x_x_x_x__xxx_x_ == __xxxx___x____xxx_x___x_._x_xxx_xx__xx___x_____._x_x___xxx_xx__x_xx_x_x)
					{
						target.Add(item.__x_____xxxx_xx_x____xx);
					}
				}
			}
		}

		/// <summary>
		/// Raises a change event for every statement whose breakpoint state differs from the cache.
		/// </summary>
		/// <param name="flags">Flags passed with the change events.</param>
		/// <param name="editor">Editor control that additional properties belong to.</param>
		private void _x____x_xxxx__xx_x__x_x_(__x___x____x_x___xxxx__x flags, _xxxxx_xx_____x__ editor)
		{
			List<int> current = new List<int>();
			this.____xx_x_____xxx_x__xxx(current);
			bool inCached = false;
			bool inCurrent = false;
			int cachedIndex = 0;
			int currentIndex = 0;
			int first = -1;
			int last = -1;
			for (int i = 0; i < this._____x___xx___x_x___xxx_; i = i + 1)
			{
				if (cachedIndex < this.______xxx_x_xx___xxx_xxx.Count && this.______xxx_x_xx___xxx_xxx[cachedIndex] == i)
				{
					inCached = !inCached;
					cachedIndex = cachedIndex + 1;
				}
				if (currentIndex < current.Count && current[currentIndex] == i)
				{
					inCurrent = !inCurrent;
					currentIndex = currentIndex + 1;
				}
				if (inCached != inCurrent)
				{
					if (this.__x_xxx__xxx____xx__x != null)
					{
						this.__x_xxx__xxx____xx__x(this, new _x__xxxx_xx__xxxx___xx__(_xxxxxxx____xx_xx_xx_x__._x_x________x_xx__x_, i, 1, false, false, flags, editor));
					}
					if (first == -1)
					{
						first = i;
					}
					last = i;
				}
			}
			if (first != -1)
			{
				for (int index = first; index < last; index += this._x___xx__xx_x_x_xxx_x_(index))
				{
				}
			}
		}
	}
}
