/*
 * Describes one item: Kind, Category, Scope and Mode are set only by the constructor, while text,
 * identifiers, colours, order and entries stay freely settable. OptionEnabled checks Kind on each
 * read and write, and the private Decode helper builds the message of the exception thrown when
 * the option is set for any other kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using _xxxx_xx_xxxxxx_______x.____xx_;
using _xxxxxx___xxx____xx_x__x;
using _xxxxxx___xxx____xx_x__x.__x____x_xxx_x_x_x_;
using _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using _xxxxxx___xxx____xx_x__x.__xx_x_xx_x_____x_xx_;
using _xxxxxx___xxx____xx_x__x.__xx_xxx__x_x_xxxxxx_;
using Xwt;
using Xwt.Drawing;
using __x____x_xxx_x_x_x_;
using _xxxxxx___xxx____xx_x__x.__xxxxx_x_xxxxx_xxx__;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class ItemDescriptor
	{
		public string Name;

		public string Label;

		public bool IsMarked;

		public DateTime CreatedAt;

		private bool optionEnabled;

		public ____x_xxxxx______x___xx Kind { get; private set; }

		public ___xxx_x_x_x_xxx_x_x__xx Category { get; private set; }

		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx___x__xx__xxx___x Mode { get; private set; }

		public ___xxx_x_x___x_x_____ Scope { get; private set; }

		public string Title { get; set; }

		public string Text { get; set; }

		public string Description { get; set; }

		public _x_xx____x___x_xxx_xxxx_._x_xx_x_x____xxxx_x_xxxx Source { get; set; }

		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ Target { get; set; }

		public Guid Id { get; set; }

		public Guid ParentId { get; set; }

		public Guid RelatedId { get; set; }

		public Color? ForegroundColor { get; set; }

		public Color? BackgroundColor { get; set; }

		public bool OptionEnabled
		{
			get
			{
				// Any other Kind reads as false, whatever the backing field holds.
				return (Kind == ____x_xxxxx______x___xx.__x____x__xx____x__xx || Kind == ____x_xxxxx______x___xx._xx_x_x__x_x__x___xxx__x) && optionEnabled;
			}
			set
			{
				if (Kind == ____x_xxxxx______x___xx.__x____x__xx____x__xx || Kind == ____x_xxxxx______x___xx._xx_x_x__x_x__x___xxx__x)
				{
					optionEnabled = value;
					return;
				}
				// A write for any other Kind throws and leaves the stored value unchanged.
				throw new InvalidOperationException(Decode("ÞÅÅÜÖ´ç½°¨Ã\u0089\u0099\u009Dcl.fhB^T\u0018P m:4\u000CD\u0013\u001F\u001BæçòøÍÍ\u008FÂÕ«¾µ±\u0094Ç\u0082\u009C\u008Fp+{mEJ", "&¯pW¿\u0081âÉ"));
			}
		}

		public bool IsHidden { get; set; }

		public int Weight { get; set; }

		public Color? BorderColor { get; set; }

		public Color? HighlightColor { get; set; }

		private static string Decode(string text, string key)
		{
			// The seed is the sum of the key's first four characters, so a shorter key throws
			// IndexOutOfRangeException.
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each character is XORed with (seed + i*7) % 255,
				// so at i = 2 the mask is (seed + 14) % 255, always between 0 and 254.
				chars[i] = (char)((int)chars[i] ^ (int)(seed + (char)(i * 7)) % 255);
			}
			return new string(chars);
		}

		public int? Order { get; set; }

		public List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x> Entries { get; set; }

		public Guid OwnerId { get; set; }

		public ItemDescriptor(____x_xxxxx______x___xx kind, ___xxx_x_x_x_xxx_x_x__xx category, ___xxx_x_x___x_x_____ scope = ___xxx_x_x___x_x_____.__xxxx_x_x_xx_xx_x_xx_x, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx___x__xx__xxx___x mode = default(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx___x__xx__xxx___x))
		{
			// Text starts empty and Weight starts at 1. Title, Description, Label, Entries and
			// Order stay null, and the Guid properties stay Guid.Empty.
			this.Text = "";
			this.ForegroundColor = null;
			this.BackgroundColor = null;
			this.Kind = kind;
			this.Category = category;
			this.Scope = scope;
			this.Mode = mode;
			this.IsHidden = false;
			this.Weight = 1;
			this.BorderColor = null;
		}
	}
}
