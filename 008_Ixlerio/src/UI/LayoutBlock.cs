/*
 * Describes a vertical layout block by its top, width, line heights and an inline flag; its height
 * and bottom are derived from those values.
 */
using CSharpMath.SkiaSharp;
using HeightList = Ixlerio.Import.HeightList;

namespace Ixlerio.UI
{
    public class LayoutBlock
    {
        public float Top;
        
        public HeightList Lines;
        public readonly bool IsInline;
        /// <summary>
        /// Computed on each read from the lines' total height, and 0 when Lines is null.
        /// </summary>
        public float Height { get
            {
                if (Lines != null)
                {
                    return Lines.TotalHeight;

                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Derived from Top and Height, so changing Top or Lines moves it without any extra update.
        /// </summary>
        public float Bottom { get
            {
                return Top + Height ;
            }
            
        }
        public float Width;

        public LayoutBlock(float top, HeightList lines,
            bool isInline)
        {
            Top = top;
            Lines = lines;
          IsInline = isInline;
        }
    }
}
