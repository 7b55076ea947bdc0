/*
 * Builds a dialog that asks whether to publish the mod as an internet version, shows the mod's
 * Guid with a button that copies it, and collects multi-line mod text. The checkbox drives
 * UpdateEnabledState, which enables or greys out every control below it; the constructor also
 * calls that method once so the first layout matches the checkbox. Callers read the choice back
 * through IsInternetVersion and ModText. Closing the window is refused until Result holds text.
 */
using System;
using Xwt;

namespace WelreLio.ModTools {
	internal sealed class ModPublishDialog : DialogWindow { 
		readonly Xwt.CheckBox internetVersionCheckBox;
		readonly Xwt.TextEntry modTextEntry;
		Xwt.Button copyButton;
		Xwt.Label chooseModFile;
		Xwt.Label chooseHtmlFile;
		Xwt.Label main;
		Xwt.Label generateLabel;
		Xwt.Label generateTextBox;

		/// <summary>
		/// Only the On state counts, so an Indeterminate checkbox reads as false here and in
		/// UpdateEnabledState.
		/// </summary>
		internal bool IsInternetVersion {
			get {
				return internetVersionCheckBox.State == Xwt.CheckBoxState.On;
			}
		}


		internal string ModText {
			get {
				return modTextEntry.Text;
			}
		}


		/// <summary>
		/// hasLocalMod only selects which InitTitle overload runs, and modId is both displayed and
		/// copied to the clipboard.
		/// </summary>
		internal ModPublishDialog(bool hasLocalMod, Guid modId) {

			var mainLayout = new Xwt.VBox { Spacing = global::WelreLio.Common.Platform.UsesBoxSpacing ? 5 : 0 };


			main = new global::WelreLio.ThemedLabel {
				Wrap = WrapMode.Word,
				Text = global::WelreLio.Common.Localization.GetString(Decrypt("\\RUAG\u0012\u0011/!7-\u0012=\u0006\u001EòèâòúòÃÆÖ¥\u0084¦½¸°\u0084¡\u0091`zj", "_\u000C\u009F\u000EEÙQ"), 0, false),
				MarginBottom = 10
			};


			// The start state is the inverse of ModSettings.PreferLocalMod, so a local-mod
			// preference opens the dialog unchecked with the internet-only controls disabled.
			internetVersionCheckBox = new ThemedCheckBox {
				State = ModSettings.PreferLocalMod
				       ? Xwt.CheckBoxState.Off
				       : Xwt.CheckBoxState.On,
				Label = global::WelreLio.Common.Localization.GetString(Decrypt("(\u0006\tíû¾ÎûÖåäÕ´¤«\u009A´\u008F\u008E¦\u0096Rmar", ""), 0, false),
				MarginBottom = 10,
			};


			chooseModFile = new global::WelreLio.ThemedLabel { 
				Text = global::WelreLio.Common.Localization.GetString(Decrypt("jDO+9|\r\u0005\u000B\u0002 \u000FÔâðìÆÉØãÞ°¬\u0094¸·\u008B\u008B", " ðõ(°\u0001lÈ"), 0, false),
				MarginLeft = 20,
				MarginBottom = 5
			};


			modTextEntry = new Xwt.TextEntry {
				MultiLine = true,
				HeightRequest = 100,
				MarginLeft = 20
			};


			chooseHtmlFile = new global::WelreLio.ThemedLabel { 
				Wrap = WrapMode.Word,
				Text = global::WelreLio.Common.Localization.GetString(Decrypt("\u008E\u00A0«\u008F\u0095À¦\u0089t{}kTn@SS", ""), 0, false),
				MarginLeft = 20
			};


			var htmlLayout = new Xwt.HBox {
				MarginLeft = 20
			};



			generateLabel = new global::WelreLio.ThemedLabel { 
				Text = global::WelreLio.Common.Localization.GetString(Decrypt("\u0007;\"8,K>\u0016\nîúûßù", ""), 0, false)};


			// The label and the copy handler both use modId.ToString(), so the clipboard always
			// gets exactly the text shown.
			generateTextBox = new global::WelreLio.ThemedLabel { Text = modId.ToString() };

			copyButton = new global::WelreLio.ThemedButton(global::WelreLio.Common.Localization.GetString(Decrypt("ØÖÙÝËî\u0084¡¥¥", ":XY±D¼\tä$R\u0087ÁÛ"), 0, false)) {
				MarginTop = global::WelreLio.Common.Platform.NeedsButtonOffset
				           ? 4 
				           : 0
			};

			copyButton.Clicked += (sender, e) => {
				Xwt.Clipboard.SetText (modId.ToString ());
			};

			htmlLayout.PackStart (generateLabel);
			htmlLayout.PackStart (generateTextBox);
			htmlLayout.PackStart (copyButton);

			// Packing order is the on-screen order: the explanation and id row come before the
			// mod-text label and its entry.
			mainLayout.PackStart (main);
			mainLayout.PackStart (internetVersionCheckBox);
			mainLayout.PackStart (chooseHtmlFile);
			mainLayout.PackStart (htmlLayout);
			mainLayout.PackStart (chooseModFile);
			mainLayout.PackStart (modTextEntry);


			internetVersionCheckBox.Toggled += UpdateEnabledState;


			// ensure correct initial values
			UpdateEnabledState (null, null);


			Title = global::WelreLio.Common.Localization.GetString(Decrypt("øp¬çÓË\u0085\u008ExWÏj'`ãÆ\u00f2í£\u00c6£åÎ¥±Â\u008A·\u0087·Ä±ò», #\"$\u00199-;½°-8,±º¦¬â¤?À¶Ü\u0090x\u0095ôÞÊt\u0013\u001BF\u0018\u001DEz÷L>>?\u001AAK÷Bt\\»sê¸ xñ\u0002\u000BÒa¼½Smð\u0015?£î\u0006bíW1í\u0086\\8lª0\"{MÞ4F²\u0006F\0UbT¢Æôæ:\u001A}\u0092âÓ®.ûðÀëÓm\u0016z6á3ô2¯p¶u\u0094", ""), 0, false);
			// With a local mod InitTitle gets one string, otherwise it gets two.
			if (hasLocalMod)
				InitTitle(global::WelreLio.Common.Localization.GetString(Decrypt("", "Ì¿NU\u007FNYÅþ"), 0, false));
			else 
				InitTitle(global::WelreLio.Common.Localization.GetString(Decrypt("", "\u0006À»1lÇ"), 0, false), global::WelreLio.Common.Localization.GetString(Decrypt("", "ËÔ`\u009EÐN"), 0, false));



			Content = mainLayout;
			Width = 400;

			// The handler is hooked last, after Content and Width are set.
			CloseRequested += OnCloseRequested;
		}


