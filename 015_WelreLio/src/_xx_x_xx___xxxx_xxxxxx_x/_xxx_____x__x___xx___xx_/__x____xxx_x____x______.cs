/*
 * Provides a shared base for actions on the object held in
 * __xxx____xx__xx__x_x_x__.__x_xxxx___xxx___xxx_x, plus three derived actions tagged for copy,
 * paste and import. The base is enabled while that object exists and any given context has a
 * nonzero __xx_x__x____x_xxxx___x. It routes execution into the virtual _x__xxx_x_x_xxxxx_xxxxx,
 * which each derived class overrides. The import action reads a chosen file as text and gives it
 * to the object, reporting read failures through the shared message service and logger.
 */
using System;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx____xx_xx____xx_x;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xxxx_xx______xx__x__._________x___x__x___;
using WelreLio.__x_xx___x_x____x_____.___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio.___x___x__x______x_xx__x.___________xx__xx__x;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	public class __x____xxx_x____x______ : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			// A null context skips the second test, so only the presence of the object decides.
			return __xxx____xx__xx__x_x_x__.__x_xxxx___xxx___xxx_x != null &&
				(context == null || (int)context.__xx_x__x____x_xxxx___x != 0);
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			// The context is not passed on; the hook does nothing unless a derived class overrides
			// it.
			_x__xxx_x_x_xxxxx_xxxxx();
		}

		public virtual void _x__xxx_x_x_xxxxx_xxxxx()
		{
		}

		public override bool _xxx__xxxx_xxxx___xxxxx_
		{
			get
			{
				return false;
			}
		}

		static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
				key[1] +
				key[2] +
				key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		public override bool __x______xxxx__x_x_xxx_x
		{
			get
			{
				return false;
			}
		}

		public _x_x____xx___xx_x___xxx_ _x__xx_xxx_x__xxxx___x_x
		{
			get
			{
				return __xxx____xx__xx__x_x_x__.__x_xxxx___xxx___xxx_x;
			}
		}

		protected readonly WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService ___x_x_x__x_x__xxxx_____ =
			_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_;

		protected static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _x_xx__x_____xxxxx_x____ =
			WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(
				Unscramble("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&LypIJ\\]3i\u001A4>\u000F\u000F%\u0010\u001Aëè×ôÏÄÑÙÚ\u0087\u00AD\u00A0¿", "!Ç\u0007§éë¨"));

		/// <summary>
		/// Static fields initialize in text order, so this field must stay above
		/// __xx_x_____x__xxx__x___x, which reads it; if it were moved below, that field would see
		/// null.
		/// </summary>
		public static string __x__xxx_____xx_x___x__ = Unscramble("ÔÔÚÌÐ¦", "\u009FLJj\u008CtM_\u000Fð:eÀ");

		/// <summary>
		/// When the flag is true the value is the base string alone; otherwise a two-character
		/// prefix goes in front of it. The import dialog uses this value as its file filter.
		/// </summary>
		public static string __xx_x_____x__xxx__x___x = WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x
			? __x__xxx_____xx_x___x__
			: string.Concat(Unscramble("\u009D\u0090", "\u0018fñG\u0096~\u00A0"), __x__xxx_____xx_x___x__);
	}

	[______x_x__xxx___xxx__x_("TableTheme.Copy")]
	public class __xx_x__x_x__x_xxx_____ : __x____xxx_x____x______
	{
		public override void _x__xxx_x_x_xxxxx_xxxxx()
		{
			_x__xx_xxx_x__xxxx___x_x._xx___xx__xxxxx_xx____x_();
		}
	}

	[______x_x__xxx___xxx__x_("TableTheme.Paste")]
	public class __xxx____x_xxx_xxxx_ : __x____xxx_x____x______
	{
		/// <summary>
		/// Unlike the base test, this one ignores the context: the null-conditional call yields
		/// null when the object is missing, which makes the result false.
		/// </summary>
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return _x__xx_xxx_x__xxxx___x_x?._x_x__x__xx_x_xxxxx__xx() != null;
		}

		public override void _x__xxx_x_x_xxxxx_xxxxx()
		{
			_x__xx_xxx_x__xxxx___x_x._xx__x_xx___xx______();
		}
	}

	[______x_x__xxx___xxx__x_("TableTheme.Import")]
	public class ___xxxxx___xx_xx_x___x : __x____xxx_x____x______
	{
		public override void _x__xxx_x_x_xxxxx_xxxxx()
		{
			var dialog = new Xwt.OpenFileDialog(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\n<=\u000F\u0005\u0016V+çïøþöÁÕÚÛë\u0085¾ª\u008E\u009A\u009B¢\u009Cg`vIUQCS{-'7", "¶n«} si\u001D\u0098®"),
				   0, false));

			// The dialog starts on the desktop and offers a single filter built from
			// __xx_x_____x__xxx__x___x; that filter is made active and only one file can be
			// picked.
			dialog.CurrentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

			dialog.Filters.Add(new Xwt.FileDialogFilter(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ",W=\u0019¡\u0004gm"),
				0, false), __x____xxx_x____x______.__xx_x_____x__xxx__x___x));

			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;

			// Nothing happens when the dialog returns false.
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				string content = null;
				try
				{
					// Any exception while reading is caught, so content stays null and the object
					// is left untouched.
					content = System.IO.File.ReadAllText(fileName);
				}
				catch (System.Exception ex)
				{
					___x_x_x__x_x__xxxx_____._xx__xxxxxxxxx_x_xxx_x__(
						WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(")\u001D\u001Aîæ÷¹ÊÄÎßß\u0095\u00A0ª»¸Ê¢\u009F\u0089nz{FoKI^\\-", "oÜâ>\u00AD/=\u00947/É\u008D"),
							0, false),
						WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("öÐ¡«¡²ò·\u008B\u0093\u0094eSfpqF\u0004xUO)? \u000B\u0010\u0006\u0012\u001B\u001Bè", "\u007F\u0081»õ«"),
							1, new string[] { fileName }));

					// Besides the message shown to the user, the failure is logged with the file
					// name and the full exception text.
					__x____xxx_x____x______._x_xx__x_____xxxxx_x____._xxxxxx_xxx____________x(
						WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
							Unscramble("±\u0096tdk6sK_\u0012K%&*u\u00160%?X\u0019ôâù»ÒÈÄß\u009Eâ", "\u009B®k=ÊË5+p\t1")
							+ fileName +
							Unscramble("ÐÞ`\u007F{v\u0002MYDUe;;?\u000FH\u001B\u0004\u0004íåõ¹ÔÈ\u008EÜÑ³¥£¬ÿ\u0088\u0082\u0080\u009Ep*blfJH\u0014]+%5mT", "\n½$\u000C²ÙG\u009C\r77") +
							string.Format("{0}", ex), System.Array.Empty<object>()), 89);
				}

				// The object is not null-checked here; this relies on the enabled test having
				// found it present.
				if (content != null)
					__xxx____xx__xx__x_x_x__.__x_xxxx___xxx___xxx_x.__xx___xx_x_xx_x_x_x_xxx(content);
			}

		}
		static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
				key[1] +
				key[2] +
				key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
