using Ixlerio.__xxxxx__x__________xxx____;
using Ixlerio._____x_x_x__xxxxxxxx_x___;
using Ixlerio.belretec;
using Ixlerio._x___xxxxxx__x_x_x__xxx__;
using System.Collections.Generic;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
	/// <summary>
	/// Use for some key checkers to track what key is being held onto.
	/// This is particularly useful for a simulated handling of
	/// key repeats. Because after pressing a key for a while it will
	/// show up as being both down and up. This counter will help
	/// determine which key up is significant and which is not.
	/// </summary>
	public class _xx_xxxx____x__xx__xxx_x
	{
		private Dictionary<__xx_xxxx____xxx_xxx, int>
			_pressCounts =
				new Dictionary<__xx_xxxx____xxx_xxx, int>();
		public _xx_xxxx____x__xx__xxx_x()
		{
		}

		/// <summary>
		/// Stores how many times a key is currently pressed.
		/// By <paramref name="keyEvent"></paramref>
		/// it's determined whether the count goes up or down.
		/// </summary>
		public void _xxx_____xx___x_x___x_(_x_xx_xxxx_____xx_xxx_xx
			keyEvent)
		{
			// An unseen key starts at zero so the first event can be applied.
			if (!_pressCounts.ContainsKey(
				keyEvent._xx_x_xx_x_xxx_x_____))
			{
				_pressCounts[
					keyEvent._xx_x_xx_x_xxx_x_____] =
						0;
			}

			// An up without a matching down leaves the count at zero. The check below treats that
			// as not pressed.
			_pressCounts[
				keyEvent._xx_x_xx_x_xxx_x_____] =
					System.Math.Max(0,
						_pressCounts[
							keyEvent._xx_x_xx_x_xxx_x_____] +
						(keyEvent._xx_xxx_x_x_x_xxx_x_x_
							? 1
							: -1));
		}

		/// <summary>
		/// Returns <c>true</c> when a key is still being pressed
		/// despite one of its key up events.
		/// </summary>
		public bool _____x_x____x_xxxx___xx_(
			__xx_xxxx____xxx_xxx key)
		{
			// Requires a count above zero, so zero and negative counts both read as released.
			return
				_pressCounts
					.ContainsKey(key) &&
					_pressCounts[
					key] > 0;
		}

		/// <summary>
		/// Resets all stored key states to none.
		/// </summary>
		public void __x__xx__xxxx__xxx___x()
		{
			_pressCounts.Clear();
		}
	}
}
