/*
 * Decides whether Copy and related copy commands are enabled, what their menu labels say, and what
 * they place on the clipboard, based on which part of the window has focus. CopyCommand tries its
 * focus cases in a fixed order: the notes editor, then search text, then the thought selection in
 * the plex. The thought selection is exported, stamped with the local server URL, serialized and
 * put on the clipboard; anything else goes to the system copy. CopyLocalThoughtUrlCommand copies
 * one thought's local URL. NotesCopyCommand gates three commands that copy the notes selection in
 * different formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ixlerio.Documents;
using WelreLio.Client;
using WelreLio.Client.Model.Exchange;
using WelreLio.Core.Systems.DataExchange.Converters;
using Xwt;

namespace WelreLio.Desktop.Edit
{
	[Plugin("Edit.Copy")]
	public class CopyCommand : CommandBase
	{
		/// <summary>
		/// The first matching focus case decides the result. When no brain is open, when no branch
		/// returns, or when an exception is logged, the method returns true, so Copy stays enabled
		/// by default.
		/// </summary>
		public override bool CanExecute(CommandContext context)
		{
			try
			{
				if ((CommandBase.IsBrainOpen))
					if ((FocusState.IsInNotes) && !(CommandBase.Window.IsSearchActive))
					{
						EmbeddedObject embedded;
						// Copy is allowed in notes if the cursor sits on an embedded object or any
						// text is selected.
						return (CommandBase.Window.NotesEditor.TryGetEmbeddedObject(CommandBase.Window.NotesEditor.CurrentElement, out embedded)) || (CommandBase.Window.NotesEditor.TextView.Selection.HasText);
					}
					else if ((CommandBase.Window.PropertiesPanel != null) && (CommandBase.Window.PropertiesPanel.Field.IsFocused)) return (CommandBase.Window.PropertiesPanel.Field.Content.Selection.HasText);
					else if ((ThoughtEditorWindow.Instance != null) && (ThoughtEditorWindow.Instance.HasFocus))
					{
						var editor = ThoughtEditorWindow.Instance;
						return (editor.IsTitleFocused && editor.TitleHasSelection) || (editor.IsBodyFocused && editor.BodyHasSelection);
					}
					else if ((CommandBase.Window.Timeline != null) && (CommandBase.Window.Timeline.CanCopy)) return true;
					else if ((CommandBase.Window.IsSearchActive) && (CommandBase.Window.SearchPanel.SearchField.TextEntry.SelectedText.Length < 1)) return false;
			}
			catch (Exception ex)
			{
				Logger.Warn(WelreLio.Sys.Logging.LogEntry.Create(Unscramble("u$$>*6\u0008\nT\u001EúêõçêÌÃÝ\u009A¨¦ï\u0095²\u0094\u0092±\u0096lenxy\nhSW\u0005?+6)\u0017\u000FKX", "õS?³") + string.Format("{0}", ex), Array.Empty<object>()), 39);
			}
			return true;
		}

		public override string GetText(CommandContext context)
		{
			if ((CommandBase.IsBrainOpen))
			{
				// Selection-based labels apply only when plex has focus, search is off, no thought
				// editor window exists, and the command came from the keyboard or main menu.
				if ((CommandBase.HasActiveThought) && !(CommandBase.Window.IsSearchActive) && ((ThoughtEditorWindow.Instance) == null) && (FocusState.IsInPlex))
					if (((context.Origin) == CommandOrigin.Keyboard) || ((context.Origin) == CommandOrigin.MainMenu))
					{
						int count = CommandBase.Selection.SelectedIds.Count;
						// With nothing selected, the label uses the active thought's name, the
						// same thought Execute copies in that case.
						if (count == 0) return Strings.Get(Pluralize(0, Unscramble("îÛÖ¯¨¾³ð\u00A0\u0088\u009A\u008E,J\u007FggqD\\O& ;", "")), 0, false) + Unscramble(")2", "") + CommandBase.Selection.ActiveThought.Name + Unscramble("_", "Ê\u0088s¶$Â]Ø3õ\u0094SÓ.l:");
						if (count == 1)
						{
							// Single() relies on count being exactly 1, which the check above
							// ensures.
							string name = CommandBase.Brain.GetEntry(CommandBase.Selection.SelectedIds.Single()).Thought.Name;
							return Strings.Get(Pluralize(1, Unscramble("\u000B ;0\u0005\u0005\u0016WÅãçá²àÅÁÁë®¢¡¼\u008A\u009D",
								"ÜDßG&Þ0^")), 0, false) + Unscramble("íö",
								"\u0011\r\n¥P") + name + Unscramble("Õ",
								"çó³hòî%_DÖoºè\u0017");
						}
						return Strings.Get(Pluralize(count, Unscramble("Æãþ÷ÀÆË\u0098ø\u00A0¢¦÷£\u0088\u009E\u008C¨ldg~HS",
							"")), count.ToString());
					}
				// An embedded object under the cursor gets its own label only while no text is
				// selected in the focused text view.
				if (!(CommandBase.Window.IsSearchActive) && (FocusState.IsInNotes) && (CommandBase.Window.NotesEditor.TryGetEmbeddedObject(CommandBase.Window.NotesEditor.CurrentElement, out EmbeddedObject embedded)) && !(CommandBase.FocusedTextView.Selection.HasText)) return Strings.Get(Unscramble("ñÖ\u00ADª¯»¸Í¯\u0095\u0091t)MzlZfXVT\u0007)0)\u0007\u001A\u0003",
					""), 0, false);
				// In notes, the label depends on whether a URL is currently selected.
				if ((FocusState.IsInNotes) && !(CommandBase.Window.IsSearchActive))
					return string.IsNullOrEmpty(CommandBase.Window.NotesEditor.SelectedUrl) ? Strings.Get(Unscramble("", ""), 0, false) : Strings.Get(Unscramble("?ìçüùñÂ\u0083õÏ¶¨³¿³\u0080\u0082\u0087ÔAf`n_QXRY)%*8)", "m\u0098\u0081ô#çR¼`"),
					                                                                                                                              0, false);
			}
			return base.GetText(context);
		}

		public override string GetDescription(CommandContext context)
		{
			if ((CommandBase.IsBrainOpen))
			{
				if ((CommandBase.HasActiveThought) && !(CommandBase.Window.IsSearchActive) && ((ThoughtEditorWindow.Instance) == null) && (FocusState.IsInPlex))
					if (((context.Origin) == CommandOrigin.Keyboard) || ((context.Origin) == CommandOrigin.MainMenu)) return Strings.Get(Pluralize(Enumerable.Count(AppState.Current.ThoughtSelection.SelectedIds),
						Unscramble("Gd\u007FtAIJ\u001By'#%v\u001C\t\u001D\r/êæåðöÑ",
							"9\u0002K}\u0010þ")), 1, false);
				if (!(CommandBase.Window.IsSearchActive) && (FocusState.IsInNotes) && (CommandBase.Window.NotesEditor.TryGetEmbeddedObject(CommandBase.Window.NotesEditor.CurrentElement, out EmbeddedObject embedded)) && !(CommandBase.FocusedTextView.Selection.HasText))
					return Strings.Get(Unscramble("õÒ©¦³·\u0084É«\u0091\u0095p%QvP^b\\R(\u000B5<-\u0003\u001E\u0007", ")L\u0002?Zµ özÇ"), 1, false);
				if ((FocusState.IsInNotes) && !(CommandBase.Window.IsSearchActive))
					return string.IsNullOrEmpty(CommandBase.Window.NotesEditor.SelectedUrl) ? Strings.Get(Unscramble(".\u001B\u0016ïèþó°àÈÚÎï\u008B\u00A0¦¤¢\u0099\u009D\u0094Og{s",
						"Úòw(\u007F²Á$"), 1, false) : Strings.Get(Unscramble("", "üË\u009C¸×'Ë"), 1, false);
			}
			return base.GetDescription(context);
		}

		/// <summary>
		/// Execute calls this between Export and Serialize, so the base URL is part of the
		/// serialized bytes.
		/// </summary>
		public static void SetSourceUrl(ThoughtExchange exchange)
		{
			exchange.SourceUrl = LocalServer.GetBaseUrl(CommandBase.Brain);
		}

		protected override void Execute(CommandContext context)
		{
			var window = CommandBase.Window;
			if (window != null)
			{
				if (window.IsNotesEditorFocused)
				{
					// Execution returns only when CopySelection reports success. Otherwise it
					// falls through to the thought copy or the system copy below.
					if (window.NotesEditor.CopySelection()) return;
				}
				else if (window.IsSearchActive)
				{
					// While search is active, only the search field's selected text is copied, and
					// no other path runs.
					Clipboard.SetData(TransferDataType.Text, window.SearchPanel.SearchField.TextEntry.SelectedText, true);
					return;
				}
			}
			if ((CommandBase.HasActiveThought) && (CommandBase.IsBrainOpen) && (FocusState.IsInPlex) && (CommandBase.Window.IsPlexActive))
				if ((context.Origin) == CommandOrigin.Keyboard || (context.Origin) == CommandOrigin.MainMenu)
					try
					{
						List<Guid> ids;
						// The ids are copied into a new list. If nothing is selected, the active
						// thought is used, so ids always holds at least one id and the
						// notification count is at least 1.
						if (Enumerable.Count<Guid>(CommandBase.Selection.SelectedIds) > 0) ids = new List<Guid>(CommandBase.Selection.SelectedIds);
						else
						{
							ids = new List<Guid>();
							ids.Add(((WelreLio.Client.Model.Thought)CommandBase.Selection.ActiveThought).Id);
						}

						// Export receives false for its second argument. Only the exchange's Item
						// is used.
						ThoughtExchange exchange = CommandBase.Brain.Export(ids, false).Item;
						SetSourceUrl(exchange);
						byte[] data = exchange.Serialize();
						// The bytes are stored under the application's own thoughts transfer type,
						// not as plain text.
						Clipboard.SetData(App.ThoughtsTransferType, data, true);
						// The confirmation text starts with the number of ids, for example "3"
						// when three thoughts were selected.
						Notification notification = Notification.Create(ids.Count.ToString() + Unscramble("\u001F", "µ/+/Ý\u007FÀ%\u008A") + Strings.Get(Unscramble("", "]CTå\u009E/"), 0, false), CommandBase.Brain.NotificationHost, CommandBase.Brain.Theme.NotificationStyle, Notification.Kind.Confirmation, NotificationPosition.Default);
						App.Notifier.Show(notification);
					}
					catch (Exception e)
					{
						// The failure is logged and also shown to the user with the exception
						// message.
						Logger.Error(WelreLio.Sys.Logging.LogEntry.Create(Unscramble("Uo}@\\GS.&o!5\r\u0007\u0017YãèþìõÍÍ\u008B\u0098Äö°",
							"Ä\u0083\u0011¶äKöVÖ"), e), 153);
						App.Notifier.ShowError(Strings.Get(Unscramble("õÚµ¾µ¼\u0087Çµ\u0093\u0097r#WtRPd_Q0+;.$\u001A\u001D\u0019\u000F", "\u008A©=G¯ù"), 0, false), e.Message);
					}
				else App.SystemEdit.Copy();
			else App.SystemEdit.Copy();
		}

		/// <summary>
		/// Copying changes no document content, so it adds no undo entry.
		/// </summary>
		public override bool AddsToUndoHistory => false;

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters, cast to char. For example, with seed 250, index 0 uses mask 250 and
		/// index 1 uses (250 + 7) % 255 = 2. Applying the same key twice restores the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] +
			                 key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}

		/// <summary>
		/// Created once during type initialization and shared by all CopyCommand methods.
		/// </summary>
		private static readonly WelreLio.Sys.Logging.ILogger
			Logger =
				WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("", ""));
	}

	[Plugin("Edit.CopyLocalThoughtURL")]
	public class CopyLocalThoughtUrlCommand : CommandBase
	{
		/// <summary>
		/// Enabled and visible under the same condition: an active thought must exist.
		/// </summary>
		public override bool CanExecute(CommandContext context)
		{
			return (CommandBase.HasActiveThought);
		}

		public override bool IsVisible(CommandContext context)
		{
			return (CommandBase.HasActiveThought);
		}

		protected override void Execute(CommandContext context)
		{
			try
			{
				// The context thought is cast to BrainThought. If the cast fails, the catch below
				// turns it into an error notification instead of a crash.
				WelreLio.Client.Model.BrainThought thought =
					(WelreLio.Client.Model.BrainThought)
					CommandBase.ContextThought;
				// The URL is built from the thought and the local server base URL of the open
				// brain.
				Clipboard.SetText(CommandBase.Brain.GetLocalUrl(thought,
					LocalServer.GetBaseUrl(
						CommandBase.Brain), true));
				Notification notification =
					Notification.Create(
						Strings.Get(
							Unscramble("", "»\u001F\u001CH|î"),
							((WelreLio.Client.Model.BrainThought) CommandBase.ContextThought).Name),
						CommandBase.Brain.NotificationHost,
						CommandBase.Brain.Theme
							.NotificationStyle,
						Notification.Kind.Confirmation,
						NotificationPosition.Default);
				App.Notifier.Show(notification);
			}
			catch (Exception e)
			{
				App.Notifier.ShowError(Strings.Get(Unscramble("}RM6-4?O-\u000B\u001F\tªÈýéÙóÆÚÉ¤¢¥\u009D\u00AD\u0094\u0082\u0086", "<4£\u001C×t ÀãbÓ·.\u000C"), 0, false), e.Message);
			}
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] +
			                 key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}
	}

	/// <summary>
	/// Base for commands that copy notes text in a particular format. Each one is shown only when
	/// it can run.
	/// </summary>
	public abstract class NotesCopyCommand : CommandBase
	{
		public override bool IsVisible(CommandContext context)
		{
			return CanExecute(context);
		}

		public override bool CanExecute(CommandContext context)
		{
			// Requires an open brain, focus in notes, a loaded document and a text selection, with
			// no URL selected. A selected URL instead makes the Copy label switch in GetText.
			return (CommandBase.IsBrainOpen) &&
			       (FocusState.IsInNotes) &&
			       (CommandBase.Window.NotesEditor.TextView
				        .Document
				        .IsLoaded) && (CommandBase.Window.NotesEditor.TextView.Selection.HasText) && (string.IsNullOrEmpty(CommandBase.Window.NotesEditor.SelectedUrl));
		}
	}

	[Plugin("Edit.CopyAsMarkdown")]
	public class CopyAsMarkdownCommand : NotesCopyCommand
	{
		/// <summary>
		/// Each subclass differs only in which NotesEditor copy method it calls. They all share the
		/// enablement rule above.
		/// </summary>
		protected override void Execute(CommandContext context)
		{
			CommandBase.Window.NotesEditor.CopyAsMarkdown();
		}
	}

	[Plugin("Edit.CopyAsText")]
	public class CopyAsTextCommand : NotesCopyCommand
	{
		protected override void Execute(CommandContext context)
		{
			CommandBase.Window.NotesEditor.CopyAsText();
		}
	}

	[Plugin("Edit.CopyAsHTMLSource")]
	public class CopyAsHtmlSourceCommand : NotesCopyCommand
	{
		protected override void Execute(CommandContext context)
		{
			CommandBase.Window.NotesEditor.CopyAsHtmlSource();
		}
	}
}
