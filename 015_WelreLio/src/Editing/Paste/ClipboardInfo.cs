/*
 * Turns the current clipboard contents into a paste description and offers it through three edit
 * commands. GetClipboardInfo checks sources in a fixed order: the application's own copy buffer,
 * link data, an image, URIs (file names first, then a single absolute URI or clipboard text), and
 * then plain text. It builds a ClipboardInfo holding a label and a deferred paste action that
 * captures the session, the context and values read from the clipboard. The commands call
 * GetClipboardInfo again for enabling, visibility, label and execution, and the two paste commands
 * pass OnPlex or OnItem to pick where content lands. The disabled command is visible only when no
 * paste description exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.Client;
using WelreLio.Data;
using WelreLio.Helpers;
using WelreLio.Logging;

using Xwt;

namespace WelreLio.Editing.Paste
{
    /// <summary>
    /// Result of one clipboard inspection: the label shown for the paste commands, the action that
    /// performs the paste, and a flag that hides the item-targeted paste command.
    /// </summary>
    public class ClipboardInfo
    {
        /// <summary>
        /// Chooses the branch a paste action takes; the actions built below test for OnPlex and
        /// treat anything else as OnItem, while the link action ignores it.
        /// </summary>
        public enum PasteType
        {
            OnPlex,
            OnItem
        }

        public string Tooltip { get; private set; }
        public Action<PasteType> PasteAction { get; private set; }
        /// <summary>
        /// When true, PasteItemUICommand hides itself; only the link-data branch of
        /// GetClipboardInfo passes true.
        /// </summary>
        public bool IgnoreEmbeddedFormatForText { get; private set; }

        public ClipboardInfo(string tooltip, Action<PasteType> pasteAction, bool ignoreEmbeddedFormatForText = false)
        {
            Tooltip = tooltip;
            PasteAction = pasteAction;
            IgnoreEmbeddedFormatForText = ignoreEmbeddedFormatForText;
        }
    }

    public abstract class PasteUICommandBase : InitialUICommand
    {
        /// <summary>
        /// Returns null when the brain cannot be edited, when nothing recognised is on the
        /// clipboard, or when inspection throws; exceptions are logged and not rethrown. The
        /// branches are exclusive and checked in priority order, so for example an internal copy
        /// wins over an image that is also on the clipboard.
        /// </summary>
        public static ClipboardInfo GetClipboardInfo(IAttachmentSource context)
        {
            // Captured into a local so the closures below call PasteAttachments and
            // PasteAttachmentsOnItem on this instance when they run later.
            BrainSession session = Session;
            if (!CanEditBrain)
            {
                return null;
            }
            // Set only by the URI and text branches; it becomes a web-link paste at the end only
            // if no other result was built and it passes the URL check.
            string singleTextUrl = null;
            ClipboardInfo result = null;
            try
            {
                if (WelreLioParentUICommands.CopyBuffer.CopyContainsData)
                {
                    HierarchyBuiltInData data = WelreLioParentUICommands.CopyBuffer.GetHierarchyBuiltInData();
                    HashSet<DataId> embedded = data.Items;
                    string text;
                    // A single copied object gets a label naming its kind; several get a count
                    // label, e.g. three objects format 3 with CountFormat into
                    // PasteCmd_TitleWithObjNumber.
                    if (embedded.Count == 1)
                    {
                        DataId dataId = embedded.Single<DataId>();
                        switch (dataId.Kind)
                        {
                            case DataKind.Placex:
                                text = Localizer.GetText(SR.Strings.Placex.Caption, 0, false);
                                break;
                            case DataKind.Entry:
                                text = Localizer.GetText(SR.Strings.Entry.Caption, 0, false);
                                break;
                            case DataKind.Link:
                                text = Localizer.GetText(SR.Strings.Link.Caption, 0, false);
                                break;
                            case DataKind.Attachment:
                                text = Localizer.GetText(SR.Strings.Attachment_Caption, 0, false);
                                break;
                            case DataKind.Tag:
                                text = Localizer.GetText(SR.Strings.Tag.Caption, 0, false);
                                break;
                            // An unexpected kind still yields a generic label and a working paste
                            // action; the kind is only logged.
                            default:
                                text = Localizer.GetText(SR.Strings.PasteCmd_TitleWithTypeName, 0, false);
                                log.Error(LogFormatter.Format(SR.Strings.PasteCmdType, new object[]
                                {
                                    dataId.Kind
                                }), 72);
                                break;
                        }
                    }
                    else
                    {
                        text = Localizer.GetText(SR.Strings.PasteCmd_TitleWithObjNumber, new string[]
                        {
                            embedded.Count.ToString(SR.Strings.CountFormat)
                        });
                    }
                    // The action iterates the embedded set captured at inspection time, not the
                    // buffer as it is at paste time. OnPlex clears action state for each id,
                    // OnItem executes an action against the context for each id, and both finish
                    // with one EndActions call after the loop.
                    result = new ClipboardInfo(text, delegate (ClipboardInfo.PasteType pasteType)
                    {
                        if (pasteType == ClipboardInfo.PasteType.OnPlex)
                        {
                            foreach (DataId idToPaste in embedded)
                            {
                                WelreLioParentUICommands.PasteActions.ClearActionState(idToPaste);
                            }
                        }
                        else
                        {
                            foreach (DataId idToPaste2 in embedded)
                            {
                                WelreLioParentUICommands.PasteActions.ExecuteAction(context, idToPaste2);
                            }
                        }
                        WelreLioParentUICommands.PasteActions.EndActions();
                    }, false);
                }
                else if (Clipboard.ContainsData(WelreLioParentUICommands.LinkDataType))
                {
                    result = new ClipboardInfo(AttachmentSource.GetLinkTooltipText(), delegate (ClipboardInfo.PasteType pasteType)
                    {
                        AttachmentSource.HandlePasteLinkAction(context);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    result = new ClipboardInfo(Localizer.GetText(SR.Strings.Img_PasteClipCmdCaption, 0, false), delegate (ClipboardInfo.PasteType pasteType)
                    {
                        // The image is read from the clipboard when the action runs, not when the
                        // label was built, so the file name comes from the clipboard at paste
                        // time.
                        string text = ImageHelper.GetImageFileName(Clipboard.GetImage(), Localizer.GetText(SR.Strings.Img_EmbedClipBoardImageName, 0, false), -1);
                        // OnPlex pastes the image as a new item; otherwise it goes to the context
                        // through PasteAttachmentsOnItem, also with NewItem mode.
                        if (pasteType == ClipboardInfo.PasteType.OnPlex)
                        {
                            session.PasteAttachments(Session.GetPasteTooltip(AttachmentAction.LastTempFile, new string[]
                            {
                                text
                            }), AttachMode.NewItem, false, false, new string[]
                            {
                                text
                            });
                            return;
                        }
                        session.PasteAttachmentsOnItem(context, Session.GetPasteTooltip(AttachmentAction.LastTempFile, new string[]
                        {
                            text
                        }), AttachMode.NewItem, false, new string[]
                        {
                            text
                        });
                    }, false);
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    string[] fileNamesInClipboard = WelreLioParentUICommands.CopyBuffer.GetFileNamesInClipboard();
                    // A null or empty file list falls through to reading a URI, so a non-file URI
                    // on the clipboard can still become a web link.
                    if (fileNamesInClipboard != null && fileNamesInClipboard.Length > 0)
                    {
                        // The label is singular for exactly one file and plural otherwise. OnPlex
                        // pastes the files as a new item; OnItem attaches them to the context with
                        // Attach mode.
                        result = new ClipboardInfo(Localizer.GetText(fileNamesInClipboard.Length == 1 ? SR.Strings.File_Caption : SR.Strings.Files_Caption, 0, false), delegate (ClipboardInfo.PasteType pasteType)
                        {
                            if (pasteType == ClipboardInfo.PasteType.OnPlex)
                            {
                                session.PasteAttachments(Session.GetPasteTooltip(AttachmentAction.LinkFile, fileNamesInClipboard), AttachMode.NewItem, false, false, fileNamesInClipboard);
                                return;
                            }
                            session.PasteAttachmentsOnItem(context, Session.GetPasteTooltip(AttachmentAction.LinkFile, fileNamesInClipboard), AttachMode.Attach, false, fileNamesInClipboard);
                        }, false);
                    }
                    else
                    {
                        // A relative or missing URI is passed over in favour of clipboard text, if
                        // any; either value is only a candidate until the URL check below.
                        Uri uri = (Uri)ClipboardHelper.GetData(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            singleTextUrl = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            singleTextUrl = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    singleTextUrl = Clipboard.GetText();
                }
                // Reached after every branch but acts only when nothing earlier produced a result;
                // e.g. clipboard text that UrlHelper accepts as a URL becomes a web link, while
                // other text leaves the result null.
                if (result == null && !string.IsNullOrEmpty(singleTextUrl) && UrlHelper.IsUrl(singleTextUrl, false))
                {
                    // Same OnPlex/OnItem split as for files, with WebContent as the action; the
                    // URL string captured here is what gets pasted, not the clipboard at paste
                    // time.
                    result = new ClipboardInfo(Localizer.GetText(SR.Strings.WebLink_Caption, 0, false), delegate (ClipboardInfo.PasteType pasteType)
                    {
                        if (pasteType == ClipboardInfo.PasteType.OnPlex)
                        {
                            session.PasteAttachments(Session.GetPasteTooltip(AttachmentAction.WebContent, new string[]
                            {
                                singleTextUrl
                            }), AttachMode.NewItem, false, false, new string[]
                            {
                                singleTextUrl
                            });
                            return;
                        }
                        session.PasteAttachmentsOnItem(context, Session.GetPasteTooltip(AttachmentAction.WebContent, new string[]
                        {
                            singleTextUrl
                        }), AttachMode.Attach, false, new string[]
                        {
                            singleTextUrl
                        });
                    }, false);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any failure while inspecting the clipboard is logged with the exception message
                // and ends in a null result, which the commands treat as nothing to paste.
                PasteUICommandBase.log.Error(LogFormatter.Format(SR.Strings.PaseDragSourceException + ex.Message, Array.Empty<object>()), 148);
            }
            return null;
        }

        protected PasteUICommandBase()
        {
        }

        /// <summary>
        /// Shared by all command subclasses; the static GetClipboardInfo logs through it.
        /// </summary>
        private static readonly WelreLio.Logging.ILogger log = LoggingManager.CreateLogger(SR.Strings.PasteCmd_LoggerName);
    }

    /// <summary>
    /// Enabled and visible whenever GetClipboardInfo returns a description, and labelled with that
    /// description's tooltip.
    /// </summary>
    [UICommandType("Edit.PasteOnPlex")]
    public class PasteOnPlexUICommand : PasteUICommandBase
    {
        public override bool IsEnabled(InitialContextEntity contextEntity)
        {
            return GetClipboardInfo(ActiveAttachmentSource) != null;
        }

        public override bool IsVisible(InitialContextEntity targetEntity)
        {
            return GetClipboardInfo(ActiveAttachmentSource) != null;
        }

        public override string GetLabel(InitialContextEntity targetEntity)
        {
            ClipboardInfo clipboardInfo = GetClipboardInfo(ActiveAttachmentSource);
            if (clipboardInfo != null)
            {
                return clipboardInfo.Tooltip;
            }
            // Fallback label when nothing can be pasted, built from a resource key joined with the
            // command's label suffix.
            return Localizer.GetText(SR.Strings.ViewCmd_Preferences + LabelSuffix, 0, false);
        }

        /// <summary>
        /// Inspects the clipboard again at execution rather than reusing the result from labelling,
        /// so it acts on the current contents; a null result does nothing.
        /// </summary>
        protected override void OnPerformUICommand(InitialContextEntity targetEntity)
        {
            ClipboardInfo clipboardInfo = PasteUICommandBase.GetClipboardInfo(ActiveAttachmentSource);
            if (clipboardInfo != null)
            {
                clipboardInfo.PasteAction(ClipboardInfo.PasteType.OnPlex);
            }
        }
    }

    /// <summary>
    /// Inherits enabling and label from the plex command, but hides itself for link data, whose
    /// ClipboardInfo sets IgnoreEmbeddedFormatForText.
    /// </summary>
    [UICommandType("Edit.PasteOnItem")]
    public class PasteItemUICommand : PasteOnPlexUICommand
    {
        public override bool IsVisible(InitialContextEntity targetEntity)
        {
            ClipboardInfo clipboardInfo = PasteUICommandBase.GetClipboardInfo(ActiveAttachmentSource);
            return clipboardInfo != null && !clipboardInfo.IgnoreEmbeddedFormatForText;
        }

        protected override void OnPerformUICommand(InitialContextEntity targetEntity)
        {
            ClipboardInfo clipboardInfo = PasteUICommandBase.GetClipboardInfo(ActiveAttachmentSource);
            if (clipboardInfo != null)
            {
                clipboardInfo.PasteAction(ClipboardInfo.PasteType.OnItem);
            }
        }
    }

    /// <summary>
    /// Placeholder shown when nothing can be pasted: it always reports disabled and not sensitive,
    /// and its label ignores the clipboard.
    /// </summary>
    [UICommandType("Edit.PasteDisabled")]
    public class PasteDisabledUICommand : PasteOnPlexUICommand
    {
        public override string LabelKey
        {
            get
            {
                return SR.Strings.PasteCmd_toLabelSuffix;
            }
        }

        public override string GetLabel(InitialContextEntity targetEntity)
        {
            return Localizer.GetText(LabelKey, 0, false);
        }

        public override bool ConsiderEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool ConsiderSensitive
        {
            get
            {
                return false;
            }
        }

        public override bool IsVisible(InitialContextEntity targetEntity)
        {
            // Requires a null paste description, so in any one check it is never visible together
            // with PasteOnPlex; clipboard text that is a URL also hides it.
            return PasteUICommandBase.GetClipboardInfo(ActiveAttachmentSource) == null && !Clipboard.GetText().IsURL();
        }

        public override bool IsEnabled(InitialContextEntity targetEntity)
        {
            return false;
        }
    }
}
