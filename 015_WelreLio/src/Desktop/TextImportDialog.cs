/*
 * Lets the user type plain text and an extension for the file at the given path, behind a
 * confirmation check box. The constructor stores the path before BuildContent runs, because the
 * title is built from that path's file name. The extension entry's Changed handler and the check
 * box's Toggled handler both call UpdateOkButton, which keeps OK disabled until both conditions
 * hold. Pressing OK runs Confirm, and callers then read EnteredText and Extension.
 */
using System;
using System.IO;

using WelreLio.Common;
using WelreLio.Ui;
using WelreLio.Ui.Controls;
using WelreLio.Ui.Dialogs;
using WelreLio.Model;
using WelreLio.Desktop.Controls;

using Xwt;


namespace WelreLio.Desktop
{
	public class TextImportDialog : BaseDialog
	{
		/// <summary>
		/// Assigned to the dialog's Width at the end of BuildContent.
		/// </summary>
		private int dialogWidth = 540;

		private string filePath = null;

		// Text:
		private WelreLio.Desktop.Controls.NoteTextEditor textEditor = null;

		public string EnteredText
		{
			get
			{
				return textEditor.Text;
			}
		}

		private TextEntry extensionEntry = null;

		public string Extension
		{
			get
			{
				return extensionEntry.Text;
			}
		}

		private DialogCheckBox confirmCheckBox = null;

		/// <summary>
		/// The path must be stored first because BuildContent reads it to build the title.
		/// </summary>
		public TextImportDialog (string path)
			: base()
		{
			filePath = path;
			
			BuildContent ();
		}
		
		private void BuildContent()
		{
			// Determine file name:
			string fileName = Path.GetFileName(filePath);

			Title = Language.Translate(DecodeString("", "¾@\u0016+¸"), fileName);
			AddOkButton(Language.Translate(DecodeString("\u000C&71\u000B\u000C\\<îäüìì×\u0084ôÖÜ´´¤¯", ""), 0, false), delegate() { Confirm(); } );

			// OK starts disabled; only UpdateOkButton can enable it again.
			OkButton.Sensitive = false;
			AddCancelButton(Language.Translate(DecodeString("ÉçíÔÈÀ\u009Bÿ¢¤²½³", "Ñã\u008CIW¥Iié«CÓc"), 0, false), delegate() { Close (); });

			VBox content = new VBox ();

			// Text:
			HBox row = new HBox ();

			Label textLabel = new DialogLabel(Language.Translate(DecodeString("\u0007#040\u0001C1\u0015áûéçê\u008BüÁÕ¬¸»", ""), 0, false) + DecodeString("a", ";\\C\u0080h~\u000F!Mû)h\\3À"))
			{ WidthRequest = 80 };
			row.PackStart(textLabel);

			textEditor = new WelreLio.Desktop.Controls.NoteTextEditor(Ixlerio.Text.TextFormat.PlainText, false, false, false)
			{ WidthRequest = 400, HeightRequest = 200 };
			textEditor.Editor.SetMargins(20, 20, 5, 200);

			textEditor.PlaceholderText = Language.Translate(DecodeString("", ""), 0, false);
			textEditor.Editor.ShowLineNumbers = false;
			FrameBox editorFrame = new FrameBox(textEditor)
			{ BorderWidth = 1, BorderColor = UiColors.Border };
			row.PackStart(editorFrame);
			
			content.PackStart(row);

			row = new HBox ();

			Label extensionLabel = new DialogLabel("(" + Language.Translate(DecodeString("¿jk}wx\u0008hZX00 #p5\r\0\töçýò", "\u001BCÅ×h\u0019\teFoéòj3¯x"), 0, false) + DecodeString("½", ""))
			{ WidthRequest = 80 };
			row.PackStart(extensionLabel);


			extensionEntry = new DialogTextEntry() { WidthRequest = 400 };
			row.PackStart(extensionEntry);
			
			content.PackStart(row);

			confirmCheckBox = new DialogCheckBox(Language.Translate(DecodeString("lFWQ+,|\u001C\u000E\u0004\u001C\u000C\u000C÷¤Ò÷ñÀÄÆÖ£½¹¸°", "s^J\u000Cë¡èog"), 0, false)) { MarginLeft = 80 };
			confirmCheckBox.State = CheckBoxState.Off;

			confirmCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				UpdateOkButton ();
			};

			// Typing in the text editor does not re-check the OK button; only extension edits and
			// check box toggles do.
			extensionEntry.Changed += delegate(object sender, EventArgs e)
			{
				UpdateOkButton(); 
			};

			content.PackStart(confirmCheckBox);

			Content = content;
			Width = dialogWidth;

			Shown += new EventHandler (OnShown);
		}
		
		/// <summary>
		/// XORs each character with (seed + 7·i) mod 255, where the seed is the sum of the key's
		/// first four characters. For a key summing to 300, index 0 uses mask 45 and index 1 uses
		/// 52. The key must have at least four characters.
		/// </summary>
		private static string DecodeString (string value, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char [] chars = value.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = (char)(chars [i] ^ ((seed + (i * 7)) % 255));
			return new string (chars);
		}

		/// <summary>
		/// Puts keyboard focus in the text editor once the dialog appears.
		/// </summary>
		private void OnShown (object sender, EventArgs args)
		{
			textEditor.SetFocus();
		}
		
		private void UpdateOkButton()
		{
			// With extension "txt" and the box On, this gives true. An empty extension gives false
			// whatever the box state.
			OkButton.Sensitive = (extensionEntry.Text.Length > 0 && confirmCheckBox.State == CheckBoxState.On) ? true : false;
		}
		
		private void Confirm()
		{
			// Result is set only here, to the OK button's label, so callers can tell confirmation
			// apart from Cancel, which closes without setting it.
			Result = OkButton.Label;
			Close();
		}
	}
}
