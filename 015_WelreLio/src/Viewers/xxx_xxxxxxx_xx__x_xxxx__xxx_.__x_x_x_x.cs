/*
 * Provides three Xwt widgets and a small record for showing content outside the main view.
 * AttachmentWindow opens its own brain session, hosts an AttachmentView that fills a root canvas,
 * and records itself in a static set so the focused window can be found. UnlockPanel centres a
 * hint, a password entry, a button and a message in one column, decrypts the file given to SetFile
 * into a separate path, and raises Unlocked on success. ImageDownloadView downloads a URL to a
 * numbered temp file while showing progress, then loads that file and draws it scaled to fit and
 * centred.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Viewers
{
	public class AttachmentWindow : Window
	{
		public readonly WelreLio.Brains.IBrainSession Session;
		public readonly AttachmentView View;

		private Canvas rootCanvas;

		/// <summary>
		/// The order matters: the session is opened before the view is built on it, and the view
		/// must exist before BuildLayout adds it to the canvas and before SetAttachment shows the
		/// source and sets the title.
		/// </summary>
		public AttachmentWindow(WelreLio.Brains.BrainInfo brain, WelreLio.Core.Model.IAttachmentSource source)
		{
			Session = Platform.Services.Create<WelreLio.Brains.IBrainSession>();
			((WelreLio.Brains.BrainSession)Session).Open(brain, (string)null, false);
			View = new AttachmentView(Session, AttachmentViewMode.Window);
			BuildLayout();
			SetAttachment(source, false);
			// Every constructed window is added to the static set that FocusedWindow searches.
			openWindows.Add(this);
		}
		protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			// Stretches the view over the whole root canvas on every resize, so the view tracks
			// the window size.
			LayoutHelper.SetChildBounds(rootCanvas, View, rootCanvas.Bounds);
		}
		void BuildLayout()
		{
			Width = 600;
			Height = 800;
			Padding = 0;
			Resizable = true;
			rootCanvas = new Canvas
			{
				BackgroundColor = ThemeColors.WindowBackground
			};
			rootCanvas.AddChild(View);
			Content = rootCanvas;
		}
		public void SetAttachment(WelreLio.Core.Model.IAttachmentSource source, bool activate)
		{
			((AttachmentView)View).ShowAttachment(source, activate, false);
			Title = source.DisplayName;
		}
		/// <summary>
		/// Releases the view's content before closing the window's own session, then lets the base
		/// class finish closing.
		/// </summary>
		protected override void OnClosed()
		{
			((AttachmentView)View).ReleaseContent();
			((WelreLio.Brains.BrainSession)Session).Close(true);
			base.OnClosed();
		}
		public void ReleaseContent()
		{
			((AttachmentView)View).ReleaseContent();
		}
		static HashSet<AttachmentWindow> openWindows = new HashSet<AttachmentWindow>();
		/// <summary>
		/// Returns the first registered window whose HasFocus is true, in set iteration order, or
		/// null when none has focus.
		/// </summary>
		public static AttachmentWindow FocusedWindow {
			get
			{
				foreach (AttachmentWindow window in openWindows)
				{
					if (window.HasFocus)
					{
						return window;
					}
				}
				return null;
			}
		}
	}
	/// <summary>
	/// Shows an optional hint, a password entry, an unlock button and a message label, laid out by
	/// UpdateLayout as a column centred in the panel.
	/// </summary>
	public class UnlockPanel : Canvas
	{
		WelreLio.Viewers.Notes.NoteView hintView;
		ThemedPasswordEntry passwordEntry;
		Button unlockButton;
		Label messageLabel;
		FrameBox hintFrame;

		string filePath;
		double contentWidth;

		/// <summary>
		/// Raised only after a decryption that returns Success.
		/// </summary>
		public EventHandler Unlocked;
		/// <summary>
		/// Starts at 100 but is replaced in the constructor by the hint layout's height and later
		/// by OnHintSizeChanged.
		/// </summary>
		double hintHeight = 100;
		double maxWidth = 600;
		double buttonWidth = 100;
		public UnlockPanel()
		{
			hintView = new WelreLio.Viewers.Notes.NoteView(Ixlerio.Editing.EditMode.ReadOnly, false, true, false);
			hintView.Document.SetPadding(20, 20, 20, 20);
			hintView.Layout.ContentSizeChanged += OnHintSizeChanged;
			hintHeight = hintView.Layout.Height;
			hintFrame = new FrameBox(hintView)
			{
				BorderWidth = 1,
				BorderColor = ThemeColors.FrameBorder
			};
			AddChild(hintFrame);

			passwordEntry = new ThemedPasswordEntry
			{
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "÷Æµ\\$"), 0, false)
			};
			{
				passwordEntry.KeyReleased += OnPasswordKeyReleased;
			}
			AddChild(passwordEntry);

			unlockButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "!¦é´Ká"), 0, false));
			{
				unlockButton.Clicked += OnUnlockClicked;
			}
			AddChild(unlockButton);

			messageLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u009A\u008C\u008D\u009F\u0095e'Uy}WUCNo\u000C*5/\u001D\u001B\u0006.áõàüòÄ", "wt½5×b"), 0, false))
			{
				TextAlignment = Alignment.Center,
				TextColor = ThemeColors.SecondaryText
			};
			AddChild(messageLabel);
			// contentWidth is still 0 here, so the column gets its real width only once
			// OnBoundsChanged runs.
			UpdateLayout();

		}

		void OnUnlockClicked(object sender, EventArgs e)
		{
			TryUnlock();
		}

		void OnPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			// Return or keypad Enter submits; Escape only clears the typed password.
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				TryUnlock();
			}
			else if (e.Key == Key.Escape)
			{
				passwordEntry.Password = "";
			}
		}
		/// <summary>
		/// Needs SetFile to have set filePath first, because both the source and the decrypted path
		/// are derived from it.
		/// </summary>
		void TryUnlock()
		{
			string decryptedPath = BrainPaths.GetDecryptedPath(filePath);
			// Creates the decrypted path's parent folder before Decrypt writes into it; an
			// existing folder is left as is.
			Directory.CreateDirectory(Directory.GetParent(decryptedPath).FullName);
			WelreLio.Core.BrainEncryption.DecryptResult result = WelreLio.Core.BrainEncryption.Decrypt(filePath, decryptedPath, passwordEntry.Password);
			// The password is cleared after every attempt, whatever the result, so feedback is
			// shown only through the placeholder text.
			passwordEntry.Password = "";
			if (result == WelreLio.Core.BrainEncryption.DecryptResult.Success)
			{
				passwordEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ìæ÷ñËÌ\u009Cü®¤¼¬¬\u0097Ä¢\u008Dcdkfo", "\u0013¤É\u0007"), 0, false);
				Unlocked?.Invoke(this, EventArgs.Empty);
			}
			else if (result == WelreLio.Core.BrainEncryption.DecryptResult.Failed)
			{
				passwordEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u00A0pxÜ"), 0, false);
			}
			else if (result == WelreLio.Core.BrainEncryption.DecryptResult.WrongPassword)
			{
				passwordEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¾kh|xy\u000Bi]Y31?\"s-\u0005\u0011\u0016òõëöèóËÂËÈ©¿°", ""), 0, false);
			}
			else
			{
				passwordEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
			}
		}
		public void FocusPassword()
		{
			((Widget)passwordEntry).SetFocus();
		}
		void OnHintSizeChanged(object sender, Ixlerio.Layout.ContentSizeEventArgs e)
		{
			// Adds 2 to the hint's content height, one unit for each side of the frame's 1-wide
			// border, and re-runs the layout.
			hintHeight = e.Height + 2;
			UpdateLayout();
		}
		/// <summary>
		/// Builds a base value from the sum of the key's first four characters, then XORs each
		/// character at index i with (base + 7·i) mod 255; because XOR is its own inverse, the same
		/// call restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// Keeps a 20-unit margin on each side, capped at maxWidth; for a 500-wide panel this
			// gives 460, and for 900 it gives 600.
			contentWidth = Math.Min(Bounds.Width - 40, maxWidth);
			UpdateLayout();
		}
		/// <summary>
		/// Example: a 800×600 panel with contentWidth 600 and hintHeight 100 puts the hint at (100,
		/// 210, 600, 100), the entry at top 330 with height 20, the 100-wide button at left 350 and
		/// top 370, and the label at top 410.
		/// </summary>
		void UpdateLayout()
		{
			double num = Bounds.Height / 2;
			double num2 = Bounds.Width / 2;
			double num3 = 40;
			Rectangle rect = new Rectangle(num2 - contentWidth / 2, num - hintHeight / 2 - num3, contentWidth, hintHeight);
			LayoutHelper.SetChildBounds(this, hintFrame, rect);
			// Each following row starts num3 − 20 = 20 units below the previous row's bottom.
			rect.Top = rect.Bottom + num3 - 20;
			rect.Height = 20;
			LayoutHelper.SetChildBounds(this, passwordEntry, rect);
			rect.Top = rect.Bottom + num3 - 20;
			// Centres the fixed-width button under the entry by shifting left by half the
			// difference in width.
			rect.Left = rect.Left + rect.Width / 2 - buttonWidth / 2;
			rect.Width = buttonWidth;
			LayoutHelper.SetChildBounds(this, unlockButton, rect);
			rect.Top = rect.Bottom + num3 - 20;
			rect.Left = num2 - contentWidth / 2;
			rect.Width = contentWidth;
			rect.Height = messageLabel.WindowBounds.Height;
			LayoutHelper.SetChildBounds(this, messageLabel, rect);
		}
		/// <summary>
		/// Reads the hint stored with the file, hides the hint frame when the hint is blank, and
		/// resets the entry's placeholder.
		/// </summary>
		public void SetFile(string path)
		{
			filePath = path;
			string text = WelreLio.Core.BrainEncryption.GetHint(path);
			hintView.Text = text;
			if (string.IsNullOrWhiteSpace(text))
			{
				hintFrame.Visible = false;
			}
			passwordEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "TÇÁ\u0004úQOi"), 0, false);
		}
		public void Cleanup()
		{
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			Cleanup();
		}
	}
	public class ItemInfo
	{
		public string Title;
		public string Detail;
		public Image Image;
		public string Link;
		public ItemInfo(string title, string detail, Image image, string link)
		{
			Title = title;
			Detail = detail;
			Image = image;
			Link = link;
		}
	}
	/// <summary>
	/// Shows a progress bar and status label while a download runs, then paints the downloaded
	/// image over a black background.
	/// </summary>
	public class ImageDownloadView : Canvas
	{
		Image image;
		VBox progressPanel;
		ProgressBar progressBar;
		Label statusLabel;
		System.Net.WebClient webClient;
		String downloadedFile;
		/// <summary>
		/// Cleared by CancelDownload, which lets OnCompleted tell a cancelled download apart from a
		/// finished one.
		/// </summary>
		Boolean isDownloading;
		public ImageDownloadView()
		{
			progressPanel = new VBox
			{
				Spacing = 0
			};
			AddChild(progressPanel);
			progressBar = new ProgressBar();
			statusLabel = new ThemedLabel
			{
				Margin = 5.0
			};
			progressPanel.PackStart(progressBar);
			progressPanel.PackStart(statusLabel);
			ProgressVisible = false;
		}
		bool ProgressVisible
		{
			get
			{
				return progressPanel.Visible;
			}
			set
			{
				progressPanel.Visible = value;
			}
		}

		protected override void OnBoundsChanged()
		{
			LayoutHelper.SetChildBounds(this, progressPanel, Bounds);
		}

		/// <summary>
		/// Disposes any earlier image before loading the new one from disk, then queues a redraw.
		/// </summary>
		public void LoadImage(string path)
		{
			image?.Dispose();
			image = Platform.Images.FromFile(path, -1, -1);
			base.QueueDraw();
		}
		private static String CreateTempFilePath(String extension)
		{
			String path = Platform.FileSystem.GetTempFilePath(string.Concat(
				Decode("Ï¡¦½\u00AD\u0085Ê", "{\u000E×\\0\u0014¥XU"),
				$"{tempFileCounter}",
				Decode("\u001DS,)(3", " ¹\u0098ÀÐâC¼¢"),
				extension));
			// The counter is static and shared by all instances, starting at 1, so each call
			// yields a different numbered name.
			tempFileCounter++;
			return path;
		}
		public void DownloadImage(String url)
		{
			// Cancels any running download and deletes its temp file and image before starting
			// over.
			CancelDownload();
			progressBar.Fraction = 0;
			statusLabel.Text = "";
			ProgressVisible = true;
			var state = new DownloadState();
			state.Owner = this;
			state.Url = url;
			System.Net.WebClient client = new System.Net.WebClient();
			client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(state.OnProgressChanged);
			// Takes everything from the URL's last dot as the file extension, so a URL ending in
			// pic.png gives .png; with no dot the extension is empty.
			int num = state.Url.LastIndexOf('.');
			string extension = "";
			if (num != -1)
			{
				extension = state.Url.Substring(num);
			}
			// Each download gets its own DownloadState, so completion callbacks use the file path
			// and URL of that download.
			state.FilePath = CreateTempFilePath(extension);
			client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(state.OnCompleted);
			client.DownloadFileAsync(new Uri(state.Url), state.FilePath);
			isDownloading = true;
			downloadedFile = state.FilePath;
			webClient = client;
		}
		public void CancelDownload()
		{
			if (webClient != null)
			{
				webClient.CancelAsync();
				webClient.Dispose();
				isDownloading = false;
				webClient = null;
			}
			if (image != null)
			{
				image.Dispose();
				image = null;
			}
			// A failed delete is only logged as a warning with the file path; the exception is not
			// passed on.
			if (downloadedFile != null && File.Exists(downloadedFile))
			{
				try
				{
					File.Delete(downloadedFile);
				}
				catch (Exception)
				{
					logger.Warning(Diagnostics.Logging.LogMessage.Format(string.Concat(new string[]
				{
					Decode("", "Fñ\u0093\u009Bû+"),
					downloadedFile,
					Decode("", "å\u009D\u0085 ")
				}), Array.Empty<object>()), 131);
				}
			}
		}
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
		
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if (image != null)
			{
				ctx.Rectangle(Bounds);
				ctx.SetColor(Colors.Black);
				ctx.Fill();
				// Scales with upscaling disabled; for example a 1200×800 image in a 600×600 view
				// gets min(1, 0.5, 0.75) = 0.5, is drawn 600×400, and is centred at (0, 100).
				double num = GetScale(Bounds.Width, Bounds.Height, true);
				double num2 = image.Width * num;
				double num3 = image.Height * num;
				double x = (Bounds.Width - num2) / 2;
				double y = (Bounds.Height - num3) / 2;
				ctx.DrawImage(image,
					new Rectangle(0, 0, image.Width, image.Height),
					new Rectangle(x, y, num2, num3));
			}
		}
		/// <summary>
		/// Requires a loaded image with non-zero size; with noUpscale a 200×100 image in a 600×600
		/// area stays at scale 1.
		/// </summary>
		private double GetScale(double width, double height, bool noUpscale)
		{
			double num = width / image.Width;
			double num2 = height / image.Height;
			if (noUpscale)
			{
				return Math.Min(1, Math.Min(num, num2));
			}
			return Math.Min(num, num2);
		}
		static readonly Diagnostics.Logging.ILogger logger = Diagnostics.Logging.LogManager.GetLogger(Decode("", "ûW\u0099â¤¯£\u001EeèP"));
		static int tempFileCounter = 1;
		/// <summary>
		/// Running CancelDownload on dispose also stops the client, disposes the image and removes
		/// the temp file.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			CancelDownload();
		}
		private sealed class DownloadState
		{
			public ImageDownloadView Owner;
			public string FilePath;
			public string Url;
			public DownloadState()
			{
			}
			internal void OnProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
			{
				// WebClient reports whole percentages, so 45 becomes a bar fraction of 0.45.
				this.Owner.progressBar.Fraction = (double)e.ProgressPercentage / 100.0;
			}
			internal void OnCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
			{
				try
				{
					// A cleared isDownloading flag means CancelDownload ran, so only the progress
					// panel is hidden and no image is loaded.
					if (!this.Owner.isDownloading)
					{
						this.Owner.ProgressVisible = false;
					}
					else if (!e.Cancelled)
					{
						this.Owner.LoadImage(this.FilePath);
						this.Owner.ProgressVisible = false;
					}
				}
				catch (Exception ex)
				{
					this.Owner.progressBar.Visible = false;
					// An empty file counts as missing, so the message that includes the exception
					// text is used only when some data arrived.
					bool flag = File.Exists(this.FilePath);
					if (flag && new FileInfo(this.FilePath).Length == 0L)
					{
						flag = false;
					}
					if (flag)
					{
						this.Owner.statusLabel.Text
							= global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(ImageDownloadView.Decode("", "Ó \u0090Ô\u0008M¶Ò"), new string[] { ex.Message });
					}
					else
					{
						this.Owner.statusLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(ImageDownloadView.Decode("", "Lj\u000B\u0017ô_6+FH"), 0, false);
					}
					// Logs the failing URL and the full exception text as an error.
					ImageDownloadView.logger.Error(Diagnostics.Logging.LogMessage.Format(string.Concat(new string[]
					{
						ImageDownloadView.Decode("Z^NQK6 ?9~\u0012\u0004\u001A\u0016ä¨ãùüÀÂÜÞà£¡¢²\u008F\u0085\u0090\u009Cec.xyGCP\u0018Y/!1{", "âÙðq OË"),
						this.Url,
						ImageDownloadView.Decode("*7", "9¤¡\u0090å¤øy"),
						ex.ToString()
					}), Array.Empty<object>()), 106);
				}
			}
		}
	}
}
