// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public class IxlerioDocPosition
    {
    }
}

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    using System;
    using System.Net.Http;
    using SkiaSharp;

    /// <summary>An image source as the image class gets it: the path, and the options after '#'
    /// (ParseOptions). The option names are hidden constants that stand nowhere, so scale, fixed
    /// scale and label stay unset.</summary>
    public class ImageSourceInfo
    {
        public readonly string Path;
        public readonly string Label;
        public readonly int? ScalePercent;
        public readonly int? FixedScalePercent;

        public ImageSourceInfo(string source)
        {
            int hashIndex = source.IndexOf('#');
            Path = hashIndex == -1 ? source : source.Substring(0, hashIndex);
        }
    }

    /// <summary>Where an image source is fetched from: web addresses and data URIs.</summary>
    public static class MediaHelper
    {
        public static readonly HttpClient Client = new HttpClient();

        public static bool IsWebUrl(string source)
        {
            return Uri.TryCreate(source, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>A base64 data URI (RFC 2397); the extension is the media subtype.</summary>
        public static bool TryParseDataUri(string source, out string extension)
        {
            extension = null;
            int commaIndex = source.IndexOf(',');
            if (!source.StartsWith("data:", StringComparison.OrdinalIgnoreCase) || commaIndex == -1)
                return false;
            string mediaType = source.Substring(5, commaIndex - 5);
            int slash = mediaType.IndexOf('/');
            int end = mediaType.IndexOfAny(new[] { ';', '+' });
            if (slash == -1 || !mediaType.EndsWith(";base64", StringComparison.OrdinalIgnoreCase))
                return false;
            extension = "." + mediaType.Substring(slash + 1, end - slash - 1);
            return true;
        }
    }

    /// <summary>A formula image source: the expression after the image class's math prefix (up to the
    /// options after '#') and the colour it is drawn in.</summary>
    public class LatexSource
    {
        public string Expression;
        public SKColor Color = SKColors.Black;

        public static LatexSource Parse(string source)
        {
            string text = source.Substring(CachedNoteImage._xxxxx_xx__xx_____x_xx_.Length);
            int hashIndex = text.IndexOf('#');
            return new LatexSource { Expression = hashIndex == -1 ? text : text.Substring(0, hashIndex) };
        }
    }
}

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{

}
