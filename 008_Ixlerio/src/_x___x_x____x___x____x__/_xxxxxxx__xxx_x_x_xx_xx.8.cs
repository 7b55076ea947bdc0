using System;
using System.Linq;
using CSharpMath;
using CSharpMath.Atom;
using SkiaSharp;
using WelreLio;
using Ixlerio;

namespace Ixlerio._x___x_x____x___x____x__
{
	using TextPosition = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx;
	using TextLine = Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x;
	using TextRange = ____xx_x___xxxxx_x___x_x;
	using TextString = ____xxx_x___x____x_x__;
	using TextUtility = WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x;
	using RectUtility = WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___;

	public partial class _xxxxxxx__xxx_x_x_xx_xx: IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// The total height of this view.
		/// </summary>
		public float ____x___xxx___xx_x____x
		{
			get {
				if (_xxx___xx_xx_x_x_xxxxxxx == null) return 0;
				return Math.Max(1, _xxx___xx_xx_x_x_xxxxxxx.__xx_x__xxxxx_____x__ + _x_x_xxx_x_xx____xx____ + _x_x___xxx___xxx_xxxx___); }
		}

		/// <summary>
		/// Gets or sets the timestamp stored on the underlying document.
		/// </summary>
		public DateTime _x_____x_x_xx_x____x_x
		{
			get { return _xxx___xx_xx_x_x_xxxxxxx.__x____x_xx_xxxx_xxxx_xx; }
			set { _xxx___xx_xx_x_x_xxxxxxx.__x____x_xx_xxxx_xxxx_xx = value; }
		}


		// Smooth simulated animation stuff: //////////////////////////////////


		private void _x_xx_x_x___xx__xxx_xx(object sender, EventArgs e)
		{
			if (!_x_x_______x__x__x__xxx || __xxxx__x_x__x_____xx_xx.IsRunning && __xxxx__x_x__x_____xx_xx.ElapsedMilliseconds < 20) return; // Cap.
			__xxxx__x_x__x_____xx_xx.Restart();

			// Calculate the visible area in sheet units.
			var r = RectUtility.Scale(____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__(), 1.0f / _xxxx___x__x__xx_xx._xxxxxx____xx_x_xxxx_x__);
			if (___x_xx_x_x__x___xx_xx + __x__xxx_xxxxxxxx____x_ < r.Top)
			{
				r.Top -= _xx_____x_x__x_x_xxx___x._x__x_xxxxx_xx____x_x_;
				r.Bottom = r.Top + 1;
				____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(r); // Reveal
			}
			else if (___x_xx_x_x__x___xx_xx + __x__xxx_xxxxxxxx____x_ > r.Bottom)
			{
				r.Bottom += _xx_____x_x__x_x_xxx___x._x__x_xxxxx_xx____x_x_;
				r.Top = r.Bottom - 1;
				____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(r); // Reveal
			}
		}
		private double _____x_x_x_xx___xx_x_x => (DateTime.UtcNow - ___x_x_x___xx_xxx_x__xxx).TotalSeconds;


		// Controls: /////////////////////////////////////////////////////////




		/// <summary>
		/// Sets the vars for instantly scrolling to a character position.
		/// </summary>
		public void _xxx__x_x___xxxxx__x__xx(int position)
		{
			var visibleRect = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
			var textPosition = new TextPosition(position, 0);
			var targetRect = _x__x__xx_x_x_x_xxxx____.____xx__xx_x_x__x__x_x(textPosition, out TextRange range);
			var delta = targetRect.Top - visibleRect.Top;
			visibleRect.Offset(0, delta);
			____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(visibleRect);

			_xx___x__xx_xxx_x__x_xx_ = position;
			___x_x_x___xx_xxx_x__xxx = DateTime.UtcNow; // The time when this happened.
		}


		/// <summary>
		/// Sets the position that it should start scrolling to.  It needs the absolute position, not the actual animated position.
		/// Be sure to call _xxx__x_x___xxxxx__x__xx after this and it will then work.
		/// </summary>
		internal void _x___x__x____xxx_x_____(TextPosition position)
		{
			if (_____x_x_x_xx___xx_x_x < 1 && _xx___x__xx_xxx_x__x_xx_ != -1 && _xx___x__xx_xxx_x__x_xx_ > position.__x_x_xxx_x_xxxxx__x_xx && _xx__xxx__xx_x__x_xx_xx == position.__x_x_xxx_x_xxxxx__x_xx)
				// Animation was in progress:
				____xx__x_x__xx__xxxxxx_(_x_____x_xxx_xxxxxx__x_x); // Scroll to the absolute.
		}


