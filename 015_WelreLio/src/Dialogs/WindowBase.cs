// Gap: the base of Dialogs/DialogWindow.cs (whose subclasses are the dialogs of ModTools/, Ui/TagEditor, Tasks/,
// DataExport/ ...), declared nowhere. DialogWindow fills Buttons and LeftButtons, sets DefaultButton and DefaultAction and
// calls CancelAction from its cancel button: the button row, the default button and the accept action that the built
// DialogBase lays out and runs, under the names DialogWindow uses; cancelling closes the dialog, as closing it does.
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Dialogs
{
	public class WindowBase : DialogBase
	{
		protected Action CancelAction;

		public WindowBase()
		{
			CancelAction = () => Close();
		}

		protected List<Button> Buttons => buttons;

		protected List<Button> LeftButtons => leftButtons;

		protected Button DefaultButton
		{
			get => primaryButton;
			set => primaryButton = value;
		}

		protected Action DefaultAction
		{
			get => acceptAction;
			set => acceptAction = value;
		}

		protected Button CancelButton { get; set; }
	}
}
