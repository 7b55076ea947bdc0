/*
 * Builds the attachment menu actions for previewing an attachment, opening a web attachment
 * through a fixed URL prefix, and pasting from the clipboard. Preview and wayback read the
 * inherited validSources list. Paste builds its label and its handler by calling
 * CreateMenuItemForClipboard again for each query, so the sensitivity, the label and the click all
 * follow the clipboard state at that moment. Literal strings are stored encoded and restored
 * through a private XOR routine that each class keeps its own copy of.
 */
using System;
using Xwt;
using System.IO;
using WelreLio.Package;
using WelreLio.Common.Types.Data;
using WelreLio.Common.Types.Data.Attachments;

namespace WelreLio.Actions.Attachment
{
	[ActionId("Attachment.PreviewAttachment")]
	public class PreviewAttachment : BaseActionDescriptor
	{
		/// <summary>
		/// Enabled only for exactly one valid source, even though OnClick loops over all of them.
		/// </summary>
		public override bool IsSensitive(ActionContext context)
		{
			return IsApplicableFile && validSources.Count == 1;
		}
		
		public override bool IsVisible(ActionContext context)
		{
			// When HideWhenSensitive is false the action is always shown; otherwise it is shown
			// only if applicable sources exist.
			return !HideWhenSensitive || HasApplicableSources;
		}
		
		protected override void OnClick (ActionContext context)
		{
			foreach (WelreLio.Common.Types.Data.AttachmentInfo source in validSources)
			{
				BaseAttachmentAction.Plugin.PreviewFile(source.FilePath);
			}
		}
	}
	
	[ActionId("Attachment.OpenWaybackAttachment")]
	public class OpenWaybackAttachment : BaseActionDescriptor
	{
		public override bool IsVisible(ActionContext context)
		{
			// Shown as soon as any source has the Web attachment type; an empty source list hides
			// it.
			foreach (WelreLio.Common.Types.Data.AttachmentInfo attachment in validSources)
			{
				if (attachment.AttachmentType == WelreLio.Common.Types.Data.Attachments.AttachmentType.Web)
					return true;
			}
			return false;
		}
		
		public override bool IsSensitive(ActionContext context)
		{
			return IsApplicableFile && validSources.Count == 1;
		}
		
		/// <summary>
		/// Decoded once, when the type is initialised, and reused for every click.
		/// </summary>
		private static readonly string waybackUrl = DecodeString("DmJqcjI1VGhlYnJhaW5zMTIyL3Byb3RvMjFJbml0aWFsJTIwUGFydG5lcj9waz0zUEklMkZJTVZYQ1M=", "¨ï2\u001EÅÌëY");
	private static string DecodeString(string value, string key)
	{
		// The seed is the sum of the first four key characters, so a key shorter than four
		// characters throws IndexOutOfRangeException.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
		protected override void OnClick (ActionContext context)
		{
			foreach (WelreLio.Common.Types.Data.AttachmentInfo source in validSources)
			{	
				// The source URL is appended directly to the decoded prefix with no escaping.
				Launcher.OpenUri(waybackUrl + source.URL, true);
			}
		}
	}
	
	[ActionId("Attachment.PasteAttachment")]
	public class PasteAttachment : BaseAttachmentAction
	{
		public override bool IsSensitive(ActionContext context)
		{
			// The static plugin state is checked first, so the clipboard is only inspected when a
			// paste could apply at all.
			if (!BaseAttachmentAction.CanPasteAttachment || !BaseAttachmentAction.IsValidSelection || !BaseAttachmentAction.AreApplicableAttachments)
				return false;
			
			string _;
			EventHandler handler;
			// A non-null handler means some clipboard branch matched; the title is discarded here.
			CreateMenuItemForClipboard(BaseAttachmentAction.Plugin, BaseAttachmentAction.CurrentSource, null, out _, out handler);
			return handler != null;
		}
		
		public override string GetLabel(ActionContext context)
		{
			string result;
			EventHandler handler;
			CreateMenuItemForClipboard(BaseAttachmentAction.Plugin, BaseAttachmentAction.CurrentSource, null, out result, out handler);
			return result;
		}
		
		protected override void OnClick (ActionContext context)
		{
            string _;
            EventHandler handler;
            // Rebuilt at click time so the handler acts on the current clipboard contents and not
            // on those seen when the menu was shown.
            CreateMenuItemForClipboard(BaseAttachmentAction.Plugin, BaseAttachmentAction.CurrentSource, null, out _, out handler);
			handler(this, EventArgs.Empty);
		}
		
