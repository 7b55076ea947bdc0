/*
 * Defines three shape types on a common base, each counting its constructions in a static field.
 * Each is used in two steps: construct, then Initialize. Initialize passes numeric inputs through
 * a base-class check, stores the geometry, sets the value returned by the overridden bounds
 * property, and copies the context plus three of its members into base fields. The draw override
 * later hands those stored values and the geometry to a member of the saved context, so it depends
 * on Initialize having run first.
 */
using System;
using System.Linq;
using WelreLio._x___x___xxx_xxxxx;
using WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x;
using CoreFx.System.Drawing;

namespace WelreLio._x___x___xxx_xxxxx._x__xx___xx_xx__xxxx__x
{
   public sealed class CircleShape : __xx_x_xxx__x__xxx__xxxx
   {
      /// <summary>
      /// Static and shared by all circles; incremented once per construction and not decremented
      /// anywhere here.
      /// </summary>
      public static int InstanceCount;

      private PointF _center;

      private float _radius;

      private RectangleF _bounds;

      /// <summary>
      /// Passes this instance to a member reached through _xx_x_____x________x_x; each shape type
      /// goes through its own intermediate member there.
      /// </summary>
      public override void _x_x__x_xx__xx___x_xx__()
      {
         _xx_x_____x________x_x._x___xx__x_x_____xx____._xxxxxx_____xx_x_xxx__(this);
      }

      public CircleShape()
      {
         InstanceCount++;
      }

      public override RectangleF __xxxxx___xx___x_____x__ { get { return _bounds; } }
      
      /// <summary>
      /// Calls _x____xxxx__xx__x_xx before anything else, then checks each number through
      /// _______xx_xx__xx______x before storing it.
      /// </summary>
      public void Initialize(_xxx_xx___xx__xx_xx_xx context, PointF center, float radius)
      {
         _x____xxxx__xx__x_xx();

         _______xx_xx__xx______x(Decode("", "HÃNù\u000B2ê"), center.X);
         _______xx_xx__xx______x(Decode("áìþãû×\u0082ê", "#DOËû\u009F"), center.Y);
         _______xx_xx__xx______x(Decode("rfj|iP", "\u0080®s]r\u0007E¬"), radius);

         _center = center;
         _radius = radius;
         // The bounds are the square enclosing the circle: center (10, 20) with radius 5 gives x
         // 5, y 15, and width and height 10.
         _bounds = new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2);

         _____xx____xxx_x_xxx_ = context;
         ____xx_xxxxx__xx__xxx_x_ = context._x_____xx__x_______;
         _x___xx__x_____xxx_xxxx = context._x_x_x_xxxxxx__x_x___xx_;
         _____xxx__xxx____x_xx_xx = context.__x_______x_xx_xxx_xxxx_;
      }

