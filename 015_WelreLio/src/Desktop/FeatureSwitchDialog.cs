/*
 * Asks the user to confirm turning a feature on or off. ShowIfNeeded builds the dialog only when
 * the request would change Settings.FeatureDisabled; the constructor registers the window and then
 * builds the content, with every text decoded by DecodeString and passed through Localization. A
 * confirmed run stores and applies the new state.
 */
using Xwt;

namespace WelreLio.Desktop
{
	public class FeatureSwitchDialog : BaseDialog
	{
		CheckBox optionCheckBox;

		private WelreLio.Desktop.Views.StatusView statusView;
        /// <summary>
        /// Chooses which message the dialog shows.
        /// </summary>
        private readonly bool enabling;

        public FeatureSwitchDialog(bool enable) {
			enabling = enable;
            Services.Platform.RegisterWindow(this, true);
			BuildContent();
        }

		void BuildContent()
		{
			Title = Localization.GetText(DecodeString("", "°\u0093ø¥Ú\u000B;p§|J"), 0, false);
			Width = 450;

			SetButtons(
				Localization.GetText(DecodeString("®\u0086\u008Evf~9G@_", "\u0002w-F8§\u0086íj\u000BJö}zø"), 0, false),
				new[]
				{
					Localization.GetText(DecodeString("tH0?=7N)\u0001", ""), 0, false),
				});

			var mainBox = new VBox { Spacing = 20 };
			Content = mainBox;

			var messageLabel = new WrappedLabel(
				Localization.GetText(
					enabling
						? DecodeString("=éæâúû\u008DíÃÙÏ®¤·¨¦\u009B\u0099\u0081\u009BtYqhV\u0007cB]&) )",
							"L+ü\u0005û\u000Cçå")
						: DecodeString("", "\u0007ÁTÓ1J°ëéA»lÅMÌ"), 0, false));
			mainBox.PackStart(messageLabel);

            var linkBox = new HBox();
			mainBox.PackStart(linkBox);

			var moreInfoButton = new LinkButton(
					Localization.GetText(
						DecodeString("¸mj~vG\tiG]3\"8;,\"\u001F\u001D\rçûÄòíÑ\u0082ÿß\u00A0º¡\u009B²\u0096\u008E", "2çæû´¥¢\u001B\u009E"), 0, false));
			moreInfoButton.Clicked += ((sender, e) => 
			{
				Services.Platform.OpenUrl(DecodeString("×²¹¤¨ØÆß\u0080\u0089q#`sGKBVW+b05\u000CG\u000B\u0019\u001E÷¤åðÎÃÁÂÏî\u00AD£¹¯\u008E\u0084\u0097\u0088.ncqiC_\u0019R1:%2", "\u008Cí¶\u008E»áwD"));
			});
			linkBox.PackStart(moreInfoButton);

            optionCheckBox = new BrainCheckBox(
				Localization.GetText(
					DecodeString("ìÆ×Ñ«¬ü\u009E\u0092\u0086\u009E\u009D\u0095gxVkIQKGh&9%v\u001B\t#\u001B\u000FÐìýþðÁíÔÛ¨¦", "\u009Aðl°õ²r\u0080"), 0, false));
			// The option setting is written on each toggle, whichever button later closes the
			// dialog.
			optionCheckBox.Toggled +=(
				(sender, e) 
					=>
				{
					Services.Settings.FeatureSwitchOption = optionCheckBox.State == CheckBoxState.On;
				});


			mainBox.PackStart(optionCheckBox);
		}
		

		static string DecodeString(string text,
			string key)
		{
			// The seed is the sum of the key's first four characters, so the key needs at least
			// four; for key "ABCD" it is 266, giving masks 11, 18 and 25 at positions 0, 1 and 2.
			var seed = (char) (key[0] + key[1] +
			                                   key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] =
					(char) (chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

        internal static void
			ShowIfNeeded(bool enable)
		{
			// True only for enabling while disabled, or disabling while enabled.
			if ((enable && Services.Settings.FeatureDisabled) ||
				(!enable && !Services.Settings.FeatureDisabled))
			{
				var dialog = new FeatureSwitchDialog(enable);

                // Only a Run result equal to this localized string saves the flag and then applies
                // it on the platform.
                if (dialog.Run(
						MainForm.Instance)
					== Localization.GetText(
						DecodeString("õË±¸¼´Ï±\u008A\u0085", "á'\u0013\u009B¤\\Â"), 0, false))
				{
					Services.Settings.FeatureDisabled = !enable;
					Services.Platform.ApplyFeatureDisabled(!enable);
				}
			}
		}
	}
}
