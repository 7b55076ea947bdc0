using System.Collections.Generic;

namespace Ixlerio.Import
{
	public class ElementHeight
	{

		public float Height;
		public HeightList Lines;
		public readonly bool IsWrapped;
		public float Top;

		public float LinesHeight
		{
			get
			{
				if (Lines != null)
					return Lines.TotalHeight;
				return 0;
			}
		}

		public float TotalHeight

		{
			get { return Height + LinesHeight; }
		}

		public ElementHeight(float height, HeightList lines,bool isWrapped)
		{
			Height = height;
			Lines = lines;
			IsWrapped = isWrapped;
		}
	}

	//keep the height of an element
	//Some elements might take a few lines, and then we need to get:
	//total height
	public class HeightList
	{
		List<float> heights;

		public HeightList()
		{
			heights = new List<float>();
		}

		public float TotalHeight
		{
			get
			{
				float height = 0;

				foreach (var lineHeight in heights)
				{
					height += lineHeight;
				}

				return height;
			}
		}


		public int Count
		{
			get { return heights.Count; }
		}

		public void Add(float height)
		{
			heights.Add(height);
		}

		internal float Get(int index)
		{
			return heights[index];
		}
	}
}
