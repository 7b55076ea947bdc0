/*
 * Builds a dialog with one default button and any number of choice buttons. Each button writes its
 * label into suggested_project_name and closes the dialog, unless NotifyIfClosed returns false.
 * SetButtons creates the buttons, and act runs the same path as clicking the default button.
 */
using Xwt;

namespace WelreLio.Dialogs {
	public class ChoiceDialog : ButtonDialogBase
	{
		public ChoiceDialog()
        { }
		public void SetButtons(string buttonText, params string[] choices)
		{
			btnNo = new DialogButton(buttonText);
			// && binds tighter than ||, so the default flag is set on Windows, or on Mac with OS
			// major version 14 or higher.
			if (WelreLio.Common.Platform.IsWindows || WelreLio.Common.Platform.IsMac && System.Environment.OSVersion.Version.Major >= 14)
			{
				btnNo.IsDefault = true;
			}
			act = () =>
			{
				Btn_Click(btnNo.Label);
			};

			btnNo.Clicked += delegate
			{
				Btn_Click(btnNo.Label);
			};
			Button[] buttons = new Button[choices.Length];
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i] = new DialogButton(choices[i]);
				// The label is copied into a per-iteration local; capturing i instead would index
				// past the array once the loop ends.
				var label = buttons[i].Label;
				buttons[i].Clicked += delegate
				{
					Btn_Click(label);
				};
				lstButtonBtn.Add(buttons[i]);
			}
		}
		public virtual bool NotifyIfClosed 
		{ 
			get 
			{ 
				return true;
			} 
		}
		void Btn_Click(string strButton)
		{
			if (!NotifyIfClosed)
				return;
			suggested_project_name = strButton;
			Close();
		}
	}
}
