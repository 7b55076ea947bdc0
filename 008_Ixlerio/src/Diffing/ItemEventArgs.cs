/*
 * Defines two immutable event payloads: ItemEventArgs carries an item, two indices, two flags, a
 * mode and a context, and ValueChangedEventArgs carries an old and a new value plus an index.
 */
using System;
using System.Web;
using static Ixlerio.MainFunctions;
using SkiaSharp;
using WelreLio.Map;
using Point = System.Drawing.Point;
using HtmlAgilityPack;

namespace Ixlerio.Diffing
{
	public class ItemEventArgs : EventArgs
	{
		public readonly __xx_xxxx___xx____xx__x_ Item;
		public readonly int FirstIndex;
		public readonly int SecondIndex;
		public readonly bool FirstFlag;
		public readonly bool SecondFlag;
		public readonly _xxxx_xx_xx__x_x_x_x_xxx Mode;
		public readonly __x_x____x__x___xx_x__ Context;
      
		public ItemEventArgs(
			__xx_xxxx___xx____xx__x_ item, 
			int firstIndex,
			int secondIndex,
			bool firstFlag,
			bool secondFlag, 
			_xxxx_xx_xx__x_x_x_x_xxx mode,
			__x_x____x__x___xx_x__ context)
		{
			Item = item;
			FirstIndex = firstIndex;
			SecondIndex = secondIndex;
			FirstFlag = firstFlag;
			SecondFlag = secondFlag;
			Mode = mode;
			Context = context;
		}
	}
   
	/// <summary>
	/// The constructor has no access modifier and is therefore private, so outside code creates
	/// instances only through ForValue or ForChange.
	/// </summary>
	public class ValueChangedEventArgs : EventArgs
	{
		public readonly __x_xxxxx__x_xx__xxx OldValue;
		public readonly int Index;
		public readonly __x_xxxxx__x_xx__xxx NewValue;
		
		public bool HasChanged
		{
			get
			{
				// Uses the != operator of the value type, so whether this compares references or
				// contents depends on that type.
				return NewValue != OldValue;
			}
		}

		ValueChangedEventArgs(
			__x_xxxxx__x_xx__xxx oldValue,
			__x_xxxxx__x_xx__xxx newValue,
			int index)
		{
			OldValue = oldValue;
			NewValue = newValue;
			Index = index;
		}

		public static ValueChangedEventArgs ForValue(
			__x_xxxxx__x_xx__xxx value,
			int index)
		{
			// Old and new are the same value, so HasChanged compares the value with itself.
			return new ValueChangedEventArgs(value, value, index);
		}

		public static ValueChangedEventArgs ForChange(
			__x_xxxxx__x_xx__xxx oldValue, 
			__x_xxxxx__x_xx__xxx newValue)
		{
			// Change events always carry index 0.
			return new ValueChangedEventArgs(oldValue, newValue, 0);
		}
	}
}
