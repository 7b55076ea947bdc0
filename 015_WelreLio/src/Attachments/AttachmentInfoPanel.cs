/*
 * Shows one attachment as a row: a 64-pixel icon on the left, with a bold title and detail lines
 * beside it, and thin separators above and below. SetAttachment rebuilds the icon, title and
 * lines, then queues a redraw. OnDraw paints them and feeds the measured text height back as the
 * height request. Clicks go back to the owning pane: a context-menu click selects this attachment
 * there and opens a menu, and a double click opens the URL or file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Desktop.ColorThemes;
using WelreLio.Model;
using WelreLio.Native;
using WelreLio.Services;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Attachments
{
	// ----------------------------------------------------------------------

	public class AttachmentInfoPanel : Canvas
	{
		/// <summary>
		/// Pane that receives this attachment as its selection before a context menu is shown.
		/// </summary>
		private AttachmentPane _owner;
		private Attachment _attachment;
		private Image _icon;
		private String _title;
		private const int IconSize = 64;
		/// <summary>
		/// Detail lines drawn under the title in order; they are cleared and rebuilt on each
		/// SetAttachment.
		/// </summary>
		private readonly List<String> _lines = new List<string>();

		// ----------------------------------------------------------------------

		public AttachmentInfoPanel(AttachmentPane owner)
		{
			_owner = owner;
			ButtonPressed += OnButtonPressed;
		}

		// ----------------------------------------------------------------------

		public void SetAttachment(Attachment attachment)
		{
			_attachment = attachment;

			bool isUrl = attachment.Type == AttachmentType.Url;

			// The previous icon is disposed before it is replaced, so the panel holds only the
			// current image.
			if (_icon != null)
			{
				_icon.Dispose();
				_icon = null;
			}
			
			_icon = AttachmentHelper.GetIcon(attachment, IconSize);
			
			if (isUrl)
			{
				_title = attachment.Name;
			}
			else
			{
				_title = Path.GetFileName(attachment.FullPath);
			}

			_lines.Clear();
			
			if(isUrl)
			{
				_lines.Add(attachment.Location);
			}
			else
			{
				if (attachment.Type == AttachmentType.InternalFile
					|| attachment.Type == AttachmentType.InternalFolder)
				{
					_lines.Add(Localizer.GetText(Decode("sW$ <=O)\u001B\u0002\u001CçãÿüÎÓ\u0080üÒ·¯£¶¾\u008A", "µÞPR\u0014"), 0, false));
				}
				else
				{
					if (attachment.Type == AttachmentType.ExternalFolder
						|| attachment.Type == AttachmentType.ExternalFile)
					{
						var folder = attachment.FullPath;
						// Separators are normalized only to find the cut point, and the substring
						// is taken from the original path. 'C:\docs\a.txt' gives index 7 and
						// 'C:\docs'. An index of 0, as in '/a', leaves the path whole.
						var separatorIndex = folder.Replace('\\', '/').LastIndexOf('/');
						
						if (separatorIndex > 0)
						{
							folder = folder.Substring(0, separatorIndex);
						}
						
						_lines.Add(folder);
					}
				}

				// Size and timestamps are shown only for existing files. A path that is neither a
				// file nor a directory gets one extra line instead, and an existing directory adds
				// nothing here.
				if (File.Exists(attachment.FullPath))
				{
					var fileInfo = new FileInfo(attachment.FullPath);
					var fileLength = fileInfo.Length;

					var sizeText = ServiceLocator.Get<INativeClientUtilities>().FormatFileSize(fileLength);

					_lines.Add(sizeText);
					_lines.Add(Localizer.GetText(Decode("[ù©û»î", "ª\u001A3Y"), 0, false) + Decode("\u0011\u0012", "¾Â¨Ö­\u0003Õ") + DateFormatter.Format(fileInfo.LastWriteTime, true));
					
					_lines.Add(Localizer.GetText(Decode("BsnWJU\\n\u0006:!=\0\u0002\u001C\u001D\u0011ò£×éÇÈÄÒÚ", "ÐÅ>:ãÚ\u0013ÃYø"), 0, false) + Decode("ùê", "Ë£À£Ë£À") + DateFormatter.Format(fileInfo.CreationTime, true));
				}
				else
				{
					if (!Directory.Exists(attachment.FullPath))
					{
						_lines.Add(Localizer.GetText(Decode("", "¢·¤¦Ñ¯³²"), 0, false));
					}
				}
			}

			QueueDraw();
		}

		// ----------------------------------------------------------------------

		private void OnButtonPressed(Object sender, ButtonEventArgs args)
		{
			args.Handled = true;

			if (MouseHelper.IsContextMenuClick(args))
			{
				// The owner's selection is set first, so it names this attachment before the
				// multiple-selection check and the menu.
				_owner.SelectedAttachment = _attachment;
				
				if (_owner.HasMultipleSelection)
				{
					AttachmentMenus.ShowSelectionMenu(null);	
				}
				else
				{
					AttachmentMenus.ShowAttachmentMenu(null, true);
				}
			}
			else if (args.MultiplePress == 2)
			{
				if (_attachment.Type == AttachmentType.Url)
				{
					AttachmentHelper.OpenUrl(_attachment.Location, true);
				}
				else
				{
					AttachmentHelper.OpenFile(_attachment.FullPath);
				}
			}
		}

		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			context.DrawImage(_icon, 10, 10, IconSize, IconSize);
			
			// Draw text
			var height = LayoutText(context, Bounds, true);
			// The height is measured during painting, so a change in the number of lines takes
			// effect on the next layout pass.
			HeightRequest = height;

			// Draw separators 
			context.MoveTo(0,0);
			context.LineTo(Bounds.Width, 0);

			context.MoveTo(0, Bounds.Height);
			context.LineTo(Bounds.Width, Bounds.Height);

			context.SetColor(ThemeColors.SeparatorColor);
			context.SetLineWidth(0.5);
			// Both separator lines are stroked together with one color and width.
			context.Stroke();
		}

		// ----------------------------------------------------------------------

		private Double LayoutText(Context context, Rectangle bounds, Boolean paint)
		{
			using (var layout = new TextLayout())
			{	
				context.SetColor(ThemeColors.TextColor);
				var y = 10d;
				// 84 is the 10-pixel margin plus the 64-pixel icon plus a 10-pixel gap. The text
				// width leaves a matching 10-pixel right margin.
				var x = 84d;
				layout.Font = Font.WithWeight(FontWeight.Bold);
				layout.Text = _title;
				layout.Width = bounds.Width - x - 10;

				if (paint)
				{
					context.DrawTextLayout(layout, x, y);
				}

				y += layout.GetSize().Height;

				layout.Font = Font;

				foreach (var line in _lines)
				{
					layout.Text = line;

					if (paint)
					{
						context.DrawTextLayout(layout, x, y);
					}

					y += layout.GetSize().Height;
				}

				// 74 is the icon's bottom edge (10 + 64), so the row never ends above the icon.
				// With the 10-pixel bottom padding, the minimum height is 84.
				y = Math.Max(y, 74);
				y += 10;

				return y;
			}
		}

		// ----------------------------------------------------------------------

		private static string Decode(string text, string key)
		{
			// Only the first four key characters form the seed. Each character is then XORed with
			// (seed + 7i) mod 255, as in the icon cache.
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new String(chars);
		}
	}
}
