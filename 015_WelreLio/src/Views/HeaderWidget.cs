/*
 * A canvas header that shows an icon, a bold title and a column of subtitle lines for one selected
 * item, and reacts to clicks on it. UpdateSelection must run before the first draw: it replaces
 * the icon, sets the title, rebuilds the subtitle list and queues a redraw. OnDraw paints the
 * icon, lays out the text through DoLayout and sets its own height request from the measured
 * height. A click either hands the item to the module or opens it through the system.
 */
using System;
using System.IO;
using System.Collections.Generic;
using WelreLio.Model;
using WelreLio.NativeClient;
using Xwt;
using Xwt.Drawing;
using FileAvailabilityType = WelreLio.Model.Availability.FileAvailabilityType;

namespace WelreLio.Views
{
	public class HeaderWidget : Canvas
	{
		/// <summary>
		/// The owning page module; click handling writes the selection back to it and reads its
		/// mode.
		/// </summary>
		MaintenancePageModule module;
		ClassAvailability classAvailability;
		/// <summary>
		/// Icon bitmap owned by this widget and disposed before each replacement.
		/// </summary>
		Image picture;
		string title;
		const int pictureSize = 64;
		/// <summary>
		/// Lines drawn under the title in order; cleared and refilled on every selection change.
		/// </summary>
		List<string> subtitles = new List<string> ();

		public HeaderWidget (MaintenancePageModule module)
		{
			this.module = module;
			ButtonPressed += OnButtonPressed;
		}

		public void UpdateSelection (ClassAvailability classAvailability)
		{
			this.classAvailability = classAvailability;
			var isFolder = classAvailability.Type == FileAvailabilityType.Folder;

			// Disposing the previous bitmap before replacing it frees its resources instead of
			// keeping one per past selection.
			if (picture != null) {
				picture.Dispose ();
				picture = null;
			}
			picture = SystemInteraction.GetBitmapForNote (classAvailability, pictureSize);

			if (isFolder) {
				title = classAvailability.FullNoteTypeName;
			} else {
				title = Path.GetFileName (classAvailability.Path);
			}
			subtitles.Clear ();

			if (isFolder) {
				subtitles.Add (classAvailability.FullName);
			} else {
				if (classAvailability.Type == FileAvailabilityType.File || classAvailability.Type == FileAvailabilityType.Shortcut) {
					subtitles.Add (Localization.GetString (DecodeString ("ÏûøÌÈÉ\u009Bý·¾°»·\u008B\u0088\u009A\u008F-C\u007FlzTCUW", "±\u001E\u007F<\u0099éþ\u001B)ô`ÈöÝWÛ"), 0, false));
				} else if (classAvailability.Type == FileAvailabilityType.Link || classAvailability.Type == FileAvailabilityType.Com) {
					var folder = classAvailability.Path;
					// Backslashes are normalised only for the search, so either separator is
					// found; "a\b\c.txt" gives index 3 and the subtitle "a\b". An index of 0 or -1
					// keeps the whole path.
					var ind = folder.Replace ('\\', '/').LastIndexOf ('/');
					if (ind > 0) {
						folder = folder.Substring (0, ind);
					}
					subtitles.Add (folder);
				}

				// Size and times are listed only when a file exists at the path; an existing
				// directory adds nothing more, and a missing path adds one message line.
				if (File.Exists (classAvailability.Path)) {
					var fileInfo = new FileInfo (classAvailability.Path);
					var size = AppServices.Locator.Resolve<INativeClientUtilities> ().GetSimpleSizeDescription (fileInfo.Length);
					subtitles.Add (size);

					subtitles.Add (Localization.GetString (DecodeString ("JkfoBMT\u0016~2958\n\u0004\u0015\u0019\n«ÁüþÈÎÆÓÙ", "kYtÍRZ\u001F\u001A"), 0, false) + " modified: " + UIUtils.FormatDateTimeWithFriendlyPastAndFutureDay (fileInfo.LastWriteTime, true));
					subtitles.Add (Localization.GetString (DecodeString ("", "Ë\u0095{w;É¾\u000FS\u0088±?\r"), 0, false) + DecodeString ("¾«", "ÐLqõD½í") + UIUtils.FormatDateTimeWithFriendlyPastAndFutureDay (fileInfo.CreationTime, true));
				} else if (!Directory.Exists (classAvailability.Path)) {
					subtitles.Add (Localization.GetString (DecodeString ("", "brÝ\u009B[`®öÓº4"), 0, false));
				}
			}
			QueueDraw ();
		}

		void OnButtonPressed (object sender, ButtonEventArgs args)
		{
			// Marked handled first, so every press stops here whether or not a branch acts on it.
			args.Handled = true;
			if (ButtonAreas.IsMaximize (args)) {
				module.SelectedItemAvailability = classAvailability;
				if (module.IsReadCommentsOrModel) {
					NCUUtilities.SendProbApiXModelClean (null);
				} else {
					NCUUtilities.SendProbApiXReadComments (null, true);
				}
				return;
			}
			// Only a double press opens the item: folders open by full name, everything else by
			// path.
			if (args.MultiplePress == 2) {
				if (classAvailability.Type == FileAvailabilityType.Folder) {
					SystemInteraction.OpenFolder (classAvailability.FullName, true);
				} else {
					SystemInteraction.OpenDocumentOrFile (classAvailability.Path);
				}
			}
		}

		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			ctx.DrawImage (picture, 10, 10, pictureSize, pictureSize);

			// Layout runs in render mode, so the text is drawn and measured in one pass; the
			// height it returns becomes the request, letting the header grow to fit its lines.
			var height = DoLayout (ctx, Bounds, true);
			HeightRequest = height;

			// Both divider lines go into one path and are stroked together once the colour and
			// width are set.
			ctx.MoveTo (0, 0);
			ctx.LineTo (Bounds.Width, 0);

			ctx.MoveTo (0, Bounds.Height);
			ctx.LineTo (Bounds.Width, Bounds.Height);

			ctx.SetColor (UiConstants.DividerColor);
			ctx.SetLineWidth (.5);
			ctx.Stroke ();
		}

		/// <summary>
		/// Returns the total content height and draws only when render is true. Text starts at x
		/// 84, the 10 margin plus the 64 icon plus a 10 gap, and wraps at the width minus that
		/// indent and a 10 right margin.
		/// </summary>
		private double DoLayout (Context ctx, Rectangle bounds, bool render)
		{
			using (var layout = new TextLayout ()) {
				ctx.SetColor (UiConstants.TabOffColor);
				var y = 10d;
				var textIndent = 84;
				layout.Font = Font.WithWeight (FontWeight.Bold);
				layout.Text = title;
				layout.Width = bounds.Width - textIndent - 10;
				if (render) {
					ctx.DrawTextLayout (layout, textIndent, y);
				}
				y += layout.GetSize ().Height;
				layout.Font = Font;
				foreach (var subtitle in subtitles) {
					layout.Text = subtitle;
					if (render) {
						ctx.DrawTextLayout (layout, textIndent, y);
					}
					y += layout.GetSize ().Height;
				}

				// The height is at least the icon's bottom edge (74) plus a 10 margin: a title and
				// two subtitles of 16 each end at y 58, so 84 is returned.
				y = Math.Max (y, pictureSize + 10);
				y += 10;
				return y;
			}
		}

		/// <summary>
		/// XORs each char with (seed + i * 7) % 255, the modulo applying before the XOR; seed is
		/// the sum of the key's first four chars, so the key needs at least four chars, while an
		/// empty value returns an empty string.
		/// </summary>
		static string DecodeString (string value, string key)
		{
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = value.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
