/*
 * Draws a rounded-rectangle shadow for a widget. Initialize records the bounds, corner radius and
 * inflation as named values, stores them in fields, computes the extents and copies the colours
 * and opacity from the renderer. Submit adds the widget to the registry's shadow list. Draw
 * chooses between a single inner shadow and a pair of inner and outer shadows, with the outer
 * shadow's style and offset driven by Elevation.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio.Rendering.Widgets
{
    /// <summary>
    /// A widget which draws a shadow around a rectangular area
    /// </summary>
    public sealed class                  ShadowWidget :

                                        Widget
    {
        /// <summary>
        /// Counts constructions. The constructor increments it, and nothing in this class
        /// decrements it.
        /// </summary>
        public static int                InstanceCount
        ;

        private RectangleF               _extents;

        private RectangleF               _bounds;

        private float                    _cornerRadius;

        /// <summary>
        /// Adds this widget to the shared Shadows list. Calling it twice adds it twice.
        /// </summary>
        public override void            Submit()
        {
            // Make sure that we were submitted to the widget registry
            WidgetRegistry.       Shadows.
                Add(this);
        }
    
        public                          ShadowWidget()
        {
            InstanceCount++;
        }

        /// <summary>
        /// This represents the complete extents of the widget itself,
        /// including the inflation around its bounds
        /// </summary>
        public  override RectangleF     Extents
        {
            get
            {
                return _extents;
            }
        }

        /// <summary>
        /// Call this before Draw, because Draw reads the bounds, the renderer and the colours set
        /// here. Measure runs before any value is recorded.
        /// </summary>
        public void                     Initialize(
                                            WidgetRenderer
                                            renderer,

                                            RectangleF              bounds,
                                            float                   cornerRadius,
                                            float                   inflate =
                                                                            0f)

        {
            Measure();

            // Records each geometry value under a key that Decode produces from its literal. The
            // same values are also kept in fields for Draw.
            Set(Decode(
		"êúÅÙÕÕ¥¥µù\u0086", 
		"87\u009C\u008CT\u00AD"),
                bounds.X);

            Set(Decode(
		"üĦıģîĽïıŶïģîĦ¢", 
		"\x9A\xDE\x8F\xA0\xEC\xCD\xED\x8B"),
                bounds.Y);

            Set(Decode(
		"ÏČŵÎÉļŠţİļźÏéôëş", 
		"ðº\u0092P,ÔÊ\u0018]¾"),
                bounds.Width);

            Set(Decode(
		"\u008Ccn`zLN\\R\u0010\r):=\t\u001C", 
		"tGMõ2Ä\t[M"),
                bounds.Height);

            Set(Decode("", "à'e@T"), cornerRadius);

            Set(Decode(
		"ıŶïģîĞĠĪĖłĢįēĪėĶȉ", 
		"DGÏyãSlû±\u0080"),
                inflate);

            _bounds = bounds;
            _cornerRadius = cornerRadius;
            InflateAmount = inflate;

            // Zero inflation uses the bounds directly. Any other amount, including a negative one,
            // goes through RectangleHelper.Inflate.
            if(InflateAmount == 0f)
            {
                _extents = bounds;
            }
            else
            {
                _extents =
                    RectangleHelper.Inflate(
                        bounds,
                        InflateAmount);
            }

            // The colours and opacity are copied at this point, so later changes on the renderer
            // do not affect this widget until Initialize runs again.
            Renderer = renderer;
            PrimaryColor = renderer.  PrimaryColor;
            SecondaryColor = renderer.SecondaryColor;
            Opacity = renderer.Opacity;
        }

        

        public sealed override void             Draw()
        {
            // Nothing is drawn only when both colours are fully transparent. If either one is
            // visible, drawing continues.
            if(SecondaryColor.Alpha == 0)
                if(PrimaryColor.Alpha == 0)
                    return;

            // Empty or negative bounds produce no shadow.
            if(_bounds.Width <= 0f ||
               _bounds.Height <= 0f)
                return;
            
            // In dual mode the inner pass pairs PrimaryColor with white at zero offset. The outer
            // pass pairs black with SecondaryColor, and returns before the single-pass path below
            // runs.
            if(            HasDualShadow)
            {
                // Internal Shadow Area

                Renderer.

                      Canvas.      DrawShadow(
                        PrimaryColor,
                        RenderColor.White,
                        Opacity,
                        _bounds,
                        InflateAmount,
                        _cornerRadius,

                        ShadowStyle.Inner,
                        0f
                    );

                // Outer Shadow Area

                Renderer.

                        Canvas.       DrawShadow(
                            RenderColor.                Black,
                            SecondaryColor,
                            Opacity,
                            _bounds,
                            InflateAmount,
                            _cornerRadius,

                            // Inner/Outer distinction
                            Elevation == 0 ?
                                    ShadowStyle.Flat :
                                    ShadowStyle.Outer,

                            System.Math.Sign(Elevation)*

                            Renderer.   GetShadowOffset()
                        ); 

                return;
            }

            // The single pass draws only an inner shadow with both widget colours at zero offset,
            // and ignores Elevation.
            Renderer.

                    Canvas.   DrawShadow(
                            PrimaryColor,
                            SecondaryColor,
                            Opacity,
                            _bounds,
                            InflateAmount,
                            _cornerRadius,

                            ShadowStyle.Inner,
                            0f
                        );
        }

        /// <summary>
        /// Same XOR routine as elsewhere. The mask base is the sum of the first four key
        /// characters, and each character is XORed with (base + 7*i) % 255.
        /// </summary>
        private static string                       Decode(string value, string key)
        {
            char a = (char)(key[0] +
                                key[1] +
                                    key[2] +
                                        key[3]);
                                    
            char[] b = value.ToCharArray();

            for(int i = 0; i < b.Length; i++)
                b[i] = (char)(b[i] ^ (a + i * 7) % 255);

            return new string(b);
        }
    }
}
