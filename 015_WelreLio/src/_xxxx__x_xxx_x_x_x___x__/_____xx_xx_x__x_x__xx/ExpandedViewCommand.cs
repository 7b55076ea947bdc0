/*
 * Every gate follows HasVersionOverride: visibility, menu display and the other overridden bool
 * property. Execution also needs a Plex. OnExecute switches the Plex to Expanded mode and, unless
 * the static flag is set, shows an undo notice. Its undo action always sets Normal, not whatever
 * mode was active before, and IsChecked reports whether the mode is currently Expanded.
 */
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.Expanded")]
	public class ExpandedViewCommand : ____xx___x__x__xxxxxxx__
	{
		public override bool CanExecute(___________x_xxxxx_xx_x context)
		{
			// The override check comes first, so when it is false HasPlex is never read.
			return _x_xx__xx__x_xxx___x_xx_.HasVersionOverride && ____xx___x__x__xxxxxxx__.HasPlex;
		}
		public override bool IsVisible(___________x_xxxxx_xx_x context)
		{
			return _x_xx__xx__x_xxx___x_xx_.HasVersionOverride;
		}
		public override bool _____x_x_____x_x____xx__ => _x_xx__xx__x_xxx___x_xx_.HasVersionOverride;
		public override bool ShowInMenu => _x_xx__xx__x_xxx___x_xx_.HasVersionOverride;
		/// <summary>
		/// The &amp;&amp; short-circuits, so Plex is only dereferenced after HasPlex is true.
		/// </summary>
		public override bool IsChecked(___________x_xxxxx_xx_x context)
		{
			return ____xx___x__x__xxxxxxx__.HasPlex && ____xx___x__x__xxxxxxx__.Plex.__xx_xxxx_x___xxx_xxx_xx.ViewMode ==
			       WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Expanded;
		}
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			____xx___x__x__xxxxxxx__.Plex._xx_xx_xx____xx__xxx_x_x(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Expanded);
			// When the flag is true, the mode still changes but no undo notice appears.
			if (!_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
				UndoNotice.ShowWithUndo(DesktopMainWindow.Current.BrainView, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeText("\u009E\u00AD\u0083\u0088±\u009Fj~xwq\u0008lPM#'32:)\r\n\u0015ôüüßóôÙÝ", "]:9\u0008:©7"), 0, false), 15, () => ____xx___x__x__xxxxxxx__.Plex._xx_xx_xx____xx__xxx_x_x(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Normal));
		}
		/// <summary>
		/// The mask uses the same rule as the other view commands. With key characters that sum to
		/// 266, positions 0, 1 and 2 are XORed with 11, 18 and 25. Because XOR with a fixed mask
		/// reverses itself, running the output through again with the same key restores the input.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}
	}
}
