/*
 * Shows a message box that names a location and offers a checkbox whose state is written straight
 * to the application settings. The constructor builds the widgets first and wires the checkbox
 * handler afterwards.
 */
using WelreLio.Dialogs;
using Xwt;

namespace WelreLio.Dialogs
{
	public class ExcludedFileAskDialog : MessageBoxDialog
	{
		private CheckBox _dontAskCheckBox;
		private string location;

		public ExcludedFileAskDialog(string _location)
		{
			// Stored before InitDialog because the label text is formatted with it.
			location = _location;
			InitDialog();
			// Subscribed after InitDialog, which creates the checkbox; each toggle writes the
			// setting immediately, so unchecking clears it again.
			_dontAskCheckBox.Toggled += (sender, e) =>
			{
				ApplicationSettings.Instance.ShouldNotShowAskedFilesOnThisComputerAnymore = _dontAskCheckBox.State == CheckBoxState.On;
			};
		}

		void InitDialog()
		{
			this.Title = Strings.GetString(DecodeString("})&\":;M=\u0018\u0016\u001BéúçÈÇÈÂÔÖ\u0080¾¡µ\u0093Æº\u0098\u009Cg`vNN~JDT\"2\u0001<\u0001\u0015\r\u001D5íîôà", "´Ò\u000F¢'þ\t^"), 0, false);
			this.Width = 350;
			this.Buttons(Strings.GetString(DecodeString("qO5< 8s+ ", "\n\u0007«vÕ"), 0, false));

			VBox box = new VBox();
			Content = box;
			Label label = new DialogLabel(string.Format(Strings.GetString(DecodeString("1=+&86ne[v^vkb\u00105?2& \u001C)00!,$+⤠£{¡Âåù¥¦C\t×ÊËÆÏÔÔÛíèÖÓܼý¶¸¹µµ¨¹©\u0001\u0017`qp\u0003/ÎàüáÁÆø", ""), 1, false), location))
			{
				Wrap = WrapMode.Word,
				WidthRequest = 400,
				MarginBottom = 10
			};
			_dontAskCheckBox = new DialogCheckBox(Strings.GetString(DecodeString("áÅÒÖ®¯á\u0081´\u008A\u008F\u009D\u008Er[jwoGCwK2(<{\u0018\u000C$\u001E\u000C-ãàýõÆè×Ö×«", ""), 0, false))
			{
				MarginLeft = 20
			};
			box.PackStart(label);
			box.PackStart(_dontAskCheckBox);
		}

        /// <summary>
        /// Returns the input unchanged when the key has fewer than four characters. Otherwise it
        /// XORs each character with (seed + 7·i) % 255, where the seed is the sum of the first four
        /// key characters. The mask is below 255, so only the low byte of each character changes.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            if (key.Length < 4) return encoded;
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i*7)%255);
            }
            return new string(chars);
        }
    }
}
