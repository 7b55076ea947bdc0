/*
 * Displays one attachment as a canvas row: its icon, a bold title, and lines of detail below.
 * SetAttachment rebuilds the icon, title and lines, then queues a redraw. OnDraw paints that state
 * through MeasureAndDraw and sets its own height request from the measured height. A context click
 * selects the attachment in the owning panel and opens a menu, and a double click opens the link
 * or file.
 */
using WelreLio.Model;
using static WelreLio.Platform;

namespace WelreLio.Attachments
{
	public class AttachmentInfoView : Xwt.Canvas
	{
		public AttachmentInfoView(AttachmentsPanel panel)
		{
			this.panel = panel;
			ButtonPressed += OnButtonPressed;
		}


		public void SetAttachment(Attachment attachment)
		{
			this.attachment = attachment;
			var isWebLink = attachment.Kind == AttachmentBase.AttachmentKind.WebLink;

			// Each call creates a new image, so the previous one is disposed first to release it.
			if (icon != null)
			{
				icon.Dispose();
				icon = null;
			}

			icon = AttachmentUtilities.GetIcon(attachment, IconSize);

			if (isWebLink)
			{
				title = attachment.Name;
			}
			else
			{
				title = System.IO.Path.GetFileName(attachment.FilePath);
			}

			lines.Clear();

			if (isWebLink)
			{
				lines.Add(attachment.Location);
			}
			else
			{
				if (attachment.Kind == AttachmentBase.AttachmentKind.InternalFile || attachment.Kind == AttachmentBase.AttachmentKind.InternalFolder)
				{
					lines.Add(Localization.GetText(Unscramble("", ""), 0, false));
				}
				else if (attachment.Kind == AttachmentBase.AttachmentKind.ExternalFile || attachment.Kind == AttachmentBase.AttachmentKind.ExternalFolder)
				{
					// The Replace is only used to find the last separator, so both slash styles
					// count, while Substring cuts the original string. For example,
					// "C:\docs\a.txt" becomes "C:\docs". A separator at index 0 is ignored, so the
					// path stays whole.
					var folder = attachment.FilePath;
					int lastSlash = folder.Replace('\\', '/').LastIndexOf('/');

					if (lastSlash > 0)
					{
						folder = folder.Substring(0, lastSlash);
					}

					lines.Add(folder);
				}

				// An existing file adds its size and two dated lines. A path that is neither a
				// file nor a directory adds one other localized line, and a directory adds
				// neither.
				if (System.IO.File.Exists(attachment.FilePath))
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(attachment.FilePath);
					long length = fileInfo.Length;
					string size = ClientServices.Services.Get<INativeClientUtilities>().FormatFileSize(length);
					lines.Add(size);
					lines.Add(Localization.GetText(Unscramble("\u0084µ¤\u00AD\u0084\u008B\u0096ÔC}dv}MAVT5f\u000299\r\r\u001B\u001Cä", "ðT\u00ADÖSÃ"), 0, false) + Unscramble("öó", "tD\u001FôZ") + DateFormatter.FormatDateTime(fileInfo.LastWriteTime, true));
					lines.Add(Localization.GetText(Unscramble("ÓÀßÀÛ¦\u00ADá\u0097©\u0090\u008A\u0091\u0091lmab3gYWX4\"*", "¶9O_Ø\u00ADJöõ"), 0, false) + Unscramble("§\u0084", "") + DateFormatter.FormatDateTime(fileInfo.CreationTime, true));
				}
				else if (!System.IO.Directory.Exists(attachment.FilePath))
				{
					lines.Add(Localization.GetText(Unscramble("", ">Ú¿u¤ó/"), 0, false));
				}
			}

			QueueDraw();
		}


		void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
		{
			args.Handled = true;

			if (MouseUtilities.IsContextClick(args))
			{
				// The selection is set before the menu opens, because the menus are called with
				// null and receive the attachment only through the panel.
				panel.SelectedAttachment = attachment; 

				if (panel.IsCompact)
				{
					AttachmentMenus.ShowPopupMenu(null);
				}
				else
				{
					AttachmentMenus.ShowContextMenu(null, true);
				}

				return;
			}

			// Only a double click opens the attachment. A single click is still marked handled but
			// does nothing.
			if (args.MultiplePress == 2)
			{
				if (attachment.Kind == AttachmentBase.AttachmentKind.WebLink)
				{
					AttachmentUtilities.OpenUrl(attachment.Location, true);
				}
				else
				{
					AttachmentUtilities.OpenFile(attachment.FilePath);
				}

				return;
			}
		}

		private AttachmentsPanel panel;
		private Attachment attachment;
		private Xwt.Drawing.Image icon;
		private string title;
		private const int IconSize = 64;
		private System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();


		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect)
		{
			// The icon sits 10 pixels from the top-left corner, so text starts at 84, which is 10
			// + 64 + 10.
			context.DrawImage(icon, 10, 10, IconSize, IconSize);


			var height = MeasureAndDraw(context, Bounds, true);

			// The height is measured while drawing, so a change in size only takes effect on a
			// later layout pass.
			HeightRequest =  height;

			// The top and bottom separator lines go into one path and are stroked together in the
			// theme's separator color.
			context.MoveTo(0, 0);
			context.LineTo(Bounds.Width, 0);

			context.MoveTo(0, Bounds.Height);
			context.LineTo(Bounds.Width, Bounds.Height);

			context.SetColor(ThemeColors.SeparatorColor);
			context.SetLineWidth(.5);
			context.Stroke();
		}


		static string Unscramble(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}


		/// <summary>
		/// Returns the content height, drawing the text only when draw is true. For example, a
		/// 20-pixel title and two 16-pixel lines give y = 10 + 20 + 32 = 62. That is raised to 74,
		/// the icon's bottom edge, and then padded to 84.
		/// </summary>
		private double MeasureAndDraw(Xwt.Drawing.Context context, Xwt.Rectangle bounds, bool draw)
		{
			using (var layout = new Xwt.Drawing.TextLayout())
			{
				context.SetColor(ThemeColors.TextColor);

				double y = 10;
				double textLeft = 84;

				layout.Font = Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
				layout.Text = title;
				layout.Width = bounds.Width - textLeft - 10;

				if (draw)
				{
					context.DrawTextLayout(layout, textLeft, y);
				}

				y += layout.GetSize().Height;
				layout.Font = Font;

				foreach (string line in lines)
				{
					layout.Text = line;

					if (draw)
					{
						context.DrawTextLayout(layout, textLeft, y);
					}

					y += layout.GetSize().Height;
				}

				y = System.Math.Max(y, 74);
				y += 10;

				return y;
			}
		}
	}
}
