// Stand-in for the Xwt UI toolkit (headless): file, folder, colour and message dialogs; with no user to choose, Run returns false (cancelled) and the dialogs keep what the code set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xwt.Drawing;

namespace Xwt
{
	public class FileDialogFilter
	{
		public FileDialogFilter (string name, params string[] patterns)
		{
			Name = name;
			Patterns = patterns ?? Array.Empty<string> ();
		}

		public string Name { get; set; }
		public IEnumerable<string> Patterns { get; }
	}

	public abstract class FileDialog : IDisposable
	{
		protected FileDialog ()
		{
		}

		protected FileDialog (string title)
		{
			Title = title;
		}

		public string Title { get; set; } = string.Empty;
		public Collection<FileDialogFilter> Filters { get; } = new Collection<FileDialogFilter> ();
		public FileDialogFilter ActiveFilter { get; set; }
		public string CurrentFolder { get; set; }
		public string InitialFileName { get; set; }
		public bool Multiselect { get; set; }
		public string FileName { get; protected set; }
		public string[] FileNames { get; protected set; } = Array.Empty<string> ();

		/// <summary>Nobody picks a file in a headless toolkit: the dialog is cancelled.</summary>
		public bool Run () => Run (null);

		public bool Run (WindowFrame parentWindow)
		{
			FileName = null;
			FileNames = Array.Empty<string> ();
			return false;
		}

		public void Dispose ()
		{
		}
	}

	public class OpenFileDialog : FileDialog
	{
		public OpenFileDialog ()
		{
		}

		public OpenFileDialog (string title) : base (title)
		{
		}
	}

	public class SaveFileDialog : FileDialog
	{
		public SaveFileDialog ()
		{
		}

		public SaveFileDialog (string title) : base (title)
		{
		}
	}

	public class SelectFolderDialog : IDisposable
	{
		public SelectFolderDialog ()
		{
		}

		public SelectFolderDialog (string title)
		{
			Title = title;
		}

		public string Title { get; set; } = string.Empty;
		public string CurrentFolder { get; set; }
		public bool Multiselect { get; set; }
		public bool CanCreateFolders { get; set; }
		public string Folder { get; private set; }
		public string[] Folders { get; private set; } = Array.Empty<string> ();

		/// <summary>Nobody picks a folder in a headless toolkit: the dialog is cancelled.</summary>
		public bool Run () => Run (null);

		public bool Run (WindowFrame parentWindow)
		{
			Folder = null;
			Folders = Array.Empty<string> ();
			return false;
		}

		public void Dispose ()
		{
		}
	}

	public class SelectColorDialog
	{
		public SelectColorDialog ()
		{
		}

		public SelectColorDialog (string title)
		{
			Title = title;
		}

		public string Title { get; set; }
		public Color Color { get; set; }
		public bool SupportsAlpha { get; set; }

		/// <summary>The dialog's size and where the code places it; nothing is shown, so it has no size of its own.</summary>
		public Size Size { get; set; }
		public Point ScreenPosition { get; set; }

		/// <summary>No user picks a colour here: the dialog is cancelled.</summary>
		public bool Run () => Run (null);
		public bool Run (WindowFrame parentWindow) => false;

		/// <summary>Cancelled as well: the callback that would get the picked colour is not called.</summary>
		public bool Run (WindowFrame parentWindow, Action<Color> colorSelected) => false;

		public void Close ()
		{
		}
	}

	/// <summary>Message boxes. No user answers them here: a confirmation is refused, a question returns null (cancelled), a notice just returns.</summary>
	public static class MessageDialog
	{
		/// <summary>The messages shown, newest last (what a user would have read).</summary>
		public static IReadOnlyList<string> Shown => shown;
		static readonly List<string> shown = new List<string> ();

		static void Note (string kind, string text, string secondary)
		{
			lock (shown)
				shown.Add (kind + ": " + text + (string.IsNullOrEmpty (secondary) ? "" : " - " + secondary));
		}

		public static void ShowError (string primaryText) => ShowError (null, primaryText, null);
		public static void ShowError (string primaryText, string secondaryText) => ShowError (null, primaryText, secondaryText);
		public static void ShowError (WindowFrame parent, string primaryText) => ShowError (parent, primaryText, null);
		public static void ShowError (WindowFrame parent, string primaryText, string secondaryText) => Note ("error", primaryText, secondaryText);

		public static void ShowWarning (string primaryText) => ShowWarning (null, primaryText, null);
		public static void ShowWarning (string primaryText, string secondaryText) => ShowWarning (null, primaryText, secondaryText);
		public static void ShowWarning (WindowFrame parent, string primaryText) => ShowWarning (parent, primaryText, null);
		public static void ShowWarning (WindowFrame parent, string primaryText, string secondaryText) => Note ("warning", primaryText, secondaryText);

		public static void ShowMessage (string primaryText) => ShowMessage (null, primaryText, null);
		public static void ShowMessage (string primaryText, string secondaryText) => ShowMessage (null, primaryText, secondaryText);
		public static void ShowMessage (WindowFrame parent, string primaryText) => ShowMessage (parent, primaryText, null);
		public static void ShowMessage (WindowFrame parent, string primaryText, string secondaryText) => Note ("message", primaryText, secondaryText);

		public static bool Confirm (string primaryText, Command button) => Confirm (null, primaryText, null, button);
		public static bool Confirm (string primaryText, string secondaryText, Command button) => Confirm (null, primaryText, secondaryText, button);
		public static bool Confirm (WindowFrame parent, string primaryText, Command button) => Confirm (parent, primaryText, null, button);
		public static bool Confirm (WindowFrame parent, string primaryText, string secondaryText, Command button)
		{
			Note ("confirm", primaryText, secondaryText);
			return false;
		}

		public static Command AskQuestion (string primaryText, params Command[] buttons) => AskQuestion (null, primaryText, null, buttons);
		public static Command AskQuestion (string primaryText, string secondaryText, params Command[] buttons) => AskQuestion (null, primaryText, secondaryText, buttons);
		public static Command AskQuestion (WindowFrame parent, string primaryText, string secondaryText, params Command[] buttons)
		{
			Note ("question", primaryText, secondaryText);
			return null;
		}

		/// <summary>Asks to choose one of the labels; no user chooses, so the answer is null.</summary>
		public static string Ask (string primaryText, string secondaryText, string[] choices)
		{
			Note ("question", primaryText, secondaryText);
			return null;
		}
	}
}
