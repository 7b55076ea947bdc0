/*
 * Inspects the clipboard and builds a PasteAction describing what a paste would do, trying sources
 * in a fixed order: brain items from the app's clipboard service, note data, an image, file URIs,
 * then a URI or plain text that must look like a URL. Nothing is pasted while the action is built;
 * its callback runs later with a target, where the plex target pastes or imports as thoughts and
 * the item target attaches or imports into the given attachment source. Having no open brain,
 * having no matching content, or any exception yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Import;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Commands.Edit
{
    public abstract class PasteCommandBase : BrainCommand
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u009B°\u008B\u0080\u0095\u0095gy?H~UYQt,\n?:3\u0004\u0002\u00178àûê", ""));

        /// <summary>
        /// Callers treat a null result as nothing pasteable; no open brain, no match, or a thrown
        /// exception all produce null.
        /// </summary>
        public static PasteAction GetPasteAction(IAttachmentSource source)
        {
            // The importer is captured here and used by the callbacks when they run.
            AttachmentImporter importer = BrainCommand.Importer;
            if (!BrainCommand.HasOpenBrain)
            {
                return null;
            }
            // Only the URI and text branches fill text, and it is tested after the whole chain, so
            // it serves as a fallback when no other branch built an action.
            string text = null;
            PasteAction action = null;
            try
            {
                if (AppServices.ClipboardService.HasBrainData)
                {
                    BrainClipboard.Content content = AppServices.ClipboardService.GetContent();
                    HashSet<BrainItem> items = content.Items;
                    string title;
                    // A single item gets a title chosen by its kind; an unrecognised kind still
                    // gets a title but is logged as an error.
                    if (items.Count == 1)
                    {
                        BrainItem item = items.Single();
                        switch (item.Kind)
                        {
                            case ItemKind.Note:
                                title = Localization.GetText(Decode("", "Óx\u0098L¿Î"));
                                break;
                            case ItemKind.Thought:
                                title = Localization.GetText(Decode("&\u0017\u0017õ©Þôï×Ï÷ÑÓ£", ""));
                                break;
                            case ItemKind.Link:
                                title = Localization.GetText(Decode("", "A\u001E¯¨¨7]"));
                                break;
                            case ItemKind.Type:
                                title = Localization.GetText(Decode("", "§ËùçÌ,^ôÙ¥\u0082\u008B"));
                                break;
                            case ItemKind.Tag:
                                title = Localization.GetText(Decode("", "Ò\u00AD½ü"));
                                break;
                            default:
                                title = Localization.GetText(Decode("", ""));
                                Logger.Error(TextFormat.Format(Decode("", "u\u0081\u001FÀCº6ÜÉ"), item.Kind));
                                break;
                        }
                    }
                    else
                    {
                        // Several items use a title that takes the item count, formatted with the
                        // given format string, as an argument.
                        title = Localization.GetText(Decode("", "D[ÛÁ\u001BH\u0010Þ"), items.Count.ToString(Decode("\u00ADÚ", "")));
                    }
                    // Plex targets paste each captured item and all other targets attach each one
                    // to source; both paths end with CompletePaste after every item is handled.
                    action = new PasteAction(title, delegate (PasteAction.PasteTarget target)
                    {
                        switch (target)
                        {
                            case PasteAction.PasteTarget.Plex:
                                {
                                    foreach (BrainItem pasted in items)
                                    {
                                        AppServices.Editor.PasteItem(pasted);
                                    }
                                    break;
                                }
                            default:
                                {
                                    foreach (BrainItem pasted in items)
                                    {
                                        AppServices.Editor.AttachItem(source, pasted);
                                    }
                                    break;
                                }
                        }
                        AppServices.Editor.CompletePaste();
                    });
                }
                else if (Clipboard.ContainsData(AppServices.NoteDataType))
                {
                    // Note data yields a plex-only action, which PasteOnItemCommand reports as
                    // disabled; the callback ignores the target and passes source to NotePasting.
                    action = new PasteAction(NotePasting.GetTitle(), delegate (PasteAction.PasteTarget target)
                    {
                        NotePasting.Paste(source);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    action = new PasteAction(Localization.GetText(Decode(">\u001Fïý¡Æü×ß×ð\u00AD¦©°", ")\u0086NuÀ\u001E\u00AD")), delegate (PasteAction.PasteTarget target)
                    {
                        // The image is read from the clipboard only when the action runs, saved to
                        // a temporary file, and that path is handed to the importer.
                        string imagePath = ImageStore.SaveToTempFile(Clipboard.GetImage(), Localization.GetText(Decode("", "")));
                        switch (target)
                        {
                            case PasteAction.PasteTarget.Plex:
                                // Images are copied for both targets, whereas files and URLs are
                                // linked when pasted into an item.
                                importer.ImportAsThoughts(AttachmentImporter.CreateInfo(AttachmentKind.Image, new[] { imagePath }), AttachMode.Copy, false, false, new[] { imagePath });
                                break;
                            default:
                                importer.ImportInto(source, AttachmentImporter.CreateInfo(AttachmentKind.Image, new[] { imagePath }), AttachMode.Copy, false, new[] { imagePath });
                                break;
                        }
                    }, false);
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    // A URI payload may carry a file list; with at least one file, the title
                    // depends on whether there is exactly one file or several.
                    string[] files = AppServices.ClipboardService.GetFiles();
                    if (files != null && files.Length != 0)
                    {
                        action = new PasteAction(Localization.GetText(files.Length == 1 ? Decode("9\u001Eìü¾ÇÿÖØÖü¨¤ª", "§§ê:\u0082¥d7éº?") : Decode("Gtvj\u0008}UH6,\u0016>2\0\u001F", "ÃºÜ®\u0096\u0094Ï2ãy")), delegate (PasteAction.PasteTarget target)
                        {
                            switch (target)
                            {
                                case PasteAction.PasteTarget.Plex:
                                    // As thoughts the files are copied; into an item they are
                                    // linked, not copied.
                                    importer.ImportAsThoughts(AttachmentImporter.CreateInfo(AttachmentKind.File, files), AttachMode.Copy, false, false, files);
                                    break;
                                default:
                                    importer.ImportInto(source, AttachmentImporter.CreateInfo(AttachmentKind.File, files), AttachMode.Link, false, files);
                                    break;
                            }
                        }, false);
                    }
                    else
                    {
                        // Without files, the URI is used as text only if it is absolute; otherwise
                        // the plain-text clipboard content is tried instead.
                        Uri uri = (Uri)ClipboardData.GetData(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            text = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            text = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    text = Clipboard.GetText();
                }
                // Gathered text becomes a URL action only if UrlHelper accepts it, so plain text
                // that is not a URL leaves the result null.
                if (action == null && !string.IsNullOrEmpty(text) && UrlHelper.IsUrl(text))
                {
                    action = new PasteAction(Localization.GetText(Decode("", "")), delegate (PasteAction.PasteTarget target)
                    {
                        switch (target)
                        {
                            case PasteAction.PasteTarget.Plex:
                                importer.ImportAsThoughts(AttachmentImporter.CreateInfo(AttachmentKind.Url, new[] { text }), AttachMode.Copy, false, false, new[] { text });
                                break;
                            default:
                                importer.ImportInto(source, AttachmentImporter.CreateInfo(AttachmentKind.Url, new[] { text }), AttachMode.Link, false, new[] { text });
                                break;
                        }
                    });
                }
                return action;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and returning null makes the paste
                // commands report nothing available instead of propagating the error.
                Logger.Error(TextFormat.Format(Decode("<òõáç¼ÔÂØÔÚæª±¯\u0096\u0080\u009E\u0090Þea}k@FQEZe-0.\u0008\u0007\u0001L]", "ßp\u000C\u001D/òÕó=à1Ä") + ex.Message));
                return null;
            }
        }

        protected PasteCommandBase()
        {
        }

        /// <summary>
        /// Rebuilds a string by XORing each character with (seed + 7*i) mod 255, where seed is the
        /// sum of the first four key characters; for seed 300 and i = 2 the mask is 314 mod 255 =
        /// 59. Applying it again with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
