/*
 * Holds one item's index, width, height and alignment in readonly fields that are set once in the
 * constructor and never change afterwards.
 */
using System;
using Ixlerio._x__xx__x_xxxxx_xx______;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class ItemMetrics
	{
		public readonly int Index;

		public readonly float Width;

		public readonly float Height;

		public readonly _xxxxx_xx_____x__ Alignment;

		public ItemMetrics(int index, float width, float height, _xxxxx_xx_____x__ alignment)
		{
			Index = index;
			Width = width;
			Height = height;
			Alignment = alignment;
		}
	}
}