		/// <summary>
		/// Records the position to restart the animation at, but not applied yet.
		/// </summary>
		internal void ___xxx_xxxxx___x_x_xx_xx(int row, float absolutePosition)
		{
			_xx__xxx__xx_x__x_xx_xx = row; // Record it.
			_x_____x_xxx_xxxxxx__x_x = absolutePosition; // Record animation position.
		}


		// Fading: ///////////////////////////////////////////////////////////


		public void _xx_xxxx___x__xx(int duration)
		{
			if (duration == 0)
			{
				____xx__xxxx_xx_x__xx_x(0, false);
				return;
			}

			// Start the fader.
			____x_xx____xxxx___xx_xx = true;
			MarkdownEditorCore.__xxx_xxxx_xxxxx_xx__(duration, new Action(() =>
			{
				____xx__xxxx_xx_x__xx_x(0, true);
				____x_xx____xxxx___xx_xx = false;
			}));
		}

		public void _x___xx__xx_______x___xx(int duration)
		{
			// Start the fader.
			_xxx__xx__xxxx__x_xxxx_ = true;
			MarkdownEditorCore.__xxx_xxxx_xxxxx_xx__(duration, new Action(() =>
			{
				____xx__xxxx_xx_x__xx_x(1, true);
				_xxx__xx__xxxx__x_xxxx_ = false;
			}));
		}

		public bool __xx__x_x__xx___xx___x_x => ___x_x_x__xx__x_x__xxxx_ == 1 && _xxx_x_x__xxx____xx_x_ == 1 && !____x_xx____xxxx___xx_xx;

		public bool _xx__xxx_xxxx__x___x____ => _xxx_x_x__xxx____xx_x_ == 1 || _xxx__xx__xxxx__x_xxxx_;


		// Sizing: ////////////////////////////////////////////////////////////


		public int ___xx__xxxx_xx_x__xx_xx(int value)
		{
			return _xxx___xx_xx_x_x_xxxxxxx._x____x____x_x_x_xx_xx__(value);
		}

		public int ___xx_x_xxx_xx_____xx___
		{
			get {
				return (int)(_x__x___x__x_x___x_xxx__ * _xx_____x_x__x_x_xxx___x._xx__x_xx__x__xx__xxx_x_); }
		}

		private void _xxxxxx_xxx_xxxx___x___x(SKRect rect)
		{
			_xxxx___x__x__xx_xx._x______xxx___xxxxxxx___(this, rect);
		}


		// Mouse: ////////////////////////////////////////////////////////////

		/// <returns>Returns the index past the last character to include or select on the specified row.</returns>
		public int ______x_x__x__xxxxxx__x(_xx_x_xx_x____xxx_xxxxxx row, TextRange range, float x, out bool straddle)
		{
			float previousWidth = 0;
			if (!string.IsNullOrEmpty(row.____xx_xxx_xx_x__x_xx_x_) && TextUtility.___xx_x_x___xxx_x_xx__x(row.____xx_xxx_xx_x__x_xx_x_[0]))
			{
				// Straddle the middle for an RTL glyph:
				var fullWidth = __x_xxx___x__xxx_x___(row, range, -1);
				for (var i = row.____xx_xxx_xx_x__x_xx_x_.Length; i > 0;i--)
				{
					var width = fullWidth - __x_xxx___x__xxx_x___(row, range, i);
					if (width > x)
					{
						float distanceBefore = x - previousWidth;
						var distanceAfter = width - x;
						if (distanceBefore < distanceAfter)
						{
							straddle = false;
							return Math.Min(i + 1, row.____xx_xxx_xx_x__x_xx_x_.Length);
						}
						else
						{
							straddle = true;
							return i; //Straddle.
						}
					}
					previousWidth = width;
				}
				straddle = false;
				return 0;
			}
			for (int i = 1; i < row.____xx_xxx_xx_x__x_xx_x_.Length + 1; i++)
			{
				var width = __x_xxx___x__xxx_x___(row, range, i);
				if (width > x)
				{
					float distanceBefore = x - previousWidth;
					var distanceAfter = width - x;
					if (distanceBefore < distanceAfter)
					{
						straddle = false;
						return i - 1;
					}
					else
					{
						straddle = true;
						return i; // Straddle.
					}
				}
				previousWidth = width;
			}
			straddle = false;
			return row.____xx_xxx_xx_x__x_xx_x_.Length;
		}


