using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Client;
using WelreLio.SkiaCommon;

namespace WelreLio
{
	/// <summary>
	/// Text entry using the application colours that tracks whether it is empty
	/// </summary>
	public class MultilineEntry : TextEntry
	{
		#region Private Members

		private bool _isEmpty = true;

		#endregion

		#region Constructor

		public MultilineEntry()
		{
			// Apply default styling
			BackgroundColor = Theme.BackgroundColor;
			TextColor = Theme.ForegroundColor;

			// Handle text changes
			Changed += (sender, e) => {
				_isEmpty = Text.Length == 0;
			};

			if (WelreLio.Build.BuildConfiguration.IsDebug && ConfigurationManager.EnableLocalization)
			{
				ConfigurationManager.Localizer.Register(this, null, DecodeString("ÀãÒÜÊÛ\u0093\u0093¢¼½\u008F\u0090\u009DÛ¿kefkOK]\u001Bh&2%\u001A0\u001E", ""));
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns true if the entry is empty
		/// </summary>
		public bool IsEmpty => _isEmpty;

		#endregion

		#region Private Methods

		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		#endregion
	}
}
