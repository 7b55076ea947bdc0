/*
 * Builds a dialog where the user turns linking on or off for the brain whose Guid is passed in,
 * sees that Guid with a button that copies it to the clipboard, and types a multi-line message.
 * The constructor creates and packs the widgets, wires the checkbox handler and runs it once so
 * control sensitivity and colours match the starting state, then chooses the buttons based on
 * isNew. Callers read IsLinkingEnabled and Message afterwards, and the dialog refuses to close
 * until a command has been selected. Every visible string is produced by passing Unscramble output
 * through Localizer.Translate.
 */
using Xwt;
using System;
using Xwt.Drawing;
using Xwt.Backends;

using WelreLio;
using WelreLio.Utilities;

namespace WelreLio.Linking
{
	internal sealed class BrainLinkingDialog : BaseDialog
	{
		#region Private Fields

		private readonly CheckBox enableCheckBox;
		private readonly Xwt.TextEntry messageEntry;
		private Button copyButton;
		private Label descriptionLabel;
		private Label hintLabel;
		private Label introLabel;
		private Label idCaptionLabel;
		private Label idValueLabel;

		#endregion Private Fields

		#region Properties

		/// <summary>
		/// True only when the checkbox is On; every other state counts as disabled.
		/// </summary>
		internal Boolean IsLinkingEnabled { get { return enableCheckBox.State == CheckBoxState.On; } }

		internal String Message { get { return messageEntry.Text; } }
		#endregion Properties

		#region Constructors

		internal BrainLinkingDialog(Boolean isNew, System.Guid brainId)
		{
            var layout = new VBox() { Spacing = Platform.IsMac ? 5 : 0 };

            messageEntry = new Xwt.TextEntry()
            {
                MultiLine = true,
                HeightRequest = 100,
                MarginLeft = 20
            };

            introLabel = new ThemedLabel()
            {
				Wrap = WrapMode.Word,
				Text = Localizer.Translate(Unscramble("\u0081¹\u00A0¶\u0092É¼\u0090\u008CkyfIRB^TN&.\u00067*\n\t8\u0012éìÄøÍÍÍÁß", ""), 0, false), 
				MarginBottom = 10
			};

            // The starting state comes from LinkingPreferences.DisabledByDefault: Off when it is
            // true, On otherwise.
            enableCheckBox = new ThemedCheckBox()
            {
                State = LinkingPreferences.DisabledByDefault ? CheckBoxState.Off : CheckBoxState.On,
                Label = Localizer.Translate(Unscramble("fXCWMh\u00141(+>\u001F\u0002\u0012áÀúñÄüÀåØª¯", "ª±üÉØZ§u\u008B8"), 0, false), 
				MarginBottom = 10
			};

            descriptionLabel = new ThemedLabel()
            {
                Text = Localizer.Translate(Unscramble("˜Ë Ê ýïËýîðîéìüüïãäÝÜÝÞÝïÏÐØìðÿ»ÖÁóîæÁÕÏÏçúî", "±H}aëtDã¸\u0090"), 0, false), 
				MarginLeft = 20, 
				MarginBottom = 5
			};

            hintLabel = new ThemedLabel()
            {
                Wrap = WrapMode.Word,
                Text = Localizer.Translate(Unscramble("¡\u0099\u0080\u0096s&\\cmTD@M\t)(:", "²=ì\u0008@Ï\u008E¿"), 0, false),
                MarginLeft = 20
            };

            var idBox = new HBox()
            {
				MarginLeft = 20
			};

            idCaptionLabel = new ThemedLabel()
            {
                Text = Localizer.Translate(Unscramble("®÷øÔßÛÛÝõÜãàãæãÒ±ò×ÐõÜgÁÐÙÒÍÏÃÑÉÔÚÉ×Ä×ÒÑÖÐÝ", ""), 0, false)
			};

            // The shown id and the copied text both come from brainId.ToString(), so they always
            // use the same Guid format.
            idValueLabel = new ThemedLabel(brainId.ToString());

            copyButton = new ThemedButton(Localizer.Translate(Unscramble("", "\u001B\u0088¯}\u0099"), 0, false)) { MarginTop = Platform.IsGtk ? 4 : 0 };

            // The handler captures brainId, so the button copies the id the dialog was built with.
            copyButton.Clicked += delegate(Object sender, EventArgs e) {
                Clipboard.SetText(brainId.ToString());
            };

            idBox.PackStart(idCaptionLabel);
            idBox.PackStart(idValueLabel);
            idBox.PackStart(copyButton);

            layout.PackStart(introLabel);
            layout.PackStart(enableCheckBox);
            layout.PackStart(hintLabel);
            layout.PackStart(idBox);
            layout.PackStart(descriptionLabel);
            layout.PackStart(messageEntry);

            enableCheckBox.Toggled += new EventHandler(OnEnableToggled);
            // Called directly with null arguments, which the handler ignores, so the disabled look
            // is applied at once when the checkbox starts Off.
            OnEnableToggled(null, null);


            Title = Localizer.Translate(Unscramble("Ù·¨¨¼¿Ó¸¿ÄÇ´ÙäÜåñåÅÂ", "û\r\u0083Ó"), 0, false);

            // A new brain gets one button and an empty extra list, while an existing one gets a
            // second, extra button.
            if (isNew) {
                AddButtons(Localizer.Translate(Unscramble("eU\\ZNm\u00184++\u0007\u001F\0", "°ö\u0001w\u0017ø·[J1\u001B"), 0, false), Array.Empty<string>());
            } else {
                AddButtons(Localizer.Translate(Unscramble("×®©©±´¸¼¾«ÌÚá¼¯®", "×í+Â\u0008é"), 0, false), new string[] { Localizer.Translate(Unscramble("¦\u0098\u0083\u0097r)\\poWKCL", "\u0097ËU+7\u0003"), 0, false) });
            }

		    Content = layout;

			Width = 400;

			CloseRequested += OnCloseRequested;
		}
		#endregion Constructors

		#region Private Methods
		void OnEnableToggled(Object sender, EventArgs e)
		{
			Boolean enabled = enableCheckBox.State == CheckBoxState.On;

            messageEntry.Sensitive = enabled;
            copyButton.Sensitive = enabled;

			// When enabled, introLabel's colour is reused; that label is never recoloured, so
			// toggling back on restores the themed colour.
			Xwt.Drawing.Color textColor = enabled ? introLabel.TextColor : ThemeColors.DisabledText;
			descriptionLabel.TextColor = textColor;
			hintLabel.TextColor = textColor;
			idCaptionLabel.TextColor = textColor;
			idValueLabel.TextColor = textColor;
		}

		void OnCloseRequested(Object sender, CloseRequestedEventArgs args)
		{
			// Closing is cancelled while SelectedCommand is null or empty, so the dialog closes
			// only after a command has been chosen.
			if (String.IsNullOrEmpty(SelectedCommand))
			{
				args.AllowClose = false;
			}
		}
		#endregion Private Methods

		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
		/// first four key characters. For example, seed 100 at index 2 gives (100 + 14) % 255 =
		/// 114. The mask is always below 255, so only the low eight bits of each character change.
		/// </summary>
		static string Unscramble (string text, string key) 
		{ 
			 char seed = (char) (key [0] + key [1] + key [2] + key [3]); 
			 char [] chars = text.ToCharArray (); 
			 for (int index = 0; index < chars.Length; index ++) 
			 { 
				    chars [index] = (char) (chars [index] 
				    ^ (seed + index * 7) % 255); 
			 } 
			 return new string (chars); 
		} 

	}
}