		/// <returns>Returns the position including or selecting on the specified row.</returns>
		private TextPosition _xx_xxxx______xx__xx_x__(TextPosition position)
		{
			var structuralStart = TextPosition.None;
			TextLine line;

			// If inside a structural line, remember where it starts.
			if (TextString.__xx_xxxx_x___x__x_xxx(position, out line) && position > line.__x_xxxx_xx_____x_x_xxxx)
				structuralStart = line.__x_xxxx_xx_____x_x_xxxx;

			if (structuralStart == TextPosition.None && TextString.___xx_xxx_xx_xxx___xxx(position.__x_x_xxx_x_xxxxx__x_xx))
			{
				var lines = TextString._xx__xxx____x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx);
				int lineIndex = TextLine._xx_x___x_x___x_______xx(position, lines);
				if (lineIndex == -1) lineIndex = 0;
				structuralStart = lines[lineIndex].__x_xxxx_xx_____x_x_xxxx;
			}

			// Find all the row ranges of the paragraph.
			var rows = _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(position.__x_x_xxx_x_xxxxx__x_xx, false);

			// Get the last row's last position as a start.
			var result = rows[rows.Count - 1][rows[rows.Count - 1]._x____xxxx__xxxxx__x_xx - 1]._xx__x__x__xx_xxx__x__;

