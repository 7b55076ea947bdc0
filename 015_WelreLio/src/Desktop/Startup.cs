/*
 * Handles a slash-separated command string for stand-alone mode: a first segment of "Present"
 * shows the landing page, and any other first segment is logged and returns false. Logged text is
 * stored encoded and recovered by an XOR routine.
 */
using System;
using WelreLio.Sys.Logging;
	namespace WelreLio.Desktop
	{
		/// <summary>
		/// stand-alone main app support
		/// </summary>
		public class Startup
		{
			public const string PRESENT_STRING = "Present";
			/// <summary>
			/// starts up the standalone mode
			/// </summary>
			internal static bool Start_AppInstance(string args)
			{
				var cmds = args.Split('/');
				if (cmds.Length > 0)
				{
					var arg0 = cmds[0];
					// The match is exact and case-sensitive, and later segments are ignored, so
					// "Present/x" also presents.
					if (arg0 == PRESENT_STRING)
					{
						Present();
						return true;
					}
					_logger.Log(Localizer.Format(Decode("ÁõÉÇßÀÐå¯¼·\u008C\u0089\u0081\u0092Ýwip\u007FH^JR\u0007d", ")`HÂ[ì") + arg0, Array.Empty<object>()), 20);
					return false;
				}
				return false;
			}
			internal static void Present()
			{
				// The landing page is created only on first use; later calls reuse the existing
				// page.
				if (LandingPoint.LandingPage is null)
				{
					LandingPoint.CreateLandingPage(null).Show();
				}
				else
				{
					LandingPoint.LandingPage.Present();
				}
			}
			private static string Decode(string text, string key)
			{
				// The key needs at least four characters, and their sum seeds the mask.
				char num = (char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for (int index = 0; index < chars.Length; index++)
				{
					// The mask grows by 7 per index, so a seed of 100 at index 2 gives 114;
					// because XOR undoes itself, the same routine both encodes and decodes.
					chars[index] = (char)(chars[index] ^ ((num + index * 7) % 255));
				}
				return new string(chars);
			}
			private static readonly ILogger _logger = Log.Create(Decode("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u0094¯\u0085\u0082\u009Cºnebws@", "X\u001Fmz\u0005°i"));
		}
	}
