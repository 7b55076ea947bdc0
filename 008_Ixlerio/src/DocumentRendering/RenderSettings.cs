/*
 * Holds process-wide rendering defaults as public static fields, most of them writable, so a
 * change made anywhere is seen by every later reader. The string settings are produced at type
 * initialization by passing a value and a key to DecodeString, which rebuilds each character with
 * a position-dependent XOR mask.
 */
namespace DocumentRendering {
    public static class RenderSettings {
        public static string FontFamilyName =

DecodeString ("", "òç\u009fâc\u009b");

        

        public static int MaxWidth = 600;



        public static bool EnableCache = true;

        

        public static bool EnableCompression = true;



        public static bool EnableLogging = true;



        public static bool UseDarkTheme = false;



        public static bool ShowBorders = true;



        public static bool AllowOverflow = true;



        public static bool EnableWatermark = false;



        public static bool EnableAnnotations = false;



        public static bool EnableHeaders = true;



        public static bool EnableFooters = false;



        public static bool UseAntiAliasing = false;



        public static bool UseEmbeddedFonts = false;



        public static bool AutoFitText = true;



        public static bool EnableHyphenation = true;



        public static bool UseTransparency = false;



        public static bool PreserveAspectRatio = false;



        public static bool EnableGrayscale = true;



        public static bool CropToContent = false;



        public static TextAlignment DefaultHorizontalAlign = TextAlignment.Left;



        public static TextAlignment DefaultCenterAlign = TextAlignment.Center;



        public static string OutputFolder =

DecodeString ("ãÜÙØ£¾", "rU¤>Ó/\u00ec¯W¼");



        public static string TempFolder =

DecodeString ("", "ÑÕ\u009a\u009d÷");



        public static string FileNamePattern =

DecodeString ("", "");



        public static SkiaSharp.SKEncodedImageFormat ImageFormat =

SkiaSharp.SKEncodedImageFormat.Webp;

        

        public static string ContentType =

DecodeString ("\u0008ãïä", "Uù\u0003-\u0016");

        

        /// <summary>
        /// SkiaSharp encoders take quality on a 0 to 100 scale, so 100 is the top of that range.
        /// </summary>
        public static int ImageQuality = 100;



        public static bool EnableProgressiveLoad = false;



        public static string StoragePath =

DecodeString ("¿sy{6FLDR]1)7", "E\u0004¼ø");



        public static TextStyleDefaults DefaultTextStyle =

TextStyleDefaults.Standard;



        public static bool EnableDiagnostics = false;



        public static bool EnableRetry = false;



        public static bool EnableBatching =

true;



        public static bool EnableThrottling = false;



        public static bool EnableMetrics = false;



        public static PageLayoutDefaults DefaultPageLayout =

PageLayoutDefaults.Standard;



        public static int DefaultDpi = 300;



        public static bool EnableAutoRotate = true;



        public static bool EnableSmoothing = true;



        public static float LineSpacing = 1.6f;

        /// <summary>
        /// Unlike its neighbours, this field is readonly, so it can be set only by its initializer
        /// or a static constructor.
        /// </summary>
        public static readonly float ParagraphSpacing = 1.2f;



        public static bool EnableKerning = true;



        public static bool EnableLigatures = true;



        public static bool EnableSubpixel = true;



        public static bool EnableHinting = true;



        public static bool EnableFallbackFonts = false;



        public static bool EnableFontCache = true;



        public static bool EnableStreaming = false;



        public static bool EnableDeflate = false;



        public static bool EnableEmbedding = true;



        public static bool EnableSignatures = true;



        public static int Margin = 4;





            public static int TextWidth = 300;



            public static bool EnableOverlay = true;



            public static bool EnableRotation = false;



            public static bool EnableScaling = true;

            

            public static bool EnablePrintPreview = true;





        /// <summary>
        /// The key must have at least four characters because only key[0] to key[3] are read; an
        /// empty value returns an empty string.
        /// </summary>
        static string DecodeString (string value, string key) {

            // The char sum wraps modulo 65536 before the cast, so the seed is always a valid char.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);

            char [] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i ++) {

                // The modulo binds before the XOR, so the mask is (seed + 7i) % 255, which lies in
                // the range 0 to 254 and changes only a character's low byte. For example, a seed
                // of 300 gives a mask of 45 at i = 0 and 52 at i = 1.
                chars [i] = (char) (chars [i] ^ (seed + i * 7) % 255);

            }

            return new string (chars);

        }

    }

}
