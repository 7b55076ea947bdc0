/*
 * Works out what pasting into the current attachment source would do, and supplies the matching
 * menu text and action. CanPaste checks the clipboard in this order: the app's attachment
 * clipboard, an image, file URIs, one web URI, then text holding a web URL. It returns a delegate
 * that creates the attachment. Enabled, MenuText and Call each run CanPaste again, so the label
 * and the action always match the clipboard at the moment of the call. The optional action runs
 * before any attachment is made.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Model;
using WelreLio.Storage;
using WelreLio.Web;
using Xwt;

namespace WelreLio.Desktop.Plugins;

[KeyCommand("Attachment.PasteAttachment")]
public class PasteAttachmentCommand : CommandBase
{
    public override bool Enabled(CommandContext context)
    {
        if (!CommandBase.CanEdit || !CommandBase.HasAttachmentSource || !CommandBase.AttachmentsVisible)
        {
            return false;
        }
        // Only whether a delegate came back decides this; the text is thrown away.
        CanPaste(CommandBase.CurrentTab, CommandBase.AttachmentSource, null, out string _, out EventHandler generate);
        return generate != null;
    }

    public override string MenuText(CommandContext context)
    {
        // CanPaste always fills the text, so a disabled item still shows the default label.
        CanPaste(CommandBase.CurrentTab, CommandBase.AttachmentSource, null, out string result, out _);
        return result;
    }

    protected override void Call(CommandContext context)
    {
        // The delegate is rebuilt here, so it matches the clipboard now and not when the menu was
        // opened.
        CanPaste(CommandBase.CurrentTab, CommandBase.AttachmentSource, null, out string _, out EventHandler generate);
        generate(this, EventArgs.Empty);
    }

    public static void CanPaste(ITabContent fragment, IAttachmentSource attachmentSource, Action action, out string menuText, out EventHandler generate)
    {
        // This default label stays when no paste option matches.
        menuText = Texts.Get(Decode("bGABX*?\u00040\u0005\u0010@4\u0018ç¤ÁùìÒÈõÏ¶¨³¿³\u0080\u0082\u0087", "?vë\u007FûyJ=ß"), 0, false);
        generate = null;
        AttachmentManager attachmentManager = fragment.Attachments;
        // value collects a web URL from the URI or text checks; the link delegate for it is built
        // after all the checks.
        string value = null;
        // If the manager refuses new attachments for this source, every branch is skipped and
        // generate stays null.
        if (attachmentManager.CanAdd(attachmentSource.SourceType, attachmentSource.Id))
        {
            if (Services.AttachmentClipboard.HasAttachments)
            {
                menuText = Texts.Get(Strings.PasteImageAttachment, 0, false);
                generate = delegate {
                    action?.Invoke();
                    // Each clipboard attachment is copied into the source, and Complete runs once
                    // after the last copy.
                    foreach (Attachment attachment in Services.AttachmentClipboard.GetContent().Attachments)
                    {
                        AttachmentItem item = Services.AttachmentCopier.Copy(attachmentSource, attachment);
                        if (Services.Settings.SelectPastedAttachment)
                        {
                            fragment.SelectAttachment(item);
                        }
                    }
                    Services.AttachmentCopier.Complete();
                };
            }
            else if (Clipboard.ContainsData(TransferDataType.Image))
            {
                menuText = Texts.Get(Decode("=êâçÿÏÜùßØ³å\u0093½\u0084É¾\u0094\u008Fpn[tA@K", "/\u0003yÒZÊ"), 0, false);
                generate = delegate {
                    action?.Invoke();
                    // The clipboard image goes to a path from Bitmaps.BuildFilePath, named with
                    // the screenshot text. It is then added as one embedded image attachment.
                    string text = Bitmaps.BuildFilePath(Clipboard.GetImage(), Texts.Get(Strings.ScreenshotAttachmentName, 0, false), -1);
                    AttachmentItem item2 = attachmentManager.Factory(attachmentSource, AttachmentManager.DetectType(AttachmentKind.Image, new string[1] { text }), AttachmentStorage.Embedded, false, new string[1] { text });
                    if (Services.Settings.SelectPastedAttachment)
                    {
                        fragment.SelectAttachment(item2);
                    }
                };
            }
            else if (Clipboard.ContainsData(TransferDataType.Uri))
            {
                // URI data is read first as a file list. One linked attachment item is made for
                // all the files together.
                string[] array = Services.AttachmentClipboard.GetFiles();
                if (array != null && array.Length != 0)
                {
                    // The single-file and multi-file cases use different labels; the multi-file
                    // one passes 1 instead of 0 to Texts.Get.
                    if (array.Length == 1)
                    {
                        menuText = Texts.Get(Decode("»oizprW|X]Hh\u000C0?L9\u0011\u0004\nàÊúöÄ", "k¸Öý"), 0, false);
                    }
                    else
                    {
                        menuText = Texts.Get(Decode("íÚÒ·¯¿¬\u0089\u008F\u0088\u0083ÕBnu6OG^@^\u0004 <2", "§¼wÒ"), 1, false);
                    }
                    generate = delegate {
                        action?.Invoke();
                        AttachmentItem item = attachmentManager.Factory(attachmentSource, AttachmentManager.DetectType(AttachmentKind.File, array), AttachmentStorage.Linked, false, array);
                        if (Services.Settings.SelectPastedAttachment)
                        {
                            fragment.SelectAttachment(item);
                        }
                    };
                } else
                {
                    // With no files, the URI is used only if it is absolute and a web URL.
                    // Otherwise clipboard text holding a web URL is tried.
                    Uri uri = (Uri)PlatformServices.GetClipboardData(TransferDataType.Uri);
                    if (uri != null && uri.IsAbsoluteUri && UrlUtils.IsWebUrl(uri.AbsoluteUri, false))
                    {
                        value = uri.AbsoluteUri;
                    } else if (Clipboard.ContainsData(TransferDataType.Text) && UrlUtils.IsWebUrl(Clipboard.GetText(), false))
                    {
                        value = Clipboard.GetText();
                    }
                }
            } else if (Clipboard.ContainsData(TransferDataType.Text) && UrlUtils.IsWebUrl(Clipboard.GetText(), false))
            {
                value = Clipboard.GetText();
            }
        }
        // This check sits outside the CanAdd block, but value is set only inside it, so links also
        // need CanAdd to pass.
        if (value != null)
        {
            menuText = Texts.Get(Strings.PasteLinkAttachment, 0, false);
            generate = delegate
            {
                action?.Invoke();
                // The link is stored as linked, using the captured value and attachmentManager.
                AttachmentItem item = attachmentManager.Factory(attachmentSource, AttachmentManager.DetectType(AttachmentKind.Link, new string[1] { value }), AttachmentStorage.Linked, false, new string[1] { value });
                if (Services.Settings.SelectPastedAttachment)
                {
                    fragment.SelectAttachment(item);
                }
            };
        }
    }

    private static string Decode(string text, string key)
    {
        // Same scheme as the other Decode: each character is XORed with (sum of the first four key
        // characters + 7·i) mod 255.
        int num = key[0] + key[1] + key[2] + key[3];
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
        }
        return new string(array);
    }
}
