/*
 * Holds an image with a target rectangle and a smoothing flag for a given owner. Area also serves
 * as the bounds this type reports. Set validates its inputs and stores them. The overridden
 * _x____x__x_xxx__xxx___x then passes the image, Area, a value scaled to 0–1 and the smoothing
 * flag to the owner.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x._____xxxx___x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio._x__xx___x_xx___xx_x____._xx___xx__x__x__x_xx____
{
	/// <summary>
	/// Unlike the other shapes, this class is not sealed and does not call _x_x____xxx_xxxx__x__xxx
	/// in Set.
	/// </summary>
	public class ImageShape : ______x__xx_x_xxxx_
	{
		private ___xxxx__x_xx_xx_xxxxx_x image;

		private bool smoothing;

		public static int InstanceCount;

		/// <summary>
		/// Has a public setter, so Area and the reported bounds can change without going through
		/// Set's checks.
		/// </summary>
		public RectangleF Area { get; set; }

		public override RectangleF _x___x_x__x______xxx__x_ => Area;

		public override void _xx_xxxxx____xx___x_x()
		{
			________x_x___xx___xx_x.__x_xxxx_x_x__x___xx_x__.__x_x_x_xx_____xxxxx____(this);
		}

		public ImageShape()
		{
			InstanceCount++;
		}

		public void Set(_x_xx_x_xx_xxxx___xx_ owner, ___xxxx__x_xx_xx_xxxxx_x source, RectangleF area, bool useSmoothing)
		{
			// Rejects the designated sentinel image before anything is stored, so a failed call
			// leaves the previous state intact.
			if (source.Equals(___xxxx__x_xx_xx_xxxxx_x.___xx_xx_xxx___x__x__x_x))
			{
				throw new ArgumentException(Decode("Kdqp{nIJ\u001A\")!82\u0010K\u0010\u001C\u00A0âãåèÚ\u0084", "i6hùõ~¨\u0018Ç"));
			}
			// All four rectangle components go to the same check as the circle's and quad's
			// coordinates.
			___xxx_x_x_x__x_xxxx___x(Decode("", ")m\u0087Ö\u008BÏÖ$ó"), area.X);
			___xxx_x_x_x__x_xxxx___x(Decode("", "£wïEÓ\u009FM"), area.Y);
			___xxx_x_x_x__x_xxxx___x(Decode("\u0081\u009Fa}qyyII\u001Dm(,;>", "Ñ·37wÞ"), area.Width);
			___xxx_x_x_x__x_xxxx___x(Decode("", "¢`Æþç\u0018Ø"), area.Height);
			___x__xxx_xx__x__x__x_x = owner;
			Area = area;
			_xxxx_xxx___xxxxxx_xx_ = owner._x___xxxx___xx____x___xx;
			_xxx____x__xx_xx__xxx_ = owner._x___x__x_xxx____x_x_x_;
			_x_x__x_xxxxxx_x_x_x_x_ = owner.__xx__xx_______xxxx__x__;
			image = source;
			smoothing = useSmoothing;
		}

		public override void _x____x__x_xxx__xxx___x()
		{
			// Dividing the 0–255 component by 255f maps it to 0–1; for example, 128 becomes about
			// 0.502.
			___x__xxx_xx__x__x__x_x._xx_xx__x_xxxxx_____x_xx.__x_x_x_xx_x__x__x_(image, Area, _xxx____x__xx_xx__xxx_._x____xx_x_x_xxxxx___x_x / 255f, smoothing);
		}

		private static string Decode(string text, string seed)
		{
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
