/*
 * Builds a widget once, on first request, holding a content view filled from an embedded text
 * resource and a column of action buttons. A static flag on ___xx__xx__xx___xxx_x_x picks both the
 * resource suffix and which buttons appear, and hideSecondAction can drop the second button. Each
 * button's click runs one of the public handler methods, three of which pass the same argument to
 * a generic call on _xxx__x_xx__x_x_x__xx_x_. _xxxx______x___x___xxxx disposes the content view,
 * but only after building has happened.
 */
#region

using System.IO;
using System.Reflection;
using Xwt;
using ILogger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger;

#endregion

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x_xx__x____x___x__xx__x
	{
		/// <summary>
		/// Null until __xxxxxx_x____x_____xx_x first runs.
		/// </summary>
		public Widget ___x___x_xxxx_xxx__x_x_x { get; private set; }
		bool isBuilt;
		WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_ contentView;

		/// <summary>
		/// Later calls return at once, so hideSecondAction only counts on the first call.
		/// </summary>
		internal void __xxxxxx_x____x_____xx_x(bool hideSecondAction)
		{
			if (!isBuilt)
			{
				isBuilt = true;
				VBox layout = new VBox() { BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___ };
				___x___x_xxxx_xxx__x_x_x = layout;
				contentView = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.Pro, false, true, false)
				{
					BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___,
					MarginRight = 60,
					MarginLeft = 60,
					MarginTop = 60,
				};
				contentView.__xxx_______x_xxxxxxx_xx.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(0, 0, 5, 5);
				layout.PackStart(contentView);

				string resourceSuffix;
				bool showFirstAction = false;
				bool showSecondAction = false;
				bool showThirdAction = false;
				bool showFallbackAction = false;

				// When the flag is set, the first and third description-and-button pairs show,
				// plus the second unless it is hidden; otherwise only a single fallback button
				// with no description shows.
				if (___xx__xx__xx___xxx_x_x.__x_xx_x__xx_xx_x___x_)
				{
					showFirstAction = true;
					showThirdAction = true;
					resourceSuffix = Decode("", ":\u009BÙ\u009Dq2õ\u00A0");
					if (!hideSecondAction)
					{
						showSecondAction = true;
					}
				}
				else
				{
					resourceSuffix = Decode("", "A\u001C\u000B\u00012Ý²");
					showFallbackAction = true;
				}

				string content;

				// The resource name is a decoded prefix plus the chosen suffix. If no resource has
				// that name, GetManifestResourceStream returns null and the StreamReader
				// constructor throws.
				using (Stream stream = Assembly.GetAssembly(typeof(_x_xx__x____x___x__xx__x)).GetManifestResourceStream(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1", "Á\u0094Æ\u0091cC") + resourceSuffix))
				{
					using (StreamReader reader = new StreamReader(stream))
					{
						content = reader.ReadToEnd();
					}
				}

				contentView._x_xxxxx__xxxxx_____xxxx = content;

				VBox actions = new VBox() { MarginRight = 60, MarginLeft = 60, MarginTop = 30, Spacing = 5, };
				layout.PackStart(actions);

				if (showFirstAction)
				{
					_x_xx__xx_x__xxx_xx_x_x description = new _x_xx__xx_x__xxx_xx_x_x(Decode("\u00A0\u0090\u0099`+z|LW\u000ERY7>868F\u001E\0\u001Aðýõó¡", ""));
					// The bottom margin of 15 spaces each pair from the next, while the box's
					// spacing of 5 separates a description from its button.
					__x_xx___xx_x___x__x_xx_ button = new __x_xx___xx_x___x__x_xx_(Decode("", "·1\u009F·¦")) { MarginBottom = 15 };
					button.Clicked += delegate
					{
						____xxx_x_xx_x_x__x__x__();
					};
					actions.PackStart(description);
					actions.PackStart(button);
				}

				if (showSecondAction)
				{
					_x_xx__xx_x__xxx_xx_x_x description = new _x_xx__xx_x__xxx_xx_x_x(Decode("", "±!\u001DmºûaÞÝ®\u0099"));
					__x_xx___xx_x___x__x_xx_ button = new __x_xx___xx_x___x__x_xx_(Decode("ïÅÖÑÑ", "")) { MarginBottom = 15 };
					button.Clicked += delegate
					{
						__x_xx_xxxx____x___x__x();
					};
					actions.PackStart(description);
					actions.PackStart(button);
				}

				if (showThirdAction)
				{
					_x_xx__xx_x__xxx_xx_x_x description = new _x_xx__xx_x__xxx_xx_x_x(Decode("»\u0085\u009BvjvpN@\u000ESN,'q\u000C7\u0003/\u0006\u001Aëç°¯¡", "M$¦Ö\u0090wPÓ\u001Fm"));
					__x_xx___xx_x___x__x_xx_ button = new __x_xx___xx_x___x__x_xx_(Decode("¬\u0081\u0083\u0095p}0v>g^RS/h)$2\tK&\u0011åÅüôõÍ\u008A\u0089", "vDÔV\u0095")) { MarginBottom = 15 };
					button.Clicked += delegate
					{
						_xx__x__x___x_xxx_x__x();
					};
					actions.PackStart(description);
					actions.PackStart(button);
				}

				if (showFallbackAction)
				{
					__x_xx___xx_x___x__x_xx_ button = new __x_xx___xx_x___x__x_xx_(Decode("\\pzQOBP\u001F\u0004?52\u000C\u001AP;\u0017öø", "")) { MarginBottom = 15 };
					button.Clicked += delegate
					{
						______xxxxx___xx_x_x____();
					};
					actions.PackStart(button);
				}
			}
		}

		public void ____xxx_x_xx_x_x__x__x__()
		{
			_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._x_xxxx_____x___x___x__>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
		}

		public void _xx__x__x___x_xxx_x__x()
		{
			_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x.__x_xxx____xx__xxx__x__>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
		}

		/// <summary>
		/// Unlike the other handlers, this one passes a value from ___xx__xx__xx___xxx_x_x to a
		/// static method of __x_xx__xx__xxxx_x_x__xx.
		/// </summary>
		public void __x_xx_xxxx____x___x__x()
		{
			__x_xx__xx__xxxx_x_x__xx.___x_xx_x__xxxx__x____(___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._xx____xxxxxx__x___xxxx_());
		}

		public void ______xxxxx___xx_x_x____()
		{
			_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x.__x__xx_xxxx__x__xxxxxx>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
		}

		static readonly ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", "%¤2Ü\u0017\u00196Y[Ö"));

		/// <summary>
		/// Sums the first four key characters into a char seed, so a key shorter than four
		/// characters throws IndexOutOfRangeException. Each character is then XORed with (seed +
		/// 7i) % 255, because % binds before ^. For example, with seed 100, index 2 uses 114.
		/// </summary>
		static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		public _x_xx__x____x___x__xx__x()
		{
			isBuilt = false;
		}

		public void _xxxx______x___x___xxxx()
		{
			if (isBuilt)
			{
				contentView.Dispose();
			}
		}
	}
}
