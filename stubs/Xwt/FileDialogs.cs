// Stand-in for the Xwt UI toolkit (headless): file, folder and message dialogs; with no user to choose, Run returns false (cancelled) and the dialogs keep what the code set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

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
		public SelectFolderDialog (string title)
		{
			Title = title;
		}

		public string Title { get; set; } = string.Empty;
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

	/// <summary>Message boxes. No user reads them here: a notice is noted and just returns.</summary>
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

		public static void ShowError (string primaryText, string secondaryText) => ShowError (null, primaryText, secondaryText);
		public static void ShowError (WindowFrame parent, string primaryText, string secondaryText) => Note ("error", primaryText, secondaryText);

		public static void ShowMessage (string primaryText, string secondaryText) => ShowMessage (null, primaryText, secondaryText);
		public static void ShowMessage (WindowFrame parent, string primaryText, string secondaryText) => Note ("message", primaryText, secondaryText);
	}
}
