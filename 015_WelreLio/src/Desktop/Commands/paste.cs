/*
 * Builds the desktop paste commands from whatever the clipboard currently holds.
 * PasteCommand.GetPasteAction checks the clipboard in a fixed priority order: copied attachments,
 * copied thoughts, an image, URIs, then text that is a file path. It wraps the first match in a
 * PasteAction whose delegate is told whether to paste onto the plex or into the given attachment
 * source. The three command classes call GetPasteAction again for visibility, enablement, label
 * and execution, so each query reflects the clipboard at that moment and nothing is cached between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.AppLogic;
using WelreLio.AppLogic.Attachments;
using WelreLio.AppLogic.Text;
using WelreLio.Core;
using WelreLio.Utils;
using WelreLio.Utils.Logging;

using Xwt;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Pairs a menu label with the paste to run; the delegate receives the target chosen by the
    /// invoking command, and PlexOnly marks an action that ignores that target and must not be
    /// offered for an item.
    /// </summary>
    public class PasteAction
    {
        public string Label
        {
            get;
            private set;
        }

        public Action<PasteAction.PasteTarget> Execute
        {
            get;
            private set;
        }

        public bool PlexOnly
        {
            get;
            private set;
        }

        public PasteAction(string label, Action<PasteAction.PasteTarget> execute, bool plexOnly = false)
        {
            Label = label;
            Execute = execute;
            PlexOnly = plexOnly;
        }

        /// <summary>
        /// PasteOnPlexCommand passes Plex and PasteOnItemCommand passes Item; the delegates compare
        /// against Plex and treat any other value as an item paste.
        /// </summary>
        public enum PasteTarget
        {
            Plex = 0,
            Item = 1
        }
    }

    public abstract class PasteCommand : CommandBase
    {
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CêßÚÓ¤¢·©Ï¸\u008E\u0085\u0089`C}YNEBWS \t3*\u0005", "ªõLE\u00919UK\u001D"));

        /// <summary>
        /// Returns null when no brain is open, when nothing on the clipboard is pasteable, or when
        /// building the action throws; source is captured by the delegates and used only for item
        /// pastes.
        /// </summary>
        public static PasteAction GetPasteAction(IAttachmentSource source)
        {
            // Read before the brain check and captured by the image, URL and file-path delegates
            // below.
            AttachmentImporter importer = CurrentImporter;
            if (!IsBrainOpen)
            {
                return null;
            }
            // Stays null unless the URI or text branches find text; it feeds the file-path check
            // at the end, which runs only when no earlier branch built an action.
            string clipboardText = null;
            PasteAction pasteAction = null;
            try
            {
                // Copied attachments take priority over every other clipboard format.
                if (AttachmentClipboard.Current.HasAttachments)
                {
                    AttachmentTransfer.Contents contents = AttachmentClipboard.Current.GetContents();
                    HashSet<AttachmentItem> items = contents.Items;
                    string id;
                    // A single item gets a label chosen by its type, and an unrecognized type
                    // falls back to a generic label and logs the type as a warning; several items
                    // get a label formatted with their count.
                    if (items.Count == 1)
                    {
                        AttachmentItem item = items.Single<AttachmentItem>();
                        switch (item.Type)
                        {
                            case AttachmentType.OpenFile:
                                id = Localizer.GetText(DecodeString("9\u001Eìü¾ÇÿÖØÖï³¤", ""), 0, false);
                                break;
                            case AttachmentType.OpenUrl:
                                id = Localizer.GetText(DecodeString("", "íûqRÔ"), 0, false);
                                break;
                            case AttachmentType.OpenFtp:
                                id = Localizer.GetText(DecodeString("", ""), 0, false);
                                break;
                            case AttachmentType.OpenEmail:
                                id = Localizer.GetText(DecodeString("", "\u009E¸9K\u001D"), 0, false);
                                break;
                            case AttachmentType.OpenFolder:
                                id = Localizer.GetText(DecodeString("-\u0002\0\0RÓëâìúàÂØß§»", ""), 0, false);
                                break;
                            default:
                                id = Localizer.GetText(DecodeString("bSS1e\u00028\u0013\u0013\u000B4\u0008÷ëòðòÃÃÀ", "@Ú\u001Bø]Sª\u00A0e"), 0, false);
                                Logger.Warn(LogFormat.Format(DecodeString("", "Ûµ\u0096Ëñ§!"), new object[]
                                {
                        item.Type
                                }));
                                break;
                        }
                    }
                    else
                    {
                        id = Localizer.GetText(DecodeString("½\u0092\u0090s#DzQ]UzK)8:*\r\r.\u0002\tåèúôÅÉÚÆ", ""), new string[]
                        {
                            items.Count.ToString(DecodeString(":K", "L\u0013\u0008\r¬Î"))
                        });
                    }
                    // Pastes every captured item to the chosen target, then calls FinishPaste once
                    // after the loop for the whole batch.
                    pasteAction = new PasteAction(id, delegate (PasteAction.PasteTarget target)
                    {
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            foreach (AttachmentItem pastedItem in items)
                            {
                                AttachmentClipboard.Paster.PasteAsThought(pastedItem);
                            }
                        }
                        else
                        {
                            foreach (AttachmentItem pastedItem in items)
                            {
                                AttachmentClipboard.Paster.PasteIntoSource(source, pastedItem);
                            }
                        }
                        AttachmentClipboard.Paster.FinishPaste();
                    }, false);
                }
                else if (Clipboard.ContainsData(AttachmentClipboard.ThoughtsDataType))
                {
                    // ThoughtClipboard pastes copied thoughts regardless of target, so this action
                    // is marked PlexOnly, which makes PasteOnItemCommand.CanExecute false.
                    pasteAction = new PasteAction(ThoughtClipboard.GetPasteLabel(), delegate (PasteAction.PasteTarget _)
                    {
                        ThoughtClipboard.Paste(source);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    pasteAction = new PasteAction(Localizer.GetText(DecodeString("", "czïè¨8ªû"), 0, false), delegate (PasteAction.PasteTarget target)
                    {
                        // The image is saved to a temporary file only when the action runs, not
                        // when it is built, and that path is both described and imported; a plex
                        // paste creates thoughts, otherwise the file is added to the source, and
                        // both ask the user.
                        string text = ImageFileHelper.SaveToTempFile(Clipboard.GetImage(), Localizer.GetText(DecodeString("èÃÙÖ¨ã\u0084º\u0091\u009D\u0095\u0093·kls~lH]R", ""), 0, false), -1);
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            importer.CreateThoughts(AttachmentImporter.Describe(AttachmentKind.Image, new string[]
                            {
                    text
                            }), ImportPrompt.Ask, false, false, new string[]
                            {
                    text
                            });
                            return;
                        }
                        importer.AddToSource(source, AttachmentImporter.Describe(AttachmentKind.Image, new string[]
                        {
                text
                        }), ImportPrompt.Ask, false, new string[]
                        {
                text
                        });
                    }, false);
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    // URI data is used as a list of URLs when GetUrls yields any; exactly one URL
                    // picks the singular label key, otherwise the plural one is used.
                    string[] urls = AttachmentClipboard.Current.GetUrls();
                    if (urls != null && urls.Length != 0)
                    {
                        pasteAction = new PasteAction(Localizer.GetText(urls.Length == 1 ? DecodeString(")S+->\u000F%C98=3l#\u000B \u0003)<0d&\u0019Z\u0005+?! *p$(xwz1*4çéÛãÏØì×àà\u009Fû\u0083©¼¯° ²Ë²\u0091ÎÆÁ¸ß\u00A6¶ÊõÚïä\u0097àçÖ\u0081ñ\0\u00010\u0080ÒðÙýÛì\0\u0013õØî\u008B\u0096\u009Aáí_\u001D^\u0013@V", "") : DecodeString(" :$7*8R:2\b\u0007y!\u0010 &(3?(8q\u001A\u0010-;cx.,!xwz1%8,\fi)?& ùûJ¶Ø_\u0007Qïèâóìêý×\u00996\u0002\u0002X», 'w&nlie©\u001C3â\u0082½à\u00843l &, 7'uóþõ", "TÌ\u0011õ±\u008B"), 0, false), new Action<PasteAction.PasteTarget>(delegate (PasteAction.PasteTarget target)
                        {
                            if (target == PasteAction.PasteTarget.Plex)
                            {
                                importer.CreateThoughts(AttachmentImporter.Describe(AttachmentKind.Url, urls), ImportPrompt.Ask, false, false, urls);
                                return;
                            }
                            // Adding URLs to an item passes ImportPrompt.None, whereas creating
                            // thoughts from them passes Ask.
                            importer.AddToSource(source, AttachmentImporter.Describe(AttachmentKind.Url, urls), ImportPrompt.None, false, urls);
                        }), false);
                    }
                    else
                    {
                        // With no URL list, an absolute URI is taken as text, else plain clipboard
                        // text if present; either string can still become a file-path paste below.
                        Uri uri = (Uri)ClipboardReader.GetData(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            clipboardText = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            clipboardText = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    clipboardText = Clipboard.GetText();
                }
                // A string becomes a paste only when PathUtils treats it as a file path; ordinary
                // copied prose leaves pasteAction null, so the method returns null.
                if (pasteAction == null && !string.IsNullOrEmpty(clipboardText) && PathUtils.IsFilePath(clipboardText, false))
                {
                    pasteAction = new PasteAction(Localizer.GetText(DecodeString("", "Îít¬\u0099´+ßÂ\u0099ÕHÛ\u00A0"), 0, false), delegate (PasteAction.PasteTarget target)
                    {
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            importer.CreateThoughts(AttachmentImporter.Describe(AttachmentKind.FilePath, new string[]
                            {
                    clipboardText
                            }), ImportPrompt.Ask, false, false, new string[]
                            {
                    clipboardText
                            });
                            return;
                        }
                        importer.AddToSource(source, AttachmentImporter.Describe(AttachmentKind.FilePath, new string[]
                        {
                clipboardText
                        }), ImportPrompt.None, false, new string[]
                        {
                clipboardText
                        });
                    }, false);
                }
                return pasteAction;
            }
            catch (Exception exception)
            {
                // Exceptions from inspecting the clipboard are logged with their message and the
                // method falls through to return null; exceptions thrown later inside a delegate
                // are not caught here, because the delegates run after this method returns.
                Logger.Warn(LogFormat.Format(DecodeString("§\u009B\u0082\u0098\u008C&z|rNL\u0010P[18:4\u0006H\u000C\u001A\u0014ôéýøÒÃ\u008EÔß·£¾¶åÆ", "jÔSP0)ó") + exception.Message, Array.Empty<object>()));
            }
            return null;
        }

        /// <summary>
        /// Sums the first four key characters into one char c, then XORs the character at index i
        /// with (c + 7i) mod 255; % binds tighter than ^, so the modulus applies before the XOR.
        /// With c = 300, indices 0 and 1 are XORed with 45 and 52. Applying it twice with the same
        /// key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }

    /// <summary>
    /// Visible and enabled whenever any paste action exists, PlexOnly ones included, and runs it
    /// with the Plex target.
    /// </summary>
    [Command("Edit.PasteOnPlex")]
    public class PasteOnPlexCommand : PasteCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            return PasteCommand.GetPasteAction(CurrentAttachmentSource) != null;
        }

        public override bool CanExecute(CommandContext context)
        {
            return PasteCommand.GetPasteAction(CurrentAttachmentSource) != null;
        }

        public override string GetLabel(CommandContext context)
        {
            PasteAction pasteAction = PasteCommand.GetPasteAction(CurrentAttachmentSource);
            if (pasteAction != null)
            {
                return pasteAction.Label;
            }
            // With nothing to paste, the localization key is built by appending CommandId to a
            // prefix from DecodeString.
            return Localizer.GetText(DecodeString("vS.'06;H", "¤+ôp\u00856\u000C") + CommandId, 0, false);
        }

        protected override void Execute(CommandContext context)
        {
            // The action is rebuilt here rather than reused from CanExecute, so it reflects the
            // clipboard at execution; a null result makes the command do nothing.
            PasteAction pasteAction = PasteCommand.GetPasteAction(CurrentAttachmentSource);
            if (pasteAction != null)
            {
                pasteAction.Execute(PasteAction.PasteTarget.Plex);
            }
        }

        /// <summary>
        /// Same transform as PasteCommand.DecodeString; private members are not inherited, so each
        /// class that calls DecodeString declares its own copy.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }

    /// <summary>
    /// Inherits IsVisible and GetLabel from PasteOnPlexCommand, so it can show with a PlexOnly
    /// label while disabled.
    /// </summary>
    [Command("Edit.PasteOnItem")]
    public class PasteOnItemCommand : PasteOnPlexCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            PasteAction pasteAction = PasteCommand.GetPasteAction(CurrentAttachmentSource);
            return pasteAction != null && !pasteAction.PlexOnly;
        }

        protected override void Execute(CommandContext context)
        {
            // Passes the Item target, so the delegate pastes into the CurrentAttachmentSource read
            // at this call.
            PasteAction pasteAction = PasteCommand.GetPasteAction(CurrentAttachmentSource);
            if (pasteAction != null)
            {
                pasteAction.Execute(PasteAction.PasteTarget.Item);
            }
        }
    }

    /// <summary>
    /// Never visible and hidden from both menus; it can execute only when nothing is pasteable and
    /// TextHelper.Checks.HasContent finds no content in the clipboard text. Its inherited Execute
    /// finds no action in that state, so running it pastes nothing.
    /// </summary>
    [Command("Edit.PasteDisabled")]
    public class PasteDisabledCommand : PasteOnPlexCommand
    {
        public override string LabelKey
        {
            get
            {
                return DecodeString("A@/%'\";!)a\"& k%%qvn", "Ò2ê\u008D\n]\u0082!\u00ADÓÐ");
            }
        }

        /// <summary>
        /// Replaces the inherited clipboard-driven label so the text always comes from LabelKey.
        /// </summary>
        public override string GetLabel(CommandContext context)
        {
            return Localizer.GetText(LabelKey, 0, false);
        }

        public override bool ShowInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool ShowInContextMenu
        {
            get
            {
                return false;
            }
        }

        public override bool CanExecute(CommandContext context)
        {
            return PasteCommand.GetPasteAction(CurrentAttachmentSource) == null && !TextHelper.Checks.HasContent(Clipboard.GetText());
        }

        public override bool IsVisible(CommandContext context)
        {
            return false;
        }

        /// <summary>
        /// Own copy of the transform, used for LabelKey with the same rule as in PasteCommand.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