			bool found = false;
			for (int rowIndex = 0; rowIndex < rows.Count && !found; rowIndex++)
			{
				_xxx___x_x__xx_x__x__xx_<TextRange> rowRanges = rows[rowIndex];
				for (int rangeIndex = 0; rangeIndex < rowRanges._x____xxxx__xxxxx__x_xx && !found; rangeIndex++)
				{
					if (rowRanges[rangeIndex].___xx__xxxxx__x__x__xxxx && rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_ >= position ||
						!rowRanges[rangeIndex].___xx__xxxxx__x__x__xxxx && rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_ > position)
					{
						found = true;
						result = rowRanges[rangeIndex]._xx__x__x__xx_xxx__x__; // Position.
						if (result == position) result = new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, 0);
					}
				}
			}

			// If a structural character is leftwards, then go to this.
			if (structuralStart != TextPosition.None && result < structuralStart)
				result = structuralStart;

			return result;
		}


		/// <returns>Returns the position including or selecting on the specified row.</returns>
		private TextPosition _xxxxxxx_x____xx_x_xx___(TextPosition position)
		{
			var structuralEnd = TextPosition.None;
			TextLine line;

			// If inside a structural line, remember where it ends.
			if (TextString.__xx_xxxx_x___x__x_xxx(position, out line) && position < line._x_xxx______xxx___x___x_)
				structuralEnd = line._x_xxx______xxx___x___x_;

			if (structuralEnd == TextPosition.None && TextString.___xx_xxx_xx_xxx___xxx(position.__x_x_xxx_x_xxxxx__x_xx))
			{
				var lines = TextString._xx__xxx____x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx);
				int lineIndex = TextLine._xx_x___x_x___x_______xx(position, lines);
				if (lineIndex == -1) lineIndex = lines.Count - 1;
				structuralEnd = lines[lineIndex]._x_xxx______xxx___x___x_;
			}

			// Find all the row ranges of the paragraph.
			var rows = _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(position.__x_x_xxx_x_xxxxx__x_xx, false);

			// Get the last row's last position as a start.
			var result = rows[rows.Count - 1][rows[rows.Count - 1]._x____xxxx__xxxxx__x_xx - 1]._x_x__x__x_x_x_xxxxx_;

			bool found = false;
			for (int rowIndex = 0; rowIndex < rows.Count && !found; rowIndex++)
			{
				_xxx___x_x__xx_x__x__xx_<TextRange> rowRanges = rows[rowIndex];
				for (int rangeIndex = 0; rangeIndex < rowRanges._x____xxxx__xxxxx__x_xx && !found; rangeIndex++)
				{
					if (rowRanges[rangeIndex].___xx__xxxxx__x__x__xxxx && rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_ >= position ||
						!rowRanges[rangeIndex].___xx__xxxxx__x__x__xxxx && rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_ > position)
					{
						found = true;
						if (rowRanges[rangeIndex]._x_x_x___x__xx_xx_____x._x____x_x_xxxx___xxx_xx)
							result = rowRanges[rangeIndex]._x_x_x___x__xx_xx_____x._x___x_x_x__x_______;
						else
						{
							result = rowRanges[rangeIndex].___xx__xxxxx__x__x__xxxx ?
								rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_ :
								TextPosition._x__xx___x__x___x(rowRanges[rangeIndex]._x_x__x__x_x_x_xxxxx_, -1);
							if (result == position) // If no characters, place at the end of the paragraph.
							    result = new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, TextString.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx).Length);
						}
					}
				}
			}

			// If a structural character is rightwards, then go to this.
			if (structuralEnd != TextPosition.None && result > structuralEnd)
				result = structuralEnd;

			return result;
		}





		/// <summary>
		/// Move left or right.
		/// </summary>
		private TextPosition __x__x__x___xxx__x__xxxx(TextPosition position, int direction)
		{
			if (direction != -1 && direction != 1) throw new Exception(_x_x_x__x_xx_x___xx_x_x_("DzmCEYS\u001E!)?.\0", "\r-\u007FSx@ÛëÌ"));
			if (direction == 1)
			{
				string s = TextString.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx);
				if (position.__x__x___xxx_x_____xxx_ == s.Length)
				{
					if (position.__x_x_xxx_x_xxxxx__x_xx == TextString._xxx__x_x__xxx__x_xx_x - 1) return position; // End of document.
					else
					{
						s = TextString.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx + 1);
						return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx + 1, s.Length);
					}
				}
				else return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, s.Length);
			}
			if (position.__x__x___xxx_x_____xxx_ == 0)
			{
				if (position.__x_x_xxx_x_xxxxx__x_xx == 0) return position;
				return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx - 1, 0);
			}
			else return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, 0);
		}


		/// <summary>
		/// Move left or right by a word.
		/// </summary>
		private TextPosition ___xxxx__x__xxx____xxx__(TextPosition position, int direction)
		{
			if (direction != -1 && direction != 1) throw new Exception(_x_x_x__x_xx_x___xx_x_x_("\u0008&971\r\u000FR\u001Dåëúô", ""));
			string text = TextString.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx);
			char before, after;
			int index;
			if (direction == 1)
			{
				if (position.__x__x___xxx_x_____xxx_ == text.Length)
				{
					if (position.__x_x_xxx_x_xxxxx__x_xx == TextString._xxx__x_x__xxx__x_xx_x - 1) return position;
					return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx + 1, 0);
				}
				index = position.__x__x___xxx_x_____xxx_;
				while (true)
				{
					TextUtility.__x_xx_xx_x__x_xxxx___x_(text, index, out before, out after);
					if (TextUtility.__xx___x_x__x_____xxxxx(after) || index == text.Length) break;
					index++;
				}
				while (true)
				{
					TextUtility.__x_xx_xx_x__x_xxxx___x_(text, index, out before, out after);
					if (!TextUtility.__x__xxx_x_xx____xxxx__(after) || index == text.Length) break;
					index++;
				}
				return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, index);
			}
			else
			{
				if (position.__x__x___xxx_x_____xxx_ == 0)
				{
					if (position.__x_x_xxx_x_xxxxx__x_xx == 0) return position;
					string previousText = TextString.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx - 1);
					return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx - 1, previousText.Length);
				}
				index = position.__x__x___xxx_x_____xxx_;
				while (true)
				{
					TextUtility.__x_xx_xx_x__x_xxxx___x_(text, index, out before, out after);
					if (TextUtility.__xx___x_x__x_____xxxxx(before) || index == 0) break;
					index--;
				}
				return new TextPosition(position.__x_x_xxx_x_xxxxx__x_xx, index);
			}
		}
	}
}