		public static void CreateMenuItemForClipboard(PluginInstance plugin, IAttachmentSource model, Action callback, out string menuTitle, out EventHandler handler)
		{
            // Default title, kept along with a null handler when the model is not editable or
            // nothing on the clipboard matches.
            menuTitle = Localizer.GetText(DecodeString("aF^C[+8\u00053\u0004\u001FA7\u0019à¥ÂøÓÓËôÈ·«²°²\u0083\u0083\u0080", "nH1:ðùp<`"), 0, false);
            handler = null;
            var PasteBehavior = plugin.Behavior;
            string link = null;
            // Branches are tried in priority order: internal attachment files, image, file URIs or
            // a loadable absolute URI, then plain text holding a loadable URL.
            if (PasteBehavior.CanEdit(model.Action, model.Id)) {
                if (DesktopApp.AttachmentClipboard.HasFilesToPaste)
                {
                    menuTitle = Localizer.GetText(DecodeString("NWVyMTUxJTIwZmlsZSU0MCZnJjthcHByb3guMiUyQzcmJmFnZ3JlZ2F0ZWQlMjBcIiVcIiZmODdlYmI0YWU5MzllMWRkZTE2ZjE4MzI1ZWI4NjliMA==", "zz[k\u009BPÞNËt\u009F¼"), 0, false);
                    handler = (sender, e) =>
                    {
                        // Each handler runs the optional callback before inserting anything.
                        if (callback != null) callback();
                        foreach(WelreLio.Common.Types.Data.AttachmentInfo fileName in DesktopApp.AttachmentClipboard.GetContent().FilesToPaste)
                        {
                        var files = DesktopApp.PasteHelper.FromFile(model, fileName);
                            // The copy step runs for each file separately, and only when the
                            // IsInternalCopy setting is on.
                            if (DesktopApp.Settings.IsInternalCopy)
                                plugin.CopyAttachments(files);
                        }
                        // The internal clipboard is reset only after every file has been pasted.
                        DesktopApp.PasteHelper.ResetClipboard();
                    };
                }
                else if(Clipboard.ContainsData(TransferDataType.Image))
                {
                    menuTitle = Localizer.GetText(DecodeString("WtL]UYJ\u0013%6-O)\u000B\u0012SÔêáíÅîÃÔÛ¦", "DO>BUV@"), 0, false);
                    handler = (sender, e) =>
                    {
                        if (callback != null) callback();
                        // The clipboard image is first saved to a file, which is then inserted as
                        // an ordinary File source in PasteImage mode.
                        var imagePath = ImageUtils.SaveBitmap(Clipboard.GetImage(), Localizer.GetText(DecodeString("MzI3OTgxMDhkNzhlX0VuSXRlbSU0MCY3OCZmJjFkNTllMzczNzgzODEzMGJmNGNkYmJlYjcyNTcxNDAx", "B76d"), 0, false), -1);
                        var attIns = PasteBehavior.AttachmentInsertionEvent(model, BaseAttachmentAction.AttachmentUtils.CreateFileSources(AttachmentSourceType.File, new string[]{ imagePath }), AttachmentInsertionMode.PasteImage, false, new string[]{ imagePath });
                        if(DesktopApp.Settings.IsInternalCopy)
                            plugin.CopyAttachments(attIns);
                    };
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                	var uris = DesktopApp.AttachmentClipboard.FileDropPaths();
                	// An empty or null drop list falls through to the single absolute-URI check
                	// below.
                	if (uris != null && uris.Length > 0)
                	{		
                		if (uris.Length == 1)
                		{
                			menuTitle = Localizer.GetText(DecodeString("MmExMTZkMmJhZDk2X0JVdDI1b3BlbiUyMGl0ZW0lMjU0MA==", "»Réb\u0080vºu"), 0, false);
                		}
                		else
                		{
                            // The second argument is 1 here and 0 for the single-path title, so it
                            // selects the plural form.
                            menuTitle = Localizer.GetText(DecodeString("M2RjNWNmM2QxM2NlX0JVdCU0MG9iamVjdHNSOTIlM0ElMkYlMkY2dGslQzAtdSUyMSVBQ3BpZyU0MCU4OSZzY2FsZSY4Mw==", "\u00A0+¬ÕQzV"), 1, false);
                		}
                        // The uris array captured here is the one read when the menu was built.
                        handler = (sender, e) =>
                                {
                                    if (callback != null) callback();
                                    var att = BaseAttachmentAction.AttachmentUtils.CreateFileSources(AttachmentSourceType.Path, uris);
                                    var attIns = PasteBehavior.AttachmentInsertionEvent(model, att, AttachmentInsertionMode.Paste, false, uris);
                                    if(DesktopApp.Settings.IsInternalCopy)
                                        plugin.CopyAttachments(attIns);
                                };
                	}
					else
					{
                        var uri = (Uri)Launcher.GetClipboardData(TransferDataType.Uri);
                        // A URI is used only if it is absolute and passes IsLoadable; otherwise
                        // clipboard text holding a loadable URL is tried.
                        if (uri != null && uri.IsAbsoluteUri && WelreLio.Sys.Url.IsLoadable(uri.AbsoluteUri, false))
						{
							link = uri.AbsoluteUri;
						}
						else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio.Sys.Url.IsLoadable(Clipboard.GetText(), false))
						{
							link = Clipboard.GetText();
						}
					}
                }
                else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio.Sys.Url.IsLoadable(Clipboard.GetText(), false))
                {
                	link = Clipboard.GetText();
                }
            }
            // link is only assigned inside the CanEdit block, so this branch overrides the title
            // and handler only for an editable model.
            if (link != null)
            {
                menuTitle = Localizer.GetText(DecodeString("NzQzMjg4NTE3OGEzX0JVdDU1TGluayU0MCZyMzA0JTQxNiUyMyVCRSslQUZuaiU0MCY4NyZmJg==", "©á=%\u001E"), 0, false);
                handler = (sender, e) =>
                {
                    if (callback != null) callback();
                    // The link is inserted as a Web source, which is the type that makes
                    // OpenWaybackAttachment visible.
                    var att = BaseAttachmentAction.AttachmentUtils.CreateFileSources(AttachmentSourceType.Web, new string[]{link});
                    var attIns = PasteBehavior.AttachmentInsertionEvent(model, att, AttachmentInsertionMode.Paste, false, new string[]{link});
                    if(DesktopApp.Settings.IsInternalCopy)
                        plugin.CopyAttachments(attIns);
                };
            }
		}
		
		private static string DecodeString(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
	}
}
