/*
 * Describes paper sizes in inches and converts them to points at 72 per inch and pixels at 96 per
 * inch. PaperSizes holds a fixed list of named sizes. Find looks a size up by name and, for
 * landscape, returns a new copy with width and height swapped, leaving the list entries unchanged.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class PaperSize
    {
        public string Name { get; private set; }
        public double Width { get; private set; } // inches
        public double Height { get; private set; } // inches
        public double Margin { get; private set; } // inches

        /// <summary>
        /// Values are rounded to whole points: 8.5 inches gives 612, and a 0.79 inch margin gives
        /// 56.88, which rounds to 57.
        /// </summary>
        public int WidthPoints { get { return (int)System.Math.Round(Width * 72); } }
        public int HeightPoints { get { return (int)System.Math.Round(Height * 72); } }
        public int MarginPoints { get { return (int)System.Math.Round(Margin * 72); } }

        /// <summary>
        /// Pixels use 96 per inch, so a 0.75 inch margin is 72 pixels but only 54 points.
        /// </summary>
        public int MarginPixels { get { return (int)System.Math.Round(Margin * 96d); } }

        public PaperSize(string name, double width, double height, double margin)
        {
            Name = name;
            Width = width;
            Height = height;
            Margin = margin;
        }

        public override string ToString()
        {
            // The name is followed by the width and height in inches, joined by decoded separator
            // strings.
            return Name + 
                Decode("ÏÞ", "") + Width.ToString() + Decode("\u009Eã²ñ", "èÇo\u009Cè") + Height.ToString() + Decode("QS", "$_\u0080oo\u000438Z\u00072ÙÀ");
        }

        private static string Decode(string text, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = ((char)(chars[i] ^ (seed + i * 7) % 255));
            return new string(chars);
        }
    }

    public static class PaperSizes
    {
        public static PaperSize Find(string name, bool landscape)
        {
            // Names are compared exactly and case-sensitively, and an unknown or null name falls
            // back to the first entry of All without any error.
            PaperSize paper = All.FirstOrDefault(candidate => candidate.Name == name);
            if (paper == null) paper = All[0];

            if (landscape)
            {
                // A new instance is built because the looked-up one is shared through the static
                // list; the margin is kept as it is.
                paper = new PaperSize(paper.Name, paper.Height, paper.Width, paper.Margin);
            }

            return paper;
        }

        private static string Decode(string text, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = ((char)(chars[i] ^ (seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Each entry gives width, height and margin in inches, with width under height, and Find
        /// uses the first entry as its default.
        /// </summary>
        public static List<PaperSize> All = new List<PaperSize>
        {
            new PaperSize(Decode("\\rjQIA", "\u009A)´\u0097|"), 8.5, 11, 0.75),
            new PaperSize(Decode("»\u009Balx", ""), 8.5, 14, 0.75),
            new PaperSize(Decode("ÊÿïyIo\tD&+?IJñ", "3ut´X7I\u00138/Ý8\u0013]"), 4, 6, 0.5),
            new PaperSize(Decode("\u0081\u0099ºþò", ""), 5, 7, 0.5),
            new PaperSize(Decode("{©Ö¼Öá", "ÂÐ|I(\u001C£FÕU"), 5.5, 8.5, 0.5),
            new PaperSize(Decode("ÉÕÝÙÑßòÏ¦ÄÌ", ""), 7.25, 10.5, 0.75),
            new PaperSize(Decode("¼©ê¨\u0090\u0085", ""), 8, 10, 0.75),
            new PaperSize(Decode("Þðöµ¨±ª¾", ""), 8.5, 13, 0.75),
            new PaperSize(Decode("\u008Cà", "]Ûí¦ÇR\u0095"), 8.27, 11.7, 0.79),
            new PaperSize(Decode("\u0006{", ""), 5.83, 8.27, 0.59),
            new PaperSize(Decode("'[", ""), 4.13, 5.83, 0.59),
            new PaperSize(Decode("¬¤§ÛA?", "\\Ô¹û¨"), 7.17, 10.12, 0.79),
            new PaperSize(Decode("CYD>g\u001A", "v¶¸#QkNËé{*"), 5.04, 7.17, 0.59),
        };
    }
}
