/*
 * Shows one external upload as a row on a canvas, and turns an upload into an icon reference
 * string. SetUpload picks the icon, title and detail lines, then queues a redraw. OnDraw measures
 * and draws the text, sets HeightRequest from the result and strokes separator lines along the top
 * and bottom. Clicks go back to the owning dialog: a context click selects the upload and opens a
 * menu, and a double click opens its URL or file. ExternalUploadIcons caches one stored icon
 * location per extension behind a static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Uploads;
using WelreLio.Desktop.Theming;
using WelreLio.Native;
using WelreLio.Web;

namespace WelreLio.Desktop.Uploads
{
	public class ExternalUploadView : Canvas
	{
		readonly ExternalUploaderDialog dialog;
		ExternalUpload upload;
		Image icon;
		string title;
		const int IconSize = 64;
		readonly List<string> lines = new List<string> ();
		public ExternalUploadView (ExternalUploaderDialog owner)
		{
			dialog = owner;
			ButtonPressed += OnButtonPressed;
		}

		/// <summary>
		/// The old icon is disposed before it is replaced. The detail lines are rebuilt from
		/// scratch each call, so calling again with another item leaves nothing from the previous
		/// one.
		/// </summary>
		public void SetUpload (ExternalUpload item)
		{
			upload = item;
			bool isLink = item.Kind == ExternalUploadKind.ShareGenericLink;
			if (icon != null) {
				icon.Dispose ();
				icon = null;
			}
			icon = UploadHelper.GetIcon (item, IconSize);
			if (isLink) {
				title = item.Title;
			}
			else {
				title = Path.GetFileName (item.LocalPath);
			}
			lines.Clear ();
			if (isLink) {
				lines.Add (item.Url);
			}
			else {
				if (item.Kind == ExternalUploadKind.CopyImageReference ||
				    item.Kind == ExternalUploadKind.PasteAsHTML) {
					lines.Add (Localizer.GetText (Unscramble ("PrCE_P\u0010\u00048';\u0002\0\u0002\u0013\u0013ð¥Û÷ÔÂÜÛÝ¯", "S\u008DåMQ"), 0, false));
				}
				else if (item.Kind == ExternalUploadKind.CopyFileReference ||
				         item.Kind == ExternalUploadKind.PasteAsMarkdown) {
					string directory = item.LocalPath;
					// Backslashes are turned into slashes only for the search. For example,
					// "C:\a\b.png" gives index 4 and the line "C:\a". An index of -1 (no slash) or
					// 0 (only a leading slash) keeps the whole path.
					int slashIndex = directory.Replace ('\\', '/').LastIndexOf ('/');
					if (slashIndex > 0) {
						directory = directory.Substring (0, slashIndex);
					}
					lines.Add (directory);
				}
				// A path that is an existing directory adds no extra lines. A path that is neither
				// a file nor a directory adds one line.
				if (File.Exists (item.LocalPath)) {
					FileInfo fileInfo = new FileInfo (item.LocalPath);
					long length = fileInfo.Length;
					string sizeText = AppServices.Container.Resolve<INativeClientUtilities> ().FormatFileSize (length);
					lines.Add (sizeText);
					lines.Add (Localizer.GetText (Unscramble ("S@_@[&-a\u0017)\u0010\n\u0011\u0011íâàá²îÅÕÑÙ¯¨°", ""), 0, false) + Unscramble ("jw", "") + DateFormatter.Format (fileInfo.LastWriteTime, true));
					lines.Add (Localizer.GetText (Unscramble ("z[6?2=\u0004F.\u0002\tåèúôÅÉÚ\u009Bÿ±¯°¬º\u0082", "P>ýªh\u001A\u0011a"), 0, false) + Unscramble ("¦\u0083", "\u001D\u0089/Æ\tbºnè©¶Í6L¥\n¹") + DateFormatter.Format (fileInfo.CreationTime, true));
				}
				else if (!Directory.Exists (item.LocalPath)) {
					lines.Add (Localizer.GetText (Unscramble ("", "í\r1sMÚ4;HåCøó"), 0, false));
				}
			}
			QueueDraw ();
		}
		void OnButtonPressed (object sender, ButtonEventArgs args)
		{
			// Every press is marked handled, including presses that are neither a context click
			// nor a double click.
			args.Handled = true;
			if (ClickHelper.IsContextClick (args)) {
				// The menus are passed null and read the selection from the dialog, so it must be
				// set first.
				dialog.SelectedUpload = upload;
				if (dialog.IsPickerMode) {
					UploadMenu.ShowPickerMenu (null);
					return;
				}
				UploadMenu.ShowContextMenu (null, true);
				return;
			}
			if (args.MultiplePress == 2) {
				if (upload.Kind == ExternalUploadKind.ShareGenericLink) {
					UploadHelper.OpenUrl (upload.Url, true);
					return;
				}
				UploadHelper.OpenFile (upload.LocalPath);
			}
		}
		/// <summary>
		/// The icon sits at (10,10) and is 64 by 64, which is why the text starts at 74 + 10.
		/// </summary>
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			ctx.DrawImage (icon, 10, 10, 64, 64, 1);
			double height = MeasureAndDraw (ctx, Bounds, true);
			// The height comes from the drawing pass itself, so the row's requested size follows
			// its text.
			HeightRequest = height;
			ctx.MoveTo (0, 0);
			ctx.LineTo (Bounds.Width, 0);
			ctx.MoveTo (0, Bounds.Height);
			ctx.LineTo (Bounds.Width, Bounds.Height);
			ctx.SetColor (ThemeColors.Separator);
			ctx.SetLineWidth (0.5);
			ctx.Stroke ();
		}
		double MeasureAndDraw (Context ctx, Rectangle bounds, bool draw)
		{
			using (TextLayout layout = new TextLayout ()) {
				ctx.SetColor (ThemeColors.Text);
				double y = 10;
				double textLeft = 74 + 10;
				layout.Font = Font.WithWeight (FontWeight.Bold);
				layout.Text = title;
				// The text wraps within the row width, minus the left text offset and a 10-unit
				// right margin.
				layout.Width = bounds.Width - textLeft - 10;
				if (draw) {
					ctx.DrawTextLayout (layout, textLeft, y);
				}
				y += layout.GetSize ().Height;
				layout.Font = Font;
				foreach (string line in lines) {
					layout.Text = line;
					if (draw) {
						ctx.DrawTextLayout (layout, textLeft, y);
					}
					y += layout.GetSize ().Height;
				}
				y = Math.Max (y, 74);
				
				// Add some padding below
				y += 10;
				return y;
			}
		}

		/// <summary>
		/// The shift is the sum of the key's first four characters. Each character of the text is
		/// XORed with (shift + index * 7) % 255. For example, a shift of 10 at index 2 XORs with
		/// 24.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			char shift = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] ciphertext = text.ToCharArray ();
			for (int ii = 0; ii < ciphertext.Length; ii++) {
				ciphertext [ii] = (char)(ciphertext [ii] ^ ((shift + ii * 7) % 255));
			}
			return new string (ciphertext);
		}
	}
	
	public class ExternalUploadIcons
	{
		#region extension loading
		
		/// <summary>
		/// The lock guards iconsByExtension, so each extension's icon is stored once even with
		/// concurrent callers.
		/// </summary>
		static object cacheLock = new object ();
		static readonly Dictionary<string, string> iconsByExtension = new Dictionary<string, string> ();
		
		public static string GetIconReference (ExternalUpload item)
		{
			string location, extension;
			if (item.Kind == ExternalUploadKind.ShareGenericLink) {
				if (item.Url.StartsWith (Unscramble ("\u0091eb~mO\u001D", ""))) {
					extension = Unscramble ("\u0019V# <#1", "ø\u0013Gà\u000E$");
				}
				else {
					// A link whose page is already in the cache returns that file's location
					// directly, skipping the extension cache.
					location = AppServices.FileSystem.GetCachePath (UrlCache.GetFileName (item.Url));
					if (File.Exists (location)) {
						return Unscramble ("¾¶\u008A\u0088ÎÔ,", "éÖAÖ;u\u008D\u009DCÇ§â\u0093") + location;
					}
					extension = Unscramble ("", "¬<à\u001F¼·MÅï");
				}
			}
			else if (item.Kind == ExternalUploadKind.ExportHTML) {
				extension = Unscramble ("7BIC", "Uì4£\u0093_Â\u0017Ù\u0094jtÓb<");
			}
			else if (item.Kind == ExternalUploadKind.PasteAsHTML ||
			         item.Kind == ExternalUploadKind.PasteAsMarkdown ||
			         item.Kind == ExternalUploadKind.ExportXML) {
				extension = Unscramble ("", "Ptô¨o§");
			}
			else {
				extension = Path.GetExtension (item.Url);
			}
			// The first item seen with an extension sets the icon. Later items with that extension
			// reuse its stored location.
			lock (cacheLock) {
				if (iconsByExtension.Keys.Contains (extension)) {
					location = iconsByExtension [extension];
				}
				else {
					string extensionName;
					// Removes one leading character when the extension starts with the given
					// prefix, so the temp name uses the bare extension.
					if (extension.StartsWith (Unscramble ("æ", ""))) {
						extensionName = extension.Substring (1);
					}
					else {
						extensionName = extension;
					}
					string iconKey = AppServices.FileSystem.GetTempPath (Unscramble ("Ö¥¢º\u0084", "") + extensionName);
					location = ImageCache.Store (UploadHelper.GetIcon (item, 64), iconKey, -1);
					iconsByExtension.Add (extension, location);
				}
			}
			return Unscramble ("$ <2dJC", "\u001BbqSx\u001D\u008D") + location;
		}

		/// <summary>
		/// Same transform as ExternalUploadView.Unscramble.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			char shift = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] ciphertext = text.ToCharArray ();
			for (int ii = 0; ii < ciphertext.Length; ii++) {
				ciphertext [ii] = (char)(ciphertext [ii] ^ ((shift + ii * 7) % 255));
			}
			return new string (ciphertext);
		}
		#endregion
		
	}
}
