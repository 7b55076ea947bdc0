/*
 * Builds a dialog where the user picks an export target file and chooses whether the export adds
 * to or replaces existing content, then starts the export on a background task. The target path
 * starts as a generated default and changes only through the Browse button, because the path entry
 * is read-only. DialogBase holds the shared window behaviour. Showing a dialog runs Prepare, which
 * wraps the content in a frame, restores a minimized parent and centres the window. Closing ends
 * any modal loop and then disposes the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Export;
using WelreLio.Exchange;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Dialogs
{
	class CopyFilesDialog : DialogBase
	{
		readonly ExportJob job;
		/// <summary>
		/// Starts as the generated default path; Browse may replace it. Export reads it as the
		/// destination.
		/// </summary>
		string filePath;
		/// <summary>
		/// Defaults to false until the radio group reports a change, so the export adds content
		/// unless the replace button becomes active.
		/// </summary>
		bool replaceContent;

		TextEntry pathEntry;
		Button browseButton;
		Button exportButton;

		public CopyFilesDialog(ExportJob exportJob)
		{
			job = exportJob;
			// GetDefaultFilePath reads job, so job must be assigned before this call.
			filePath = GetDefaultFilePath();
			BuildContent();
		}

		void OnBrowseClicked(object sender, System.EventArgs e)
		{
			Xwt.SaveFileDialog dialog = new Xwt.SaveFileDialog();
			dialog.InitialFileName = Path.GetFileName(filePath);
			if (dialog.Run(MainWindow.Current))
			{
				filePath = dialog.FileName;
				// The ordinal comparison is case-sensitive, so a name ending in the extension with
				// different casing still gets the extension appended.
				if (!filePath.EndsWith(Constants.ExportExtension, StringComparison.Ordinal))
				{ 
					filePath += Constants.ExportExtension;
				}
				pathEntry.Text = filePath;
			}
		}

		void OnCancelClicked(object sender, System.EventArgs e)
		{
			Close();
		}

		void OnExportClicked(object sender, System.EventArgs e)
		{
			// The folder is remembered only if it still exists, so a vanished folder never becomes
			// the next default.
			string folder = Directory.GetParent(filePath).FullName;
			if (Directory.Exists(folder))
			{
				App.Preferences.LastExportFolder = folder;
			}

			// The export runs on the thread pool and the dialog closes without waiting; failures
			// reach the app's task exception logging instead of this dialog.
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
				App.Services.Get<MarkdownConverter>().Export(job.Brain, filePath, replaceContent, null)));

			Close();

		}

		string GetDefaultFilePath()
		{
			// With no remembered folder, the default goes to the parent of the brains folder.
			string folder = App.Preferences.LastExportFolder ?? Directory.GetParent(App.Paths.BrainsFolder).FullName;
			string fileName = (FileNames.ToSafeName(job.Name, false, true)
					+ Unscramble("\u0097", "éI]'¨àjF\u000F$É\u000BÓØ¢")
					+ DateTime.Now.ToString(Unscramble("shaf\u000B`y\u0016&-", "B!Ir")));

			string basePath = Path.Combine(folder, fileName);
			string candidate = basePath + Constants.ExportExtension;
			// The counter loop starts at 1, so the first alternative tried uses 1. If that exists
			// too, it tries 2, and so on, until a name is found that no file uses.
			if (File.Exists(candidate))
			{
				int counter = 0;
				while (File.Exists(candidate))
				{
					candidate = basePath + Unscramble("xw", "Vd¿ÝºI\u0091,") + ++counter + Unscramble("ÿ", "~\u0010Iþ\u0004¨") + Constants.ExportExtension;
				}
			}
			return candidate;
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, so the key must have at least four
		/// characters or indexing throws. Each character is XORed with (seed + 7·i) % 255, so the
		/// mask stays within 0 to 254. Example: with seed 100, index 2 uses mask 114. XOR with the
		/// same mask restores the input.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		void BuildContent()
		{

			Title = Strings.Get(Loc.CopyFiles, 0, false);

			Width = 600;
			Height = 300;
			Padding = 0;

			VBox mainBox = new VBox { Margin = 15 };
			Content = mainBox;

			mainBox.PackStart(new DialogLabel(Strings.Get(Loc.DestinationFolder, 0, false)) { Wrap = WrapMode.Word });

			Label optionsLabel = new DialogLabel(Strings.Get(Unscramble("ÞÈÉÃÙÚê\u008Eª©\u008F\u0095\u009AÛ½ghwjSdA[H1%=", "z¢\u0083ùO;yÌ\u0095ðï"), 0, false)) { MarginTop = 15 };
			optionsLabel.Font = optionsLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			mainBox.PackStart(optionsLabel);
			
			VBox optionsBox = new VBox { Margin = 20, MarginTop = 13};
			optionsBox.MarginBottom = 0;
			mainBox.PackStart(optionsBox);
			
			Xwt.RadioButton addButton = new DialogRadioButton(Strings.Get(Loc.AddsFilesToTheExport, 0, false));

			Xwt.RadioButton replaceButton = new DialogRadioButton(Strings.Get(Unscramble("QuBF^_\u0011\u00035$4\u0010\u001D^6\u0010üÙàÿÓ", "ã>Ì&O"), 0, false));
			// Sharing the group makes the two buttons mutually exclusive.
			replaceButton.Group = addButton.Group;
			
			optionsBox.PackStart(addButton);
			optionsBox.PackStart(replaceButton);

			// replaceContent is true only while the replace button is the active one.
			addButton.Group.ActiveRadioButtonChanged += (_, e) =>
							   replaceContent = addButton.Group.ActiveRadioButton == replaceButton ;

			DialogLabel destinationLabel = new DialogLabel(Strings.Get(Unscramble("\u0014>?\t\u0003\u0014TÄðÿùïÐ\u0085þÖ£¦º¼³\u008D", "\u00A0¾òýF"), 0, false)) { MarginTop = 15 };
			destinationLabel.Font = destinationLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			mainBox.PackStart(destinationLabel);

			HBox pathBox = new HBox { Margin = 20, MarginTop = 13 };
			mainBox.PackStart(pathBox);
			pathEntry = new DialogTextEntry();
			pathEntry.Text = filePath;
			if (Platform.IsWindows)
			{
				pathEntry.MarginTop = 5;
				pathEntry.MarginBottom = 7;
			}
			// The path can be changed only through Browse, which also enforces the extension.
			pathEntry.ReadOnly = true;
			pathBox.PackStart(pathEntry, true);

			browseButton = new DialogButton(Strings.Get(Loc.Browse, 0, false));
			browseButton.Clicked += OnBrowseClicked;

			if (Platform.IsWindows)
			{
				browseButton.MarginTop = 1;
			}

			pathBox.PackEnd(browseButton);

			HBox buttonBox = new HBox();
			mainBox.PackEnd(buttonBox);
			Button cancelButton = new DialogButton(Strings.Get(Loc.Cancel, 0, false));
			exportButton = new DialogButton(Strings.Get(Unscramble("\u0083§´°\u008C\u008Dß½xwagh\rhP[T3=", "~q\u0013Äúì"), 0, false));

			
			// PackEnd fills from the right, so Windows shows Cancel left of Export and other
			// platforms show the reverse.
			if (Platform.IsWindows)
			{
				buttonBox.PackEnd(exportButton);
				buttonBox.PackEnd(cancelButton);
			}
			else
			{
				buttonBox.PackEnd(cancelButton);
				buttonBox.PackEnd(exportButton);
			}

			cancelButton.Clicked += OnCancelClicked;
			exportButton.Clicked += OnExportClicked;
		}
	}

	public class DialogBase : ManagedWindow
	{
		/// <summary>
		/// Tells OnClosed and Dispose whether a modal loop must be ended.
		/// </summary>
		bool isModal;
		readonly static ILogger Log = LoggerFactory.CreateLogger(Unscramble("~Y]}4,=5L-\u0015\u0004\u0015ñãã´ãÚÎßÓ\u0080¢³µ\u008F\u0080", "¨$êrn'Yò2"));

		const double MinButtonWidth = 75;

		/// <summary>
		/// RunModal returns whatever this holds when the modal loop ends.
		/// </summary>
		protected string Result;
		protected Xwt.Button DefaultButton;
		protected Action CancelAction;
		protected Xwt.Button CancelButton;

		protected List<Button>
				DialogButtons = new List<Button>(),
				ExtraButtons = new List<Button>();


		Widget frame;
		Widget content;

		/// <summary>
		/// Hides the base Content: the widget is only stored here until BuildFrame wraps it and
		/// assigns the frame to the base window.
		/// </summary>
		public new Xwt.Widget Content { get => content; set => content = value; }

		public DialogBase()
		{
			App.Windows.Register(this);
			ShowInTaskbar = false;
			Resizable = false;
			// Routes the window's close action through Close, so OnClosed cleanup runs.
			CloseAction = delegate { Close(); };
		}

		public string RunModal(Xwt.Window parent)
		{
			// When a blocking dialog exists, the call shows nothing and returns null.
			if (GetBlockingDialog() != null)
			{
				return null;
			}

			Prepare(parent);

			isModal = true;

			if (parent == null)
			{
				ShowInTaskbar = true;
			}

			App.Windows.RunModal(this, parent);
			return Result;
		}

		public void ShowModeless(Window parent)
		{
			if (GetBlockingDialog() != null)
			{
				return;
			}

			Prepare(parent);

			isModal = false;

			App.Windows.Show(this, parent?.Content);
		}

		/// <summary>
		/// Must run before showing, because the base window gets its content only in BuildFrame.
		/// </summary>
		void Prepare(Xwt.Window parent)
		{
			BuildFrame();

			if (App.Windows.IsMinimized(parent))
			{
				App.Windows.Restore(parent);
			}

			PositionDialog(parent);

			OnPrepared();
		}

		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		void BuildFrame()
		{
			// The frame is built only when there are buttons to lay out; otherwise the content is
			// used directly.
			if (DefaultButton != null || DialogButtons.Count > 0)
			{
				frame = new Xwt.VBox();

				Xwt.Box Outer = (Xwt.Box) (frame as VBox);

				Outer.PackStart(content, true);

				HBox ButtonSupervisor = new HBox { ExpandHorizontal = true };
				HBox AButtonsHBox = new HBox { HorizontalPlacement = WidgetPlacement.End, Margin = 5 };
				HBox BButtonsHBox = new HBox { HorizontalPlacement = WidgetPlacement.Start, Margin = 5 };
				
				ButtonSupervisor.PackStart(BButtonsHBox);
				// The expanding spacer pushes extra buttons to the left and dialog buttons to the
				// right.
				ButtonSupervisor.PackStart(new HBox(), true);
				ButtonSupervisor.PackStart(AButtonsHBox);

				Outer.PackStart(ButtonSupervisor);

				EqualizeWidths(DialogButtons.Concat(new List<Button> { DefaultButton }));

				// On Mac the default button comes first; on Windows it comes after the other
				// dialog buttons.
				if (Platform.IsMac)
				{
					AButtonsHBox.PackStart(DefaultButton);
				}

				foreach (Button b in DialogButtons)
				{
					AButtonsHBox.PackStart(b);
				}

				if (Platform.IsWindows)
				{
					AButtonsHBox.PackStart(DefaultButton);
				}

				foreach (Button Button in ExtraButtons)
				{
					BButtonsHBox.PackStart(Button);
				}
			}
			else
			{
				frame = content;
			}

			base.Content = frame;
		}

		protected virtual void PositionDialog(Xwt.Window parent)
		{
			CenterOn(parent);
		}

		protected void CenterOn(Window parent)
		{
			Point center;
			Screen screen;
			if (parent != null)
			{
				center = parent.ScreenBounds.Center;
				screen = parent.Screen;
			}
			else
			{
				center = Desktop.PrimaryScreen.VisibleBounds.Center;
				screen = Desktop.PrimaryScreen;
			}

			Point location = new Point();

			// Uses the larger of preferred and set size. Example: parent centre (800,500),
			// preferred 500×200, size 600×300 gives location (500,350).
			Size preferred = Content.Surface.GetPreferredSize();
			location.X = center.X - (Math.Max(preferred.Width, Width)) / 2;
			location.Y = center.Y - (Math.Max(preferred.Height, Height)) / 2;

			Location = location;

			// Screen clamping is applied only when a parent exists and the dialog is already
			// visible.
			if (parent != null && Visible)
			{
				KeepOnScreen(screen);
			}
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			if (isModal)
			{
				App.Windows.EndModal(this);
				isModal = false;
			}
			ReleaseResources();
			Dispose();
		}

		protected override void Dispose(bool disposing)
		{

				Log.Warning(LogFormat.Format($"DialogBase has \"{GetType().Name}\" (not closed) being disposed", Array.Empty<object>()));

			base.Dispose(disposing);
			if (isModal)
			{
				// Ending the modal loop is queued through Application.Invoke.
				Application.Invoke(() =>
				{
					App.Windows.EndModal(this);
				}, true
				);
				isModal = false;
			}

			ReleaseResources();
		}

		public static void EqualizeWidths(IEnumerable<Xwt.Widget> widgets)
		{
			// Two passes: the first finds the widest preferred width, at least 75, and the second
			// applies it. Widths 60 and 90 give 90 for both, and widths all under 75 give 75.
			double width = MinButtonWidth;

			foreach (Widget w in widgets)
			{
				width = Math.Max(w.Surface.GetPreferredSize(true).Width, width);
			}

			foreach (Widget w in widgets)
			{
				w.WidthRequest = width;
			}
		}
	}
}
