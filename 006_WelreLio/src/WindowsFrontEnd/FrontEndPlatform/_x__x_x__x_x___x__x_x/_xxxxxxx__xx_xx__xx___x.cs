/*
 * Implements the platform graphics interface on top of a WPF DrawingContext: a host passes in a
 * context, then the shape, path, text and image calls draw into it and push and pop clips,
 * transforms and opacity around their work. Text is drawn either as vector FormattedText or as a
 * bitmap pre-rendered at the host's DPI scale, chosen by a settings flag on each call. Font family
 * names become Typefaces through a static cache, which asks an optional static locator for a font
 * folder before falling back to the system font of that name. Formatted text, text sizes, text
 * bitmaps and gradient image backgrounds come from keyed containers that are built with factory
 * lambdas and emptied through two public methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using CoreFx.System.Drawing;
using global::WelreLio._____x__x__x_xx___x_x_;
using global::WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using global::WelreLio._xx_x_____x___x;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform._x__x_x__x_x___x__x_x
{
    public sealed class _xxxxxxx__xx_xx__xx___x : global::WelreLio._x__xx________xx___x___x.IPlatformGraphics
    {
        /// <summary>
        /// Static logger shared by every instance; GetTypeface uses it to report exceptions raised
        /// while loading fonts from a located folder.
        /// </summary>
        private static readonly ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger( Decode( "" , "" ) );
        private readonly _xx__x_xx_x___x_xxx_xxxx _imageManager;
        private readonly _xx_x_____x___x._xx_xx_x____xx______xxx_ _settings;
        /// <summary>
        /// Set by the context method below and used by every draw, clip and pop call, so that
        /// method must run before any drawing; nothing here checks for null.
        /// </summary>
        private DrawingContext _drawingContext;
        /// <summary>
        /// Read on each text draw call, so the choice between vector text and bitmap text is made
        /// per call, not once at construction.
        /// </summary>
        private bool UseBitmapText
        {
            get
            {
                return _settings._xx_xxxx_xx__xxxxxx_xx_;
            }
        }
        /// <summary>
        /// Static, so one locator is shared by all instances; it is assigned through the public
        /// static setter further down.
        /// </summary>
        private static WelreLio._____x__x__x_xx___x_x_.ITypefaceLocator TypefaceLocator { get; set; }
        /// <summary>
        /// Key is colour, text, family, size and the horizontal and vertical DPI scales, so the
        /// same text at a new colour or monitor scale gets its own bitmap.
        /// </summary>
        private readonly WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, string, string, float, double, double>, ImageSource> _textBitmapCache = new WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, string, string, float, double, double >, ImageSource>(key =>
        {
            global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ color = key.Item1;
            string text = key.Item2;
            string fontFamily = key.Item3;
            float fontSize = key.Item4;
            double scaleX = key.Item5;
            double scaleY = key.Item6;
            SolidColorBrush brush = new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(color));
            Typeface typeface = GetTypeface(fontFamily);
            FormattedText formattedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, fontSize, brush);
            // Pixel size is the DIP size times the DPI scale, at least 1 so the bitmap never has a
            // zero dimension; e.g. text 50.4 DIPs wide at scale 1.5 gives (int)75.6 = 75 pixels.
            int width = (int)Math.Max(1, formattedText.WidthIncludingTrailingWhitespace * scaleX);
            int height = (int)Math.Max(1, formattedText.Height * scaleY);
            // DPI of 96 times the scale makes the bitmap's DIP size match the text again (75 px at
            // 144 DPI is 50 DIPs), which is why the draw call can use textImage.Width and Height
            // directly.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, scaleX * 96.0, scaleY * 96.0, PixelFormats.Default);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawText(formattedText, new Point(0d, 0d));
            }
            bitmap.Render((Visual)visual);
            // Freezing makes the finished bitmap read-only, so one instance can be handed out for
            // many draws.
            bitmap.Freeze();
            return bitmap;
        });
        /// <summary>
        /// Looks in the static cache first; otherwise it tries the locator and falls back to new
        /// Typeface(fontFamily). Whatever it finds, the fallback included, is stored, so a family
        /// that failed once is not retried even if a locator is set later.
        /// </summary>
        private static Typeface GetTypeface( string fontFamily )
        {
            if ( TypefaceCache.ContainsKey( fontFamily ) )
            {
                return TypefaceCache[ fontFamily ];
            }

            Typeface typeface = null;
            string fontFolder = null;

            try
            {
                // The locator is consulted only when one has been registered and it reports the
                // family; otherwise the code skips straight to the system-font fallback.
                if ( TypefaceLocator != null && TypefaceLocator.____x__x_x_xxxx__x_x__x( fontFamily ) )
                {
                    fontFolder = TypefaceLocator._xxx_x_x__x_x_x___xx_x_x( fontFamily , 400 , 5 , false , false );

                    // The folder URI is built from a decoded prefix, the located folder, a decoded
                    // separator and the family name; any failure in the lookup or the URI lands in
                    // the catch below.
                    ICollection<Typeface> typefaces = Fonts.GetTypefaces( new Uri( Decode( "ÔÐ¬¢ôúóÌ" , "wOÁ*õ" ) + fontFolder + Decode( "ñ\u0097" , "ò\u0088Ó^[òiSà\u008AÞ\u000EH" ) + fontFamily ) );

                    Typeface selected = null;
                    // Simulated bold or oblique faces are never chosen. A candidate whose style
                    // matches the decoded name replaces the current choice, and one that also has
                    // weight 400 ends the search. If nothing matches, the first non-simulated face
                    // stays selected. For example, A (other style), B (match, 700) and C (match,
                    // 400) go A, then B, then C and stop.
                    foreach ( Typeface candidate in typefaces )
                    {
                        if ( candidate.IsBoldSimulated || candidate.IsObliqueSimulated )
                        {
                            continue;
                        }

                        if ( candidate.Style.ToString() == Decode( "nH\\X]/" , "\u001A7ßîÓ\u007FßAÆÓ`EÛ" ) )
                        {
                            selected = candidate;

                            if ( candidate.Weight == FontWeight.FromOpenTypeWeight( 400 ) )
                            {
                                selected = candidate;
                                break;
                            }
                        }

                        if ( selected == null )
                        {
                            selected = candidate;
                        }
                    }

                    // If every candidate was simulated or the collection was empty, selected is
                    // still null here and the fallback after the try block applies.
                    typeface = selected;
                }
            }
            catch ( Exception exception )
            {
                // Logs the family, the folder (still null if the failure came before the locator
                // returned one) and the exception text, then continues to the fallback instead of
                // rethrowing.
                Logger.__x__x__xx__x_xx_x_xx_x_( global::WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x( Decode( "" , "Í\u0097¤Ò{" ) + fontFamily + Decode( "\u008DÒÉ\u00AD¤ð" , "ãÚ«¦Þú´Ý±©àåÓ±Ô¥Ößßö­ß½" ) + fontFolder + Decode( "" , "Çð]`\u000E\u001D" ) + string.Format( "{0}" , exception ) ) );
            }
            if (typeface == null)
                typeface = new Typeface(fontFamily);
            TypefaceCache[fontFamily] = typeface;
            return TypefaceCache[ fontFamily ];
        }
        /// <summary>
        /// Static and keyed by family name, so resolved Typefaces are shared across all instances
        /// of this class.
        /// </summary>
        private static Dictionary<string, Typeface> TypefaceCache = new Dictionary<string, Typeface>();
        /// <summary>
        /// Builds a 16-bit seed from the sum of the first four key characters, then XORs each
        /// character with (seed + index * 7) % 255. For example, key codes 10, 20, 30 and 40 give
        /// seed 100, and index 2 is XORed with 114.
        /// </summary>
        private static string Decode( string value , string key )
        {
            char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] chars = value.ToCharArray();
            for ( int index = 0 ; index < chars.Length ;
                  index++ )
            {
                chars[ index ] = ( char )( chars[ index ] ^
                                                                              ( seed + index *
                                                                                  7 ) % 255 );
            }

            return new string( chars );
        }
        /// <summary>
        /// Registers the static locator used by GetTypeface; families resolved before this call
        /// keep their cached fallback.
        /// </summary>
        public static void ____x_xx______xx_xxxxx_( WelreLio._____x__x__x_xx___x_x_.ITypefaceLocator locator )
        {
            TypefaceLocator = locator;
        }
        /// <summary>
        /// Host object for the drawing; bitmap text reads DPI from it only when it is a
        /// FrameworkElement, and any other value leaves the scale at 1.
        /// </summary>
        public object _x__x__x____xxx__x__x { get; set; }
        public global::WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.IImageManager _xxx_xxx____xxx_xx___x_
        {
            get
            {
                return _imageManager;
            }
        }
        /// <summary>
        /// Brush is null here because the draw call sets the foreground on each use, so colour does
        /// not need to be part of the key.
        /// </summary>
        private readonly WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<string, string, float>, FormattedText> _formattedTextCache = new WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<string, string, float>, FormattedText>(key =>
        {
            return new FormattedText( key.Item1 , System.Globalization.CultureInfo.CurrentCulture , System.Windows.FlowDirection.LeftToRight , GetTypeface( key.Item2 ) , key.Item3 , null );
        });
        private readonly WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<string, string, float>, SizeF> _textSizeCache = new WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<string, string, float>, SizeF>(key =>
        {
            // A non-positive font size or a null or empty family yields a zero size without
            // building any text; empty text is still measured.
            if (key.Item3 <= 0.0f || string.IsNullOrEmpty(key.Item2))
            {
                return new SizeF(0f, 0f);
            }

            var formattedText = new FormattedText(key.Item1, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, GetTypeface(key.Item2), key.Item3, null);
            // Width includes trailing whitespace, so "ab " measures wider than "ab", the same
            // measure used when sizing text bitmaps.
            return new SizeF((float)formattedText.WidthIncludingTrailingWhitespace, (float)formattedText.Height);
        });
        internal _xxxxxxx__xx_xx__xx___x( _xx__x_xx_x___x_xxx_xxxx imageManager , WelreLio._xx_x_____x___x._xx_xx_x____xx______xxx_ settings )
        {
            _imageManager = imageManager;
            _settings = settings;
        }
        public void __xx_x_x_x_x_xx_x_x_x_xx( object context )
        {
            // The cast throws InvalidCastException for anything that is not a WPF DrawingContext.
            _drawingContext = (DrawingContext)context;
        }
        public void ___xxx_x_x___xxxx_x__x_()
        {
        }
        /// <summary>
        /// When the image's flag is false, the source is taken from the manager only if it reports
        /// the image as available; otherwise the manager's other method is called with it and
        /// source stays null, so only the gradient background is drawn this time.
        /// </summary>
        public void _x___xxx_____x___x_x_xx( global::WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x image , global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ outerColor , global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ innerColor , RectangleF destination , RectangleF bounds , global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_x_x___x___xxx_xx fitMode )
        {
            ImageSource source = null;

            if (!image.__x_xx_xx_xx__x_xx_x_x_)
            {
                if (_imageManager.__xx___x__xxxxx_xx_x_x_(image))
                {
                    source = _imageManager.___xxxxx_xxxx_xxx_x_xx(image);
                }
                else
                {
                    _imageManager._x_x_x_x_xxx___xx_x_xx_x(image);
                }
            }

            // The key holds the source reference, both colours, the bounds and the fit mode, so a
            // null source and a loaded source for the same bounds produce separate bitmaps.
            ImageSource rendered = _imageBackgroundCache.___xxx__x_xx__xxx____x_(new Tuple<ImageSource, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, RectangleF, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_x_x___x___xxx_xx>(source, outerColor, innerColor, bounds, fitMode));
            // The pre-rendered bitmap is stretched into destination, which may differ in size from
            // the bounds it was rendered at.
            _drawingContext.DrawImage(rendered, _xx___xxx___xx__x_xxx_x._x_xxx__xx__x_xxx_____(destination));
        }
        private readonly WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<ImageSource, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, RectangleF, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_x_x___x___xxx_xx>, ImageSource> _imageBackgroundCache = new WelreLio._____x__x__x_xx___x_x_._xx___x_x______xx_xx_xxx<Tuple<ImageSource, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, RectangleF, global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_x_x___x___xxx_xx>, ImageSource>(key =>
        {
            ImageSource source = key.Item1;
            System.Windows.Media.Color outerColor = __x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(key.Item2);
            System.Windows.Media.Color innerColor = __x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(key.Item3);
            RectangleF bounds = key.Item4;
            global::WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_x_x___x___xxx_xx fitMode = key.Item5;
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                // Outer colour at both ends and inner colour in the middle; at angle 90 the brush
                // runs top to bottom, so the band is lightest or darkest across the vertical
                // centre.
                GradientStopCollection gradientStops = new GradientStopCollection(new[]{
                        new GradientStop(outerColor, 0.0),
                        new GradientStop(innerColor, 0.5),
                        new GradientStop(outerColor, 1.0)
                    });
                context.DrawRectangle(new LinearGradientBrush(gradientStops, 90.0), null, _xx___xxx___xx__x_xxx_x._x_xxx__xx__x_xxx_____(bounds));
                if (source != null)
                {
                    // Fits the source's own size into the bounds using the fit mode before drawing
                    // it over the gradient.
                    RectangleF imageRect = WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___._x_xx_xxxxx_x__x__x_xx_.___x_____xxx___x_xx_xxx(bounds, new SizeF((float)source.Width, (float)source.Height), 0, true, fitMode);
                    context.DrawImage(source, _xx___xxx___xx__x_xxx_x._x_xxx__xx__x_xxx_____(imageRect));
                }
            }
            // Pixel size is the bounds truncated to whole numbers at 96 DPI, e.g. 120.8 × 40.5
            // gives 120 × 40 pixels.
            var bitmap = new RenderTargetBitmap((int)bounds.Width, (int)bounds.Height, 96.0, 96.0, PixelFormats.Default);
            bitmap.Render((Visual)visual);
            bitmap.Freeze();
            return bitmap;
        });
        /// <summary>
        /// Calls one container method on the background, text-bitmap and formatted-text containers;
        /// the text-size container is left untouched here.
        /// </summary>
        public void __xx_xx__x__x___x_x___xx()
        {
            _imageBackgroundCache.__xxx___x_xxx__x_x__x();
            _textBitmapCache.__xxx___x_xxx__x_x__x();
            _formattedTextCache.__xxx___x_xxx__x_x__x();
        }
        /// <summary>
        /// Calls the other container method on all four containers, and for the text-size container
        /// the first method as well.
        /// </summary>
        public void _x_xxxxx_xx__x_xx_x_xx()
        {
            _imageBackgroundCache.___x___xxx_x___xxx_x___();
            _textBitmapCache.___x___xxx_x___xxx_x___();
            _formattedTextCache.___x___xxx_x___xxx_x___();
            _textSizeCache.___x___xxx_x___xxx_x___();
            _textSizeCache.__xxx___x_xxx__x_x__x();
        }
        public void _x__xxx_xx_x_xx_x_x____x( RectangleF clip )
        {
            // Each call must be matched by one call to the pop method below, since both share the
            // DrawingContext's single push stack.
            _drawingContext.PushClip( new RectangleGeometry( new Rect( ( double )clip.X , ( double )clip.Y , ( double )clip.Width , ( double )clip.Height ) ) );
        }
        public void __x_xx_x__x_____x_xx__x_()
        {
            _drawingContext.Pop();
        }
        /// <summary>
        /// Results for the same text, family and size come from the text-size container rather than
        /// a new measurement each call.
        /// </summary>
        public SizeF _xx__xxx_xxx_x_x_x___xxx( string text , string fontFamily , float fontSize )
        {
            return _textSizeCache.___xxx__x_xx__xxx____x_(new Tuple<string, string, float>(text, fontFamily, fontSize));
        }

        public void _xxx___x__x_xxxxxx_xxxxx( global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ fillColor , global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ strokeColor , float strokeWidth , PointF center , float radius)
        {
            Brush fill = new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(fillColor));
            Pen pen = new Pen(new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(strokeColor)), strokeWidth);
            // Radius is used for both axes, so this always draws a circle centred on center.
            _drawingContext.DrawEllipse(fill, pen, new Point(center.X, center.Y), radius, radius);
        }
        public void _xx_xx_xx____xxx____xx( global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ fillColor , global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ strokeColor , float strokeWidth , RectangleF rect , float rotation , float cornerRadius , global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx lineStyle , float dashOffset )
        {
            Brush fill = new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(fillColor));
            Pen pen = default;
            if (lineStyle == global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx.Dashed)
            {
                pen = new Pen(System.Windows.Media.Brushes.Black, ( double )strokeWidth);
                // WPF dash lengths are multiples of pen thickness, so dividing by thickness keeps
                // dashes at 5 units; e.g. thickness 2 gives {2.5, 2.5}, which is 5 on and 5 off.
                pen.DashStyle = new DashStyle(new double[] { 5 / pen.Thickness, 5 / pen.Thickness }, dashOffset);
            }
            else if (lineStyle == global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx.Dotted)
            {
                pen = new Pen(System.Windows.Media.Brushes.Black, ( double )strokeWidth);
                // Same scaling as the dashed case, giving 0.75-unit dots with 4-unit gaps at any
                // stroke width.
                pen.DashStyle = new DashStyle(new double[] { 0.75 / pen.Thickness, 4 / pen.Thickness }, dashOffset);
            }
            else
            {
                pen = new Pen(new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(strokeColor)), ( double )strokeWidth);
            }

            if (rotation != 0f)
            {
                // The helper converts the rotation and the result is negated; the pivot is the
                // rectangle's top-left corner.
                RotateTransform rotateTransform = new RotateTransform(__x_x__xxxx___x_x__x_xx._xxx_xx_x_x__xxxx__x_xxx(rotation) * -1.0, ( double )rect.X, ( double )rect.Y);
                _drawingContext.PushTransform(rotateTransform);
            }
            _drawingContext.DrawRoundedRectangle(fill, pen, _xx___xxx___xx__x_xxx_x._x_xxx__xx__x_xxx_____(rect), ( double )cornerRadius, ( double )cornerRadius);
            // The pop is guarded by the same test as the push, so the transform stack stays
            // balanced for unrotated rectangles.
            if (rotation != 0f)
            {
                _drawingContext.Pop();
            }
        }
        public void __xxxxx_xxx_x_x_xx_xxxxx( global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ color , float width , PointF[] points , bool dotted , float dashOffset )
        {
            // Needs at least four points: points[0] is the start, and points 1 to 3 become the two
            // control points and the end of one cubic segment.
            BezierSegment bezier = new BezierSegment( _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( points[ 1 ] ) , _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( points[ 2 ] ) , _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( points[ 3 ] ) , true );
            PathFigure figure = new PathFigure( _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( points[ 0 ] ) , new PathSegment[] { bezier } , false );
            PathGeometry geometry = new PathGeometry( new PathFigure[] { figure } );
            Pen pen = default;
            if (dotted)
            {
                pen = new Pen( new SolidColorBrush( __x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx( color ) ) , ( double )width );
                // A near-zero dash with round caps draws dots; the gap, in thickness units, grows
                // slowly with width (width 1 gives 3, width 4 about 3.45), and the offset is
                // negated and divided by width^0.4.
                pen.DashStyle = new DashStyle( new double[] { 0.05 , Math.Pow( ( double )width , 0.1 ) * 3.0 } , dashOffset * -1f / Math.Pow( ( double )width , 0.4 ) );
                pen.DashCap = System.Windows.Media.PenLineCap.Round;
            }
            else
            {
                pen = new Pen( new SolidColorBrush( __x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx( color ) ) , ( double )width );
            }
            // Fill is null, so only the stroke of the open curve is drawn.
            _drawingContext.DrawGeometry( null , pen , geometry );
        }

        public void _x___x__x___x_x______xx( global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ fillColor , global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ strokeColor , float strokeWidth , List<global::WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_.IPathCommand> commands , global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx lineStyle = global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx.Solid , float dashOffset = 0f )
        {
            Brush fill = new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(fillColor));
            Pen pen = default;
            if (lineStyle == global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx.Dashed)
            {
                pen = new Pen(System.Windows.Media.Brushes.Black, ( double )strokeWidth);
                pen.DashStyle = new DashStyle(new double[] { 5 / pen.Thickness, 5 / pen.Thickness }, dashOffset);
            }
            else if (lineStyle == global::WelreLio._x__xx________xx___x___x.____xx_____x__x_xxx.Dotted)
            {
                pen = new Pen(System.Windows.Media.Brushes.Black, ( double )strokeWidth);
                pen.DashStyle = new DashStyle(new double[] { 0.75 / pen.Thickness, 4 / pen.Thickness }, dashOffset);
            }
            else
            {
                pen = new Pen(new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(strokeColor)), ( double )strokeWidth);
            }

            // Bevel joins apply to every figure the commands produce.
            pen.LineJoin = PenLineJoin.Bevel;
            // Segments before the first move-to start from (0, 0).
            Point startPoint = new Point( 0 , 0 );
            List<PathSegment> segments = new List<PathSegment>();
            List<PathFigure> figures = new List<PathFigure>();
            foreach ( WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_.IPathCommand command in commands )
            {
                WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_._x____xxxx__x_x_x__xxxxx moveTo = command as WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_._x____xxxx__x_x_x__xxxxx;
                if (moveTo != null)
                {
                    // A move-to ends the current figure as an open figure, but only if it already
                    // has segments, so repeated move-tos add no empty figures.
                    if (segments.Count > 0)
                    {
                        var figure = new PathFigure( startPoint , segments , false );
                        figures.Add( figure );
                        segments.Clear();
                    }

                    startPoint = _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( moveTo.__xx_xxx__x___xxx_x___x_ );
                    continue;
                }

                var lineTo = command as WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_._xx__x_x___x__xxxx__x_;
                if (lineTo != null)
                {
                    Point point = _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( lineTo.__xx__x_xx__x_xxx_x__xx_ );
                    segments.Add( new LineSegment( point , true ) );
                    continue;
                }

                var curveTo = command as WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_.__x__x_x_xx__x_x___xx_x_;
                if (curveTo != null)
                {
                    BezierSegment bezier = new BezierSegment( _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( curveTo._x_x_x__xx____xx_xxx_ ) , _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( curveTo.____x_xx_x_xxx__x_x_xxx ) , _xx___xxx___xx__x_xxx_x._xx________x_xxxxxx__xx_( curveTo._x_x___x_xxxx___xxx_xxx ) , true );
                    segments.Add( bezier );
                    continue;
                }

                var arc = command as WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__._xxx__xxx______xxxxx_._x_x_x_x_x___x_xx__xxxx;
                if (arc != null)
                {
                    // The end point is centre plus radius times (cos, sin) of the end angle, with
                    // angles in radians; the segment begins at the current point, not at the
                    // computed start angle.
                    float endX = arc._xxx_x____xx__xxxx_xx +
                          arc.___x_______x_xx_xx__ * ( float )Math.Cos( arc.__x___xx_x_xxx___xx__x__ );
                    float endY = arc.__x_x_xxxx__xx_xx_x_xx_ +
                         arc.___x_______x_xx_xx__ * ( float )Math.Sin( arc.__x___xx_x_xxx___xx__x__ );
                    float sweepAngle = arc.__x___xx_x_xxx___xx__x__ - arc.__x____x____xxx_x__xxxx_;
                    var endPoint = new Point( endX , endY );
                    var size = new Size( arc.___x_______x_xx_xx__ , arc.___x_______x_xx_xx__ );
                    // Sweeps beyond π in either direction need the large-arc flag; e.g. start 0
                    // and end 3π/2 sweep about 4.71, which is large.
                    bool isLargeArc = sweepAngle > Math.PI || sweepAngle < -Math.PI;
                    var sweepDirection = arc._xx_xx__x_xx_x__xx___xxx ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
                    var arcSegment = new ArcSegment( endPoint , size , 0 , isLargeArc , sweepDirection , true );
                    segments.Add( arcSegment );
                }
            }

            // The figure still pending at the end is closed, unlike figures ended by a move-to;
            // commands of unrecognised types add nothing.
            if (segments.Count > 0)
            {
                var lastFigure = new PathFigure( startPoint , segments , true );
                figures.Add( lastFigure );
                segments.Clear();
            }

            PathGeometry geometry = new PathGeometry( figures );
            _drawingContext.DrawGeometry( fill , pen , geometry );
        }

        public void _x_xx__xxx______x_xxxx__( global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ color , string text , string fontFamily , float fontSize , PointF location , float rotation )
        {
            // Returning before any push means tiny text leaves the transform stack unchanged.
            if (fontSize < 1.0f)
            {
                return;
            }
            // Rotation pivots on the text origin, and the pop at the end mirrors this test.
            if (rotation != 0.0f)
            {
                RotateTransform rotateTransform = new RotateTransform(__x_x__xxxx___x_x__x_xx._xxx_xx_x_x__xxxx__x_xxx(rotation) * -1.0, ( double )location.X, ( double )location.Y);
                _drawingContext.PushTransform(rotateTransform);
            }

            if (!UseBitmapText)
            {
                FormattedText formattedText =  _formattedTextCache.___xxx__x_xx__xxx____x_(new Tuple<string, string, float>(text, fontFamily, fontSize));
                // The cached FormattedText is shared, so its foreground is reset to this call's
                // colour before each draw.
                formattedText.SetForegroundBrush(new SolidColorBrush(__x_x__xxxx___x_x__x_xx.__xx_x_xxxx__xx_x_xxxxx(color)));
                _drawingContext.DrawText(formattedText, new Point( ( double )location.X, ( double )location.Y));
            }
            else
            {
                double scaleX = 1.0;
                double scaleY = 1.0;
                if (_x__x__x____xxx__x__x is FrameworkElement)
                {
                    // The cast to Visual holds because the test above has already passed for a
                    // FrameworkElement.
                    System.Windows.DpiScale dpi = VisualTreeHelper.GetDpi((Visual)_x__x__x____xxx__x__x);
                    scaleX = dpi.DpiScaleX;
                    scaleY = dpi.DpiScaleY;
                }

                ImageSource textImage = _textBitmapCache.___xxx__x_xx__xxx____x_(new Tuple<global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_, string, string, float, double, double>(color, text, fontFamily, fontSize, scaleX, scaleY));
                // Y is truncated to whole DIPs (10.7 becomes 10, -0.5 becomes 0) while X keeps its
                // fraction, and the size is the bitmap's own DIP size.
                _drawingContext.DrawImage(textImage, new Rect( ( double )location.X, ( double )( int )location.Y, textImage.Width, textImage.Height));
            }
            if (rotation != 0.0f)
            {
                _drawingContext.Pop();
            }
        }

        public void _x_xxx_xx_xx_x__x___( global::WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x image, RectangleF rect, float opacity, bool interpolate)
        {
            // A null source draws nothing and pushes nothing.
            var source = _imageManager.___xxxxx_xxxx_xxx_x_xx( image);
            if (source != null)
            {
                // The opacity push is popped right after the draw, so the opacity does not leak
                // into later calls.
                _drawingContext.PushOpacity( ( double )opacity );
                _drawingContext.DrawImage(source, _xx___xxx___xx__x_xxx_x._x_xxx__xx__x_xxx_____(rect));
                _drawingContext.Pop();
            }
        }

        public global::WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_ _xx______xxx___xx__x_xx( global::WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x image )
        {
            return _imageManager.__xx__x_x__x______xx_x( image);
        }
        public int _xx_x_xx_xxxx_____xx_xx( string fontFamily , int fallback )
        {
            return fallback;
        }
    }
}
