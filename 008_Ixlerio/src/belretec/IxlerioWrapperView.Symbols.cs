/*
 * Stores per-character widths and pairs them with a starting offset, so callers can get the width
 * of a run and the position where it ends. The first class reads both values through the second
 * class's sum, which is recomputed with a full loop on every read.
 */
using SkiaSharp;
using System.Collections.Generic;

namespace Ixlerio.belretec
{
	public class ___x__xxxx__xx_xx__x_x_
	{
		public float _xxxx_x___x__xxx__xxx_x;
		public ___xx_x___xxxxxx__xx__x_ __x___x_x__xxxx_xx_x_x__;
		public readonly bool _xxxx__x_xxxx___xx__xx;
		public float _x_xx_xxxx_xx___xx__x_x;


		/// <summary>
		/// Zero when no widths object was given, so the end position then equals the offset.
		/// </summary>
		public float ___x__x__x___x_xxxxxx__x
		{
			get
			{
				if(__x___x_x__xxxx_xx_x_x__!=null)
				{
					return __x___x_x__xxxx_xx_x_x__._xxxx_________x_x__x_xx_;
				}
				return 0;
			}
		}

		/// <summary>
		/// End position: the offset plus the total width, e.g. offset 10 with widths 3 and 4 gives
		/// 17.
		/// </summary>
		public float _xxxxx__x__xxxxx__xxxx__
		{
			get
			{
				return _xxxx_x___x__xxx__xxx_x + ___x__x__x___x_xxxxxx__x;
			}
		}


		public ___x__xxxx__xx_xx__x_x_(float offset, ___xx_x___xxxxxx__xx__x_ characterWidths, bool flag)
		{
			_xxxx_x___x__xxx__xxx_x = offset;
			__x___x_x__xxxx_xx_x_x__ = characterWidths;
			_xxxx__x_xxxx___xx__xx = flag;
		}
	}


	public class ___xx_x___xxxxxx__xx__x_
	{
		/// <summary>
		/// Contains the width of every character.
		/// </summary>
		private List<float> _widths;

		public ___xx_x___xxxxxx__xx__x_()
		{
			_widths = new List<float>();
		}


		#region Properties

		/// <summary>
		/// Recomputed on each read in time linear in the count; an empty list gives 0.
		/// </summary>
		public float _xxxx_________x_x__x_xx_
		{
			get
			{
				float total = 0;
				foreach (var width in _widths)
				{
					total += width;
				}
				return total;
			}
		}

		public int _xxxxxxxx_xx____xx__x_xx
		{
			get
			{
				return _widths.Count;
			}
		}

		#endregion
		#region Methods

		public void _xx_xxx__x_x_xxxx__xxx(float width)
		{
			_widths.Add(width);
		}

		/// <summary>
		/// The index must lie in 0..count-1, or List throws ArgumentOutOfRangeException.
		/// </summary>
		internal float __xx_xxxx___xxxxxx_xx__(int index)
		{
			return _widths[index];
		}

		#endregion
	}
}
