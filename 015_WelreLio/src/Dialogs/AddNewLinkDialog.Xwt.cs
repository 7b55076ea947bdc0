/*
 * Shows a small one-row dialog with a single text entry that turns the typed text into a link type
 * for the given link. The constructor stores the workspace and link, builds the layout, and then
 * wires the keys: Return or keypad Enter calls Accept, and Escape disposes the dialog. Accept asks
 * the workspace to create the type, assigns it to the link, disposes the dialog and then raises
 * LinkAdded. Widgets are collected while the layout is built and styled once the dialog is shown.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.ViewModels;
using Xwt;

namespace WelreLio.Dialogs
{
	/// <summary>
	/// Dialog used to set the type of a link.
	/// </summary>
	public class AddNewLinkDialog : XwtDialog
	{
		/// <summary>
		/// Creates a new AddNewLinkDialog.
		/// </summary>
		/// <param name="parent">The parent widget</param>
		/// <param name="workspace">The workspace view model</param>
		/// <param name="link">The link whose type is set</param>
		public AddNewLinkDialog(Widget parent, WorkspaceViewModel workspace, Link link)
			: base(parent)
		{
			_workspace = workspace;
			_link = link;
			BuildLayout();

			AttachEvents();
		}

		private static string Decode(string text, string key)
		{
			// The seed is the sum of the first four key characters, so a key shorter than four
			// characters throws. Each character is then XORed with (seed + 7·i) mod 255, because %
			// binds tighter than ^.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void AttachEvents()
		{
			_textEntry.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Accept();
					return;
				}
				if (e.Key == Key.Escape)
				{
					Cancel();
				}
			};
		}

		/// <summary>
		/// LinkAdded is raised after disposal whether or not ApplyLinkType assigned a type, since
		/// that method reports nothing back to its caller.
		/// </summary>
		private void Accept()
		{
			ApplyLinkType();
			Dispose();
			OnLinkAdded();
		}

		private void OnLinkAdded()
		{
			LinkAdded?.Invoke(this, EventArgs.Empty);
		}

		private void Cancel()
		{
			Dispose();
		}

		private void ApplyLinkType()
		{
			// Whitespace-only text passes this check and reaches CreateLinkType as an empty string
			// after Trim.
			if (string.IsNullOrEmpty(_textEntry.Text))
			{
				return;
			}
			LinkResult typeResult = _workspace.CreateLinkType(_textEntry.Text.Trim());
			if (typeResult.IsSuccess())
			{
				// The link's TypeId is set before SetLinkType runs, so it keeps the new id even if
				// that call fails.
				_link.TypeId = typeResult.Link.Id;
				LinkResult result = _workspace.SetLinkType(_link.Id, typeResult.Link.Id);
				if (!result.IsSuccess())
				{
					Logger.Error(LogFormatter.Format(Decode("î/]Ï-hÜuß^U©\u0003\u0087", "Ô\u0012`áÄ<ÚH\u009A)&>'\u001A") + result.Errors[0]), 82);
					return;
				}
			}
			else
			{
				Logger.Error(LogFormatter.Format(Decode("½ruag<`XTYK/#3{\u000E\0\u001E\u001C^ñõãÿ\u009B\u0088", "##°\u0002ó") + typeResult.Errors[0]), 85);
			}
		}

		private void BuildLayout()
		{
			base.Width = 320.0;
			base.Height = 38.0;
			HBox row = new HBox();
			_widgets.Add(row);
			Content = row;
			if (WelreLio.Core.PlatformInfo.IsMac)
			{
				row.Spacing = 6.0;
			}
			else
			{
				row.Spacing = 3.0;
			}
			_textEntry = new CustomTextEntry();
			_textEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0086\u00A0±»±\u0082Â°\u0088ghdrRLBX\u0014\r!!=\t\u001D\u001B\u00177áêë", "\u0010\u0013\"\u0011\u001A"), 0, false);
			_textEntry.MarginLeft = 8.0;
			// Leaves 8 units on each side, so with a dialog width of 320 the entry requests 304.
			_textEntry.WidthRequest = base.Width - 16.0;
			VBox column = new VBox();
			_widgets.Add(column);
			column.VerticalPlacement = WidgetPlacement.Center;
			row.PackStart(column);
			column.PackStart(_textEntry);
			// The row and column are gathered in _widgets so that OnShown can style them once the
			// dialog appears.
			Shown += OnShown;
		}

		private void OnShown(object sender, EventArgs e)
		{
			foreach (Widget widget in _widgets)
			{
				Styling.WidgetStyler.ApplyStyle(widget, true);
			}
		}

		protected override void OnContentMadeVisible()
		{
			_textEntry.SetFocus();
		}

		private static readonly ILogger Logger = LogFactory.GetLogger(Decode("", "î¦S\u001Dq8Î"));

		private WorkspaceViewModel _workspace;

		private List<Widget> _widgets = new List<Widget>();

		private Link _link;

		private TextEntry _textEntry;

		/// <summary>
		/// Gets a value indicating whether action item (keyboard shortcuts) should be ignored.
		/// </summary>
		public override bool ShouldPreventActionItemCommands
		{
			get
			{
				return true;
			}
		}

		public EventHandler LinkAdded;
	}
}
