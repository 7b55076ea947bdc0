/*
 * Base dialog window with helpers that create its buttons. A default button runs its action on
 * click and also stores it as DefaultAction. A cancel button calls CancelAction. Other buttons go
 * into either Buttons or LeftButtons.
 */
using System;
using WelreLio.Core;
using WelreLio.Controls;
using Xwt;

namespace WelreLio.Dialogs {
public class DialogWindow: WindowBase  {
	public DialogWindow() {
	}

	public void SetDefaultButton(System.Action action) {
		// Delegates to the two-argument overload with a localized label.
		this.SetDefaultButton(Localization.GetText(DecodeString("", ""), 0, false), action);
	}


	public void SetDefaultButton(string text, System.Action action) {
		this.DefaultButton = new DialogButton(text);
		// The button is marked as default only on Windows, or on macOS when the OS major version
		// is at least 14.
		if (Platform.IsWindows || Platform.IsMac && Environment.OSVersion.Version.Major >= 14) {
			this.DefaultButton.IsDefault = true;
		}
		this.DefaultButton.Clicked += new global::System.EventHandler((object sender, global::System.EventArgs e) => {
			action();
		});
		// The same action is stored so the window can run it without a click.
		this.DefaultAction = action;
	}


	public void AddCancelButton() {
		this.CancelButton = new DialogButton(Localization.GetText(DecodeString("ºuszzr\riPV\\#!", ""), 0, false));
		global::Xwt.Button button = this.CancelButton;
		button.Clicked += new global::System.EventHandler((object sender, global::System.EventArgs e) => {
			this.CancelAction();
		});
		// Added to Buttons, so its position depends on when it is called compared with AddButton.
		this.Buttons.Add(button);
	}


	public void AddButton(string text, System.Action action) {
		global::Xwt.Button button = new DialogButton(text);
		button.Clicked += new global::System.EventHandler((object sender, global::System.EventArgs e) => {
			action();
		});
		this.Buttons.Add(button);
	}


	public void AddLeftButton(string text, System.Action action) {
		global::Xwt.Button button = new DialogButton(text);
		button.Clicked += new global::System.EventHandler((object sender, global::System.EventArgs e) => {
			action();
		});
		this.LeftButtons.Add(button);
	}


	private static string DecodeString(string value, string key) {
		// Keys shorter than four characters leave the value unchanged; otherwise each character is
		// XORed with (seed + i * 7) % 255.
		if (key.Length < 4) return value;
		global::System.Char seed = (global::System.Char)(key[0] + key[1] + key[2] + key[3]);
		global::System.Char[] array = value.ToCharArray();
		for (global::System.Int32 i = 0; i < array.Length; i++) {
			array[i] = (global::System.Char)(array[i] ^ (seed + i * 7) % 255);
		}
		return new global::System.String(array);
	}

}
}
