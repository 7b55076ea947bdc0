// The HTML-to-Markdown helpers that the span converters of this folder call as GeniusMarkdownHtmlConverter
// (no file declares it, under any name): only the members they call.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Ixlerio.Markdown;

namespace Ixlerio.ExtendedClasses
{
    public static class GeniusMarkdownHtmlConverter
    {
        private static readonly Regex ColorComponentRegex = new Regex(@"\d+", RegexOptions.Compiled);

        // The Markdown marker around struck-through text (the one IxlerioExtensions holds).
        public static string StrikethroughMarkdown => IxlerioExtensions.STRIKE_MARKDOWN;

        // The Markdown of a checked / unchecked checkbox (the markers ReverseMarkdownConverter writes, as the
        // twin Markdown/CheckboxConverter returns them).
        public static string CheckedBoxMarkdown => ReverseMarkdownConverter.CheckedMarker;

        public static string UncheckedBoxMarkdown => ReverseMarkdownConverter.UncheckedMarker;

        // The Markdown marker around underlined text.
        public static readonly string UnderlineMarkdown = "++";

        // Text with no tag and no entity needs no conversion.
        public static bool IsPlainText(string html)
        {
            return html == null || (html.IndexOf('<') < 0 && html.IndexOf('&') < 0);
        }

        // A CSS colour function (rgb(r, g, b) / rgba(...)) written with the given format: {0} red, {1} green, {2} blue.
        // A value without three components is returned as given.
        public static string ConvertColor(string value, string format)
        {
            var components = ColorComponentRegex.Matches(value ?? "");
            if (components.Count < 3)
            {
                return value;
            }

            int red = int.Parse(components[0].Value, CultureInfo.InvariantCulture);
            int green = int.Parse(components[1].Value, CultureInfo.InvariantCulture);
            int blue = int.Parse(components[2].Value, CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, format, red, green, blue);
        }
    }
}
