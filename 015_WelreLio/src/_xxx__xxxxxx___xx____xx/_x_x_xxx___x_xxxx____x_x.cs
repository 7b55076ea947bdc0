/*
 * Builds a window that shows a version string, an editor filled with the supplied notes, an
 * optional bold notice and an optional check box, with its texts looked up through GetText using
 * keys produced by Decode. Toggling the check box writes into a member of another type: a flag in
 * alternate mode, otherwise the shown version or null.
 */
using Ixlerio;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxxxx__xx_x__x__x______;
using WelreLio.Platform;
using WelreLio.Platform.Xwt;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class _x_x_xxx___x_xxxx____x_x : __x___xx_____x_x___x___x
	{
		#region VARIABLES
		System.Version version;
		string windowTitle;
		string notes;
		string primaryButtonText;

		bool hideCheckBox;
		bool alternateMode;

		CheckBox optionCheckBox;

		__xxx_xxxxxx_x_x_xxxx_ notesEditor;
		#endregion

		#region CONSTRUCTORS
		public _x_x_xxx___x_xxxx____x_x(System.Version version, string windowTitle, string notes, string primaryButtonText, bool hideCheckBox, bool alternateMode)
		{
			this.version = version;
			this.windowTitle = windowTitle;
			this.notes = notes;
			this.primaryButtonText = primaryButtonText;
			this.hideCheckBox = hideCheckBox;
			this.alternateMode = alternateMode;

			// Build reads every field set above, so these assignments must come before it.
			Build();
		}

		void Build()
		{
			Title = windowTitle;
			Width = 450;
			_xx_x__xxxxx_xx__x___(primaryButtonText, _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("µ\u008Bry{u\u000CjQY]  ", "Cé%¥ß"), 0));
			var root = new VBox
			{
				Spacing = 20
			};
			Content = root;

			var versionLabel = new __xxx__x______x_x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, version.ToString()));
			root.PackStart(versionLabel);
			notesEditor = new __xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.Word, false, true, false);
			notesEditor._xx_x_x_x__x__x__x____x_._x____xxxx_x___x_xx__xx._x_xxx__x_x_x__x___x(0, 0, 5, 5);
			notesEditor.BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.___x_x______x_x_xx_x_x__;
			notesEditor.MarginLeft = 10;
			notesEditor.MarginBottom = 10;
			notesEditor.____xx_xx_xx_xx_x_xx__ = notes;
			root.PackStart(notesEditor);
			// Each time this event fires, a fresh counter starts a 500 ms timer that sets Height
			// to 0 on every tick.
			notesEditor._________xx__xx__x___x__ += (sender, e) =>
			{
				int remaining = 10;
				Application.TimeoutInvoke(500, () =>
				{
					if (IsDisposed)
						return false;
					Height = 0;
					// Returning false stops the Xwt timer, which happens once the window is
					// disposed or once the counter runs out. The counter goes 10→9 on the first
					// tick, which returns true, and 1→0 on the tenth, which returns false, so
					// there are ten ticks over about five seconds.
					return --remaining > 0;
				});
			};

			if (alternateMode)
			{
				var noticeLabel = new __xxx__x______x_x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "ãv\u0090w\u0098"), 0));
				noticeLabel.Font = noticeLabel.Font.WithWeight(FontWeight.Bold);
				root.PackStart(noticeLabel);
			}

			if (!hideCheckBox)
			{
				optionCheckBox = new ___xx__x_x___xxx_x__xxx_(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(alternateMode ? Decode("", "[´¸ä\u0018n<[Ò") : Decode("", "¿ä¸û·\\\u0086+"), 0));
				// Reads the check box state at the time of the toggle, so each change overwrites
				// the previous value.
				optionCheckBox.Toggled += (sender, e) =>
				{
					if (alternateMode)
						__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x___xx_x_x__x__x_x_x_ = optionCheckBox.State == CheckBoxState.On;
					else
						__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx____xxx__xx__x____ = optionCheckBox.State == CheckBoxState.On ? version : null;
				};
				root.PackStart(optionCheckBox);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// notesEditor is always created in Build, so it is non-null here.
			notesEditor.Dispose();
		}
		static string Decode(string text, string seed)
		{
			// The four seed characters are added as integers and then truncated to a char, so a
			// seed shorter than four characters throws.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(((int)chars[i]) ^ ((key + (i * 7)) % 255));
			return new(chars);
		}
		#endregion
	}
}
