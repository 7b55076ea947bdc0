/*
 * Canvas that shows one attachment: its icon on the left, a bold title, then lines of detail.
 * SetAttachment rebuilds the icon, title and details and then queues a redraw. OnDraw paints the
 * icon, then calls LayoutText to draw and measure the text, and feeds the measured height back as
 * HeightRequest. A context click selects the attachment on the owning panel and opens its menu,
 * and a double click opens the link or path. Decode applies the same XOR scheme as the icon
 * helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using WelreLio.UI;
using WelreLio.Services;
using WelreLio.Utilities;
using WelreLio.Common;
namespace WelreLio.Desktop
{
    public class AttachmentInfoView : Canvas
    {
        /// <summary>
        /// Panel that receives SelectedAttachment on a context click and supplies IsReadOnly to
        /// choose the menu.
        /// </summary>
        private AttachmentsPanel owner;
        private Attachment attachment;
        private Image icon = null;
        private string title;
        private List<string> details = new List<string>();
        private const int IconSize = 64;

        public AttachmentInfoView (AttachmentsPanel panel)
        {
            owner = panel;

            ButtonPressed += HandleButtonPressed;
        }
        public void SetAttachment (Attachment newAttachment)
        {
            attachment = newAttachment;
            
            // Web links are titled by Name and show their Location; other types are titled by the
            // file name of FullPath.
            bool root = newAttachment.Type == AttachmentConstants.AttachmentType.WebLink;

            // The previous icon is disposed before it is replaced, so each call releases the image
            // it loaded before.
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }
            icon = AttachmentUtilities.GetIcon(newAttachment, IconSize);
            
            if (root)
				title = newAttachment.Name;
			else
				title = System.IO.Path.GetFileName(newAttachment.FullPath);
			
			details.Clear();
            if (root)
            {
                details.Add(newAttachment.Location);
            }
            else
            {
                if (newAttachment.Type == AttachmentConstants.AttachmentType.InternalFile 
                    || newAttachment.Type == AttachmentConstants.AttachmentType.InternalFolder)
                {
                    details.Add(Localization.GetString(Decode("rT%'=>N&\u001A\u0001\u001DàâüýñÒ\u0083ýÕ¶¬¢¹¿\u0089", "I\u000BÚ\u0007"), 0, false));
                }
                else if (newAttachment.Type == AttachmentConstants.AttachmentType.ExternalFile 
                    || newAttachment.Type == AttachmentConstants.AttachmentType.ExternalFolder)
                {
                    string folderPath = newAttachment.FullPath;
                    // Separators are unified only for the search; the index still fits the
                    // original string because Replace keeps the length. For "C:\Docs\a.txt",
                    // iLastSep is 7 and gives "C:\Docs"; an index of 0 or -1 keeps the full path.
                    int iLastSep = folderPath.Replace("\\", "/").LastIndexOf("/");
                    if (iLastSep > 0)
                        folderPath = folderPath.Substring(0, iLastSep);

                    details.Add(folderPath);
                }
                // Size and dates appear only for existing files; an existing folder adds nothing
                // here, and a path that is neither gets one localized line.
                if (File.Exists(newAttachment.FullPath))
                {
                    FileInfo file = new FileInfo(newAttachment.FullPath);
                    long fileSize = file.Length;

                    string sizeString = ClientEnvironment.Services.Resolve<WelreLio.Native.INativeClientUtilities>().FormatFileSize(fileSize);

                    details.Add(sizeString);
                    // Each date line joins a localized label, a separator and the formatted time.
                    details.Add(Localization.GetString(Decode("", "Ô\u00900©+9"), 0, false) + Decode("°±", "") + DateFormatter.FormatDateTime(file.LastWriteTime, true));
                    details.Add(Localization.GetString(Decode("", ""), 0, false) + Decode("\u00A0\u0081", "te\u009D#ñò") + DateFormatter.FormatDateTime(file.CreationTime, true));
                }
                else if (!Directory.Exists(newAttachment.FullPath))
                {
                    details.Add(Localization.GetString(Decode("", "ÜàE\\-\u0082j§\u0082&"), 0, false));
                }
            }
            
			QueueDraw();
		}
		void HandleButtonPressed (object sender, ButtonEventArgs args)
		{
			// Every press is marked handled, whichever branch runs.
			args.Handled = true;
				
			if (MouseHelper.IsContextMenuClick(args))
			{
				owner.SelectedAttachment = attachment;
				if (owner.IsReadOnly)
					AttachmentMenu.ShowReadOnlyMenu(null);
				else
					AttachmentMenu.ShowMenu(null, true);
			}
			else
			{
				// Only the second press of a double click opens the target; single presses do
				// nothing.
				if (args.MultiplePress == 2)
				{
					if (attachment.Type == AttachmentConstants.AttachmentType.WebLink)
						AttachmentUtilities.OpenUrl(attachment.Location, true);
					else
						AttachmentUtilities.OpenPath(attachment.FullPath);
				}
			}
		}
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// Icon drawn at 10,10 in a 64-pixel square, which matches the text column starting at
			// x 84 in LayoutText.
			ctx.DrawImage(icon, 10, 10, 64, 64);

			// Measuring while drawing lets the requested height follow the text as laid out at the
			// current width.
			double height = LayoutText(ctx, Bounds, true);
			HeightRequest = height;
			
			// The top and bottom separator lines are built as one path and stroked once.
			ctx.MoveTo(0, 0);
			ctx.LineTo(Bounds.Width, 0);
			ctx.MoveTo(0, Bounds.Height);
			ctx.LineTo(Bounds.Width, Bounds.Height);
			ctx.SetColor(Theme.SeparatorColor);
			ctx.SetLineWidth(0.5);
			ctx.Stroke();
		}
		/// <summary>
		/// Returns the total content height, and only draws when draw is true. Text starts at x 84
		/// and wraps at bounds.Width minus 94, so a 300-wide view leaves 206 for text.
		/// </summary>
		double LayoutText (Context ctx, Rectangle bounds, bool draw)
		{
			using (TextLayout layout = new TextLayout ())
			{
				ctx.SetColor(Theme.TextColor);
				
				double y = 10;
				double labelX = 10 + IconSize + 10;

				layout.Font = Font.WithWeight (FontWeight.Bold);
				layout.Text = title;
				layout.Width = bounds.Width - labelX - 10;
				
				if (draw) 
					ctx.DrawTextLayout (layout, labelX, y);
		
				y += layout.GetSize().Height;
			
				layout.Font = Font;
				
				foreach (string text in details)
				{
					layout.Text = text;
					
					if (draw) 
						ctx.DrawTextLayout (layout, labelX, y);
							
					y += layout.GetSize().Height;
				}
				// Height is at least 74 (10 margin plus the 64 icon), so short text never cuts off
				// the icon; with the bottom margin the minimum is 84.
				y = Math.Max (y, 74);
				y += 10; // bottom margi
				
				return y;
			}
		}
		/// <summary>
		/// Same scheme as the icon helper: sum the first four key characters, then XOR character i
		/// with (sum + 7*i) % 255.
		/// </summary>
		static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