		/// <summary>
		/// sender and e are ignored, which is why the constructor can pass nulls. The enabled
		/// colour is borrowed from the main label's current TextColor, so it follows whatever the
		/// theme gave that label. The checkbox and main label themselves are never changed here.
		/// </summary>
		void UpdateEnabledState (object sender, EventArgs e) {
			var isInternetVersion = internetVersionCheckBox . State == Xwt.CheckBoxState.On;
			modTextEntry . Sensitive = isInternetVersion ;
			copyButton . Sensitive = isInternetVersion ;

			var color = isInternetVersion ? main.TextColor : ThemeColors.DisabledText ;
			chooseModFile . TextColor = color ;
			chooseHtmlFile . TextColor = color ;
			generateLabel . TextColor = color ;
			generateTextBox . TextColor = color ;
		}


		/// <summary>
		/// A null or empty Result keeps the window open, so closing only works once something has
		/// stored a non-empty Result.
		/// </summary>
		void OnCloseRequested(object sender, Xwt.CloseRequestedEventArgs args) {

			if(string.IsNullOrEmpty(Result))
				args.AllowClose = false;
		}


		/// <summary>
		/// The first four key chars are summed (wrapping at 65536 under unchecked) into a seed.
		/// Each char is then XORed with (seed + index*7) % 255; for a seed of 100 the masks are
		/// 100, 107, 114 and so on. The mask is at most 254, so only the low byte of each char
		/// changes, and running the method again with the same key restores the input.
		/// </summary>
		private static string Decrypt(string text, string key) {
			unchecked {
				char number = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int charIndex = 0; charIndex < chars.Length; charIndex++) {
					chars [charIndex] = (char)(chars [charIndex] ^ (number + charIndex * 7) % 255);
				}
				return new string (chars);
			}
		}

	}
}
