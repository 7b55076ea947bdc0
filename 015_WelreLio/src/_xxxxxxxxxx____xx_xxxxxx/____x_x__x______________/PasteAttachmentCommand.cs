/*
 * Registers the "Attachment.PasteAttachment" command. Its availability, label and execute members
 * each call GetPasteAction with the same owner and source, keeping only the output they need.
 * GetPasteAction checks paste sources in priority order: internally copied attachments, a
 * clipboard image, a clipboard file list, then a URI or text that passes a URL check. It returns a
 * label and a handler that runs the optional beforePaste, creates the attachment, and selects it
 * when a shared option is on.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.___x____x__xx_x___x.____x__x___x_x__x_x__x_x_x;
using WelreLio.____x_x___x___x_xx___x;
using WelreLio.____x_x___x___x_xx___x._xx__xx_xxxxx__xx___x__x_;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._xx___xx______xxx___x__x__x_;
using WelreLio.____xx__x__x__x__x._x__x_x_x__x__x_xxx__x_x__x_;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._x_xxxxx_xxx___xx____;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Attachment.PasteAttachment")]
	public class PasteAttachmentCommand : _xxx___xx_x_xx_x__xx
	{
		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			// Three owner flags must all hold before the clipboard is inspected at all.
			if (!_xx__x_x__xxx__xxx_x_xxx._xx______xx___x_xxxx__ || !_xx__x_x__xxx__xxx_x_xxx.__x_xx_xxx__xx__x_xxx__x || !_xx__x_x__xxx__xxx_x_xxx.______xxxx_xxxxx___x____)
			{
				return false;
			}
			string text;
			EventHandler eventHandler;
			// beforePaste is null here because only the presence of a handler matters.
			GetPasteAction(_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx, _xx__x_x__xxx__xxx_x_xxx._x__x_x_x_____x_x__xx, null, out text, out eventHandler);
			return eventHandler != null;
		}

		public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context)
		{
			string result;
			EventHandler eventHandler;
			GetPasteAction(_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx, _xx__x_x__xxx__xxx_x_xxx._x__x_x_x_____x_x__xx, null, out result, out eventHandler);
			return result;
		}

		protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
		{
			string text;
			EventHandler eventHandler;
			GetPasteAction(_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx, _xx__x_x__xxx__xxx_x_xxx._x__x_x_x_____x_x__xx, null, out text, out eventHandler);
			// The handler is invoked without a null check, so this relies on the availability
			// check having found a non-null handler.
			eventHandler(this, EventArgs.Empty);
		}

		public static void GetPasteAction(_x__x_x_xxx____x___x____ owner, IAttachmentSource source, System.Action beforePaste, out string label, out EventHandler handler)
		{
			// The default label is set first, so paths that find nothing to paste return it along
			// with a null handler.
			label = _x__x__x_xx_x__x_x.GetText(Decode("", "\u0014\u000BØîð\u008F·;AËíi"), 0, false);
			handler = null;
			__xxxxx_xxx__x_x_xxx_xxx brain = owner.__xxx_____x_x___xx____x_;
			string url = null;
			// All clipboard probing is gated on this check against the source's property and Id;
			// when it fails, url stays null and no handler is built.
			if (brain._xxx_xx____xx_x__x_xx_x_(source.__xxxxx____x__xx_xx_xxx, source.Id))
			{
				// Attachments held on the internal store take priority over anything on the system
				// clipboard.
				if (__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x__x_x__x_xx_x____xx__x)
				{
					label = _x__x__x_xx_x__x_x.GetText(Decode("", ""), 0, false);
					handler = delegate(object sender, EventArgs e)
					{
						if (beforePaste != null)
						{
							beforePaste();
						}
						foreach (___xxxx____xx__x____x_x_ attachment in __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x__x__xx__x__x____x__().__xxx__xx_x_xxx_xx___)
						{
							// Each stored attachment is created on the source separately, and each
							// is selected on its own when the option is on.
							____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx created = __x_x_xx____x____xx_x_x._____xx_x__x_x___xx_____.__xx_xxxxx_x_x_xxx_x___(source, attachment);
							if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
							{
								owner._xxxx_xx___xxxx_xx___xx_(created);
							}
						}
						// This runs once after the loop, not once per attachment.
						__x_x_xx____x____xx_x_x._____xx_x__x_x___xx_____.__x_x___xxxx_xxxxxx__xx();
					};
					return;
				}
				// An image is saved through a helper under a localized name with -1, then becomes
				// a single Screenshot-kind attachment created with UserChoice.
				if (Clipboard.ContainsData(TransferDataType.Image))
				{
					label = _x__x__x_xx_x__x_x.GetText(Decode("bGABX*?\u00040\u0005\u0010@4\u0018ç¤ÁùìÒÈýÖ£®µ", ""), 0, false);
					handler = delegate(object sender, EventArgs e)
					{
						if (beforePaste != null)
						{
							beforePaste();
						}
						string imagePath = _x__x_x______xx__xxx__x._xx___xxx_xx_xxx__x_xxxx(Clipboard.GetImage(), _x__x__x_xx_x__x_x.GetText(Decode("÷Î¢£¿ö\u008F\u0087\u009E\u0080\u009EgC|yxCcUV'", ""), 0, false), -1);
						____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx created = brain._xxxx_xxxx_x______x(source, __xxxxx_xxx__x_x_xxx_xxx.__xx__xxxx__x__xxx___xx(_x_xxx_x__x_x___xx__xx_x.Screenshot, new string[]
						{
							imagePath
						}), _x_xxxx_x__xx_x__x_xxxx_.UserChoice, false, new string[]
						{
							imagePath
						});
						if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
						{
							owner._xxxx_xx___xxxx_xx___xx_(created);
						}
					};
					return;
				}
				if (Clipboard.ContainsData(TransferDataType.Uri))
				{
					string[] files = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_____xxxx__xx_xxxxx();
					// A null or empty file list falls through to the single-URI check below
					// instead of creating a file attachment.
					if (files != null && files.Length != 0)
					{
						// One file and several files choose different label texts, and the plural
						// form passes 1 as the second GetText argument.
						if (files.Length == 1)
						{
							label = _x__x__x_xx_x__x_x.GetText(Decode("þ«¥¦¼\u008E\u0093¸\u009C\u0099s%S}D\t~TO7/\u001713\u0003", ""), 0, false);
						}
						else
						{
							label = _x__x__x_xx_x__x_x.GetText(Decode("", "ª'>IuÄò¨¬"), 1, false);
						}
						handler = delegate(object sender, EventArgs e)
						{
							if (beforePaste != null)
							{
								beforePaste();
							}
							// The files array captured when the label was chosen is the one used
							// later, even if the clipboard changes in between.
							____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx created = brain._xxxx_xxxx_x______x(source, __xxxxx_xxx__x_x_xxx_xxx.__xx__xxxx__x__xxx___xx(_x_xxx_x__x_x___xx__xx_x.Filesystem, files), _x_xxxx_x__xx_x__x_xxxx_.LegacyAttachmentExistingFile, false, files);
							if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
							{
								owner._xxxx_xx___xxxx_xx___xx_(created);
							}
						};
						return;
					}
					// With no file list, the URI object is tried first and then plain text; each
					// must be absolute or pass the URL check with false.
					Uri uri = (Uri)_x__xxx_x_x__xxxx__xxx__._____x____xxx_xxxxx_____(TransferDataType.Uri);
					if (uri != null && uri.IsAbsoluteUri && WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____._x_xxx_x_xx__x___xx___xx(uri.AbsoluteUri, false))
					{
						url = uri.AbsoluteUri;
					}
					else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____._x_xxx_x_xx__x___xx___xx(Clipboard.GetText(), false))
					{
						url = Clipboard.GetText();
					}
				}
				else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____._x_xxx_x_xx__x___xx___xx(Clipboard.GetText(), false))
				{
					url = Clipboard.GetText();
				}
			}
			// A url set by any of the three branches above produces one Text-kind attachment that
			// holds just that url.
			if (url != null)
			{
				label = _x__x__x_xx_x__x_x.GetText(Decode("", "\u00ADÃy¾\u0005"), 0, false);
				handler = delegate(object sender, EventArgs e)
				{
					if (beforePaste != null)
					{
						beforePaste();
					}
					____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx created = brain._xxxx_xxxx_x______x(source, __xxxxx_xxx__x_x_xxx_xxx.__xx__xxxx__x__xxx___xx(_x_xxx_x__x_x___xx__xx_x.Text, new string[]
					{
						url
					}), _x_xxxx_x__xx_x__x_xxxx_.LegacyAttachmentExistingFile, false, new string[]
					{
						url
					});
					if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
					{
						owner._xxxx_xx___xxxx_xx___xx_(created);
					}
				};
			}
		}

		/// <summary>
		/// Uses the same scheme as the Decode in OpenWaybackAttachmentCommand; being private, each
		/// class keeps its own copy.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