      /// <summary>
      /// Uses the three context-derived values captured in Initialize rather than rereading the
      /// context.
      /// </summary>
      public sealed override void __x_x_xxxx__xx_xxxxxxxx()
      {
         _____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_.__xx_x__x__x__x___x__xx_(_____xxx__xxx____x_xx_xx, _x___xx__x_____xxx_xxxx, ____xx_xxxxx__xx__xxx_x_, _center, _radius);
      }

      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
         return new string(chars);
      }
   }


   public sealed class CurveShape : __xx_x_xxx__x__xxx__xxxx
   {
      public static int InstanceCount;

      private PointF[] _points; // 4

      private RectangleF _bounds;

      public override void _x_x__x_xx__xx___x_xx__()
      {
         _xx_x_____x________x_x._xx_xxx_xxxxx_xx__x_._xxxxxx_____xx_x_xxx__(this);
      }

      public CurveShape()
      {
         InstanceCount++;
      }

      public sealed override RectangleF __xxxxx___xx___x_____x__ { get { return _bounds; } }

      public void Initialize(_xxx_xx___xx__xx_xx_xx context, PointF[] points)
      {
         _x____xxxx__xx__x_xx();

         _points = points;

         // The check runs after _points is assigned, so a rejected array is still held by this
         // instance when the exception propagates.
         if (points.Length != 4)
            throw new ArgumentException(Decode("oFX(+\u001F$4\t\u0002\u0006\u0010öâ®ðäÓÏÒÌÌæ¨¬º\u0081\u009D\u009C\u008EÞ2-dtKGDD", "H^÷\u008DYß:"));

         // determine widest and highest values of the control points to fit the Frame RectangleF around.

         float l;
         float t;
         float r;
         float b;

         // Every X and Y goes through the base-class check before any bounds are computed.
         for (int g = 0; g < points.Length; g++)
         {
            _______xx_xx__xx______x(Decode("\u0087\u0091oc`5z", ""), points[g].X);
            _______xx_xx__xx______x(Decode("td{wT\tw", "¹Ü+Béü+Ù¢"), points[g].Y);
         }

         // The left and top edges come from one four-argument helper and the right and bottom
         // edges from another, each fed the matching coordinate of all four points.
         l = WelreLio.__x___x___xx__x_x_xxxxx._xxxx_xxxxx__x_xx__xx___._x__x__xxxx_xx__xxx__xx_(_points[0].X, _points[1].X, _points[2].X, _points[3].X);
         t = WelreLio.__x___x___xx__x_x_xxxxx._xxxx_xxxxx__x_xx__xx___._x__x__xxxx_xx__xxx__xx_(_points[0].Y, _points[1].Y, _points[2].Y, _points[3].Y);
         r = WelreLio.__x___x___xx__x_x_xxxxx._xxxx_xxxxx__x_xx__xx___.___xx_x_x_xx__xx_x__xx(_points[0].X, _points[1].X, _points[2].X, _points[3].X);
         b = WelreLio.__x___x___xx__x_x_xxxxx._xxxx_xxxxx__x_xx__xx___.___xx_x_x_xx__xx_x__xx(_points[0].Y, _points[1].Y, _points[2].Y, _points[3].Y);

         // FromLTRB derives width and height from the edges, e.g. l 1, t 2, r 7, b 9 give width 6
         // and height 8.
         _bounds = RectangleF.FromLTRB(l, t, r, b);

         _____xx____xxx_x_xxx_ = context;
         _____xxx__xxx____x_xx_xx = context.__x_______x_xx_xxx_xxxx_;
         _x___xx__x_____xxx_xxxx = context._x_x_x_xxxxxx__x_x___xx_;
         ____xx_xxxxx__xx__xxx_x_ = context._x_____xx__x_______;
      }

      public override void __x_x_xxxx__xx_xxxxxxxx()
      {
         // This first pass runs on every call, with false and 0 as its last two arguments.
         _____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_.__x__xx_xxxxx__x_xx__x_x(_x___xx__x_____xxx_xxxx, ____xx_xxxxx__xx__xxx_x_, _points, false, 0);

         // When the base flag is set, a second pass draws the same points with a different stored
         // value and with ____xx_xxxxx__xx__xxx_x_ scaled by 1.3 and floored at 1.25: 0.5 becomes
         // 1.25, while 2 becomes 2.6.
         if (__xx_xx_x_x__x_xxx_____x)
         {
            _____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_.__x__xx_xxxxx__x_xx__x_x(_x__x_xx_x_x_____xxx_x_, Math.Max(____xx_xxxxx__xx__xxx_x_ * 1.3f, 1.25f), _points, true, _____xx__x_x_x_xx_x());
         }
      }

      /// <summary>
      /// Same scheme as the Decode in CircleShape.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
         return new string(chars);
      }
   }


   public class ImageShape : __xx_x_xxx__x__xxx__xxxx
   {

      private _____x_x_xxxxx_x__xx_x_x _image;

      public static int InstanceCount;

      private bool _drawOption;

      public RectangleF Area { get; set; }

      /// <summary>
      /// Returns Area directly, so assigning Area later also changes the bounds, unlike the cached
      /// _bounds of the other two shapes.
      /// </summary>
      public override RectangleF __xxxxx___xx___x_____x__ { get { return Area; } }

      public override void _x_x__x_xx__xx___x_xx__()
      {
         _xx_x_____x________x_x.__xxxx___x_xxxx__xxxxx_._xxxxxx_____xx_x_xxx__(this);
      }

      public ImageShape()
      {
         InstanceCount++;
      }

      /// <summary>
      /// Unlike the other two shapes, this does not call _x____xxxx__xx__x_xx, and it rejects an
      /// image equal to a static member of the image type before any other step.
      /// </summary>
      public void Initialize(_xxx_xx___xx__xx_xx_xx context, _____x_x_xxxxx_x__xx_x_x image, RectangleF area, bool drawOption)
      {
         if (image.Equals(_____x_x_xxxxx_x__xx_x_x.__xx_xx_x___xxxxx__x__x_)) throw new ArgumentException(Decode("t)*5<+\u0002\u0017U\u001Fâäÿ÷ë\u0086ÏÑ\u009B§¤\u00A0£§Ë", "Û7í<M¼\u0083 "));

         _______xx_xx__xx______x(Decode("", ""), area.X);
         _______xx_xx__xx______x(Decode("\rãîàúÌÎÜÒ\u0090\u009C", "Í×P\u0089à !ô¾Ì·j`\u000E"), area.Y);
         _______xx_xx__xx______x(Decode("ßÑØ¶¨¾°²\u0080Â¤\u0093f}x", "y'y\u0093 f\n[Ì×ø"), area.Width);
         _______xx_xx__xx______x(Decode(",\0\u000F\u0007\u001Bïïãó³ìÎÛÞ¨³", "%\u000B½pý\u0004¶"), area.Height);

         _____xx____xxx_x_xxx_ = context;
         Area = area;
         _x___xx__x_____xxx_xxxx = context._x_x_x_xxxxxx__x_x___xx_;
         _____xxx__xxx____x_xx_xx = context.__x_______x_xx_xxx_xxxx_;
         ____xx_xxxxx__xx__xxx_x_ = context._x_____xx__x_______;
         _image = image;
         _drawOption = drawOption;
      }

      public override void __x_x_xxxx__xx_xxxxxxxx()
      {
         // The member read from the stored context value is divided by 255f, so 255 maps to 1 and
         // 128 to about 0.502.
         _____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_._xxx___xxxxx_xxx__xxxx_(_image, Area, _____xxx__xxx____x_xx_xx.___x___x________x_xx_xx_ / 255f, _drawOption);
      }

      /// <summary>
      /// Same scheme as the Decode in CircleShape.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
         return new string(chars);
      }
   }
}
