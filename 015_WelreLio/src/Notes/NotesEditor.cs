/*
 * Handles drag-and-drop, link clicks and link-value edits in the notes editor, and renders
 * Markdown text to files or images. OnDragOver records the hover position and highlights the
 * target note; IsAttachmentDrop then compares the note at that position with
 * _xxxx_xx___xx___xx__xx_, and OnDrop reuses the same stored position, so a drop depends on a
 * prior drag-over. Dropped files or web URLs become attachments through BrainData, and the
 * resulting change is queued on each listener when NotifyListeners is on. OnLinkClicked tries four
 * link kinds in a fixed order: attachment, local path, web link, then a rendered Markdown preview.
 */
using System;
using System.IO;
using Ixlerio;
using Ixlerio.Editor;
using Ixlerio.Text;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Notes;
using WelreLio.Diagnostics.Logging;
using WelreLio.Sys;
using WelreLio.Sys.Changes;
using WelreLio.Sys.Data;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Notes;

public partial class NotesEditor : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Returns false, so the drop is not consumed, when the editor is read-only, when
    /// _xx__xx_xxxxx_xxx__xx__x is false, or when IsAttachmentDrop rejects the data.
    /// </summary>
    private bool OnDrop(object data)
    {
        if (_xxxx_xx__x_x___xx_x__x.IsReadOnly || !_xx__xx_xxxxx_xxx__xx__x)
        {
            return false;
        }

        DropContext context;
        AttachmentOwner owner;
        BrainChange change;
        bool isUrl;
        if (!IsAttachmentDrop(data, out isUrl))
        {
            return false;
        }

        context = EditorActions.CreateDropContext(true, DragDropAction.All);
        owner = new AttachmentOwner(_x___x__xx_xx___x_x_, EntityId, AttachmentOwnerKind.Unspecified);
        // Clears the highlight that OnDragOver drew, before the attachment is added.
        _xxxx_xx__x_x___xx_x__x.ShowDropTarget(null, null);
        change = null;
        if (_xxxx_x_xxxx___x_xx_____.HasFiles(data))
        {
            string[] paths;
            bool asLink;
            paths = _xxxx_x_xxxx___x_xx_____.GetFilePaths(data, out asLink);
            // File drops pass a null attachment name, and the link-or-copy choice comes from
            // GetFilePaths.
            change = ((BrainData)_x__xxxxx__xx_xxxx_x___).AddAttachments(null, owner, BrainData.GetAttachmentName(context, paths), AttachmentAddMode.Default, asLink, paths);
        }
        else if (_xxxx_x_xxxx___x_xx_____.HasText(data))
        {
            string url = _xxxx_x_xxxx___x_xx_____.GetText(data);
            // IsAttachmentDrop has already checked the text at the position stored by the last
            // drag-over, and this check repeats it on the text actually dropped.
            if (!IxlerioHelpers.IsWebUrl(url))
            {
                throw new Exception(Decode("\u0094¢¶¡ü\u0080\u008B\u009FØoibl<AO\u0011\\M)=$>\u0006I\u0011\u0019^äøçûÂÀÂÓÓ°ë¥±\u0085\u0089Î\u009C\u0088$ba9A\u0007{gp", " \u0005õ¥O»"));
            }

            // A URL drop asks for the owner's next attachment name and is always added as a
            // non-link.
            change = ((BrainData)_x__xxxxx__xx_xxxx_x___).AddAttachments(((BrainData)_x__xxxxx__xx_xxxx_x___).GetNextAttachmentName(owner), owner, BrainData.GetAttachmentName(context, new string[] { url }), AttachmentAddMode.Default, false, new string[] { url });
        }
        else
        {
            throw new Exception(Decode("\u0085¹»\u009D\u009C\u0096\u0099vlt7zWCC\u001A%);7}\r\u0005R6öâüçõÇÏò×Ò¶¡±¯\u0087\u00AD\u0082\u0096\u0099I}qiC]YXP", "\u0007º*äp¹o\u0092@àÚ"));
        }

        // Iterates a snapshot of the listener list, and the setting is read again for each
        // listener.
        foreach (BrainListener listener in SafeEnumerable.Snapshot(((BrainData)_x__xxxxx__xx_xxxx_x___).Listeners))
        {
            if (App.Settings.NotifyListeners)
            {
                listener.Changes.Add(change);
            }
        }

        return true;
    }

    /// <summary>
    /// Sizes above 50,000,000 bytes pick the first message pair, and any other size picks the
    /// second. The second localization argument differs between them (1 versus 2).
    /// </summary>
    public void ShowFileSizeMessage(long size)
    {
        if (size > 50000000L)
        {
            App.Dialogs.ShowMessage(Texts.Localize(Decode(":\u0014öìãÒúÌØÜÈï\u0089«²¸\u0080¢\u009F\u0098fmFeIKD~X2 +", "EqTiÎ"), 0, false), Texts.Localize(Decode("", "ßÛh\u0011\\\u0010"), 1, false));
            return;
        }

        App.Dialogs.ShowMessage(Texts.Localize(Decode("ÂüîÄÛêÒÔ°¤\u00A0÷¡\u0083\u008A\u0090\u0098Mfs~En]aS,\u00060*8\u0003", "eoEr\u000E¼ei\u0087ë7·Ó"), 0, false), Texts.Localize(Decode("", "\u008AGñms"), 2, false));
    }

    public void OpenAttachment(Guid attachmentId, Attachment.AttachmentType type, string location, string name)
    {
        ___x_xxx___x_x__xxxxxxx.OpenAttachment(attachmentId, type, location, name);
    }

    /// <summary>
    /// A null or empty array gives false. Otherwise the result is true only if every path has a
    /// recognized image type, and the check stops at the first path that fails.
    /// </summary>
    private bool AreAllImages(string[] paths)
    {
        if (paths == null || paths.Length == 0)
        {
            return false;
        }

        foreach (string path in paths)
        {
            string imageType;
            if (!IxlerioHelpers.TryGetImageType(path, out imageType))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A file drop counts as an attachment unless all files are images and the note at the stored
    /// drop position is _xxxx_xx___xx___xx__xx_. A text drop counts only if it is a web URL and the
    /// note at that position is a different one. isUrl is set only for text drops.
    /// </summary>
    private bool IsAttachmentDrop(object data, out bool isUrl)
    {
        bool result = false;
        isUrl = false;
        if (_xxxx_x_xxxx___x_xx_____.HasFiles(data))
        {
            string[] paths;
            bool asLink;
            paths = _xxxx_x_xxxx___x_xx_____.GetFilePaths(data, out asLink);
            if (!AreAllImages(paths) || ___x____xxxx___x____xx__.GetNoteIdAt(____xx_x_xx__xxxxxx_x_xx) != _xxxx_xx___xx___xx__xx_)
            {
                result = true;
            }
        }
        else if (_xxxx_x_xxxx___x_xx_____.HasText(data))
        {
            string text = _xxxx_x_xxxx___x_xx_____.GetText(data);
            isUrl = IxlerioHelpers.IsWebUrl(text);
            if (isUrl && ___x____xxxx___x____xx__.GetNoteIdAt(____xx_x_xx__xxxxxx_x_xx) != _xxxx_xx___xx___xx__xx_)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Stores the hover position before anything else, because IsAttachmentDrop and the later
    /// OnDrop both read it.
    /// </summary>
    private bool OnDragOver(object data, TextPosition position, float x, float y, out DropEffect effect)
    {
        if (_xxxx_xx__x_x___xx_x__x.IsReadOnly || !_xx__xx_xxxxx_xxx__xx__x)
        {
            effect = DropEffect.None;
            return false;
        }

        ____xx_x_xx__xxxxxx_x_xx = position;
        bool isUrl;
        if (!IsAttachmentDrop(data, out isUrl))
        {
            effect = DropEffect.None;
            return false;
        }

        TextPosition start, end, unused;
        ___x____xxxx___x____xx__.FindNote(_____x__x__xxx_x_x___x_, true, out start, out unused);
        ___x____xxxx___x____xx__.FindNote(_xxxx_xx___xx___xx__xx_, true, out end, out unused);
        end = new TextPosition(end.Line - 1, 0);
        _xxxx_xx__x_x___xx_x__x.ShowDropTarget(null, new TextRange(start, end));
        // URL drops always copy, while file drops use the effect EditorActions derives, with true
        // passed because isUrl is false in this branch.
        if (isUrl)
        {
            effect = DropEffect.Copy;
        }
        else
        {
            DropEffect dropEffect = EditorActions.GetDropEffect(!isUrl, DragDropAction.All);
            effect = dropEffect;
        }

        return true;
    }

    /// <summary>
    /// Only links that carry an attachment id are handled. The value text is parsed with int.Parse,
    /// which throws if it is not an integer, and the value is stored on that attachment. The caret
    /// then moves to the start of note _xxxx_xx___xx___xx__xx_ and the view is refreshed.
    /// </summary>
    private void OnLinkValueEdited(object sender, LinkValueEditedEventArgs args)
    {
        Guid? attachmentId = GetAttachmentId(args.LinkRange);
        if (attachmentId.HasValue)
        {
            int value = int.Parse(___x____xxxx___x____xx__.GetText(args.ValueRange));
            ((BrainData)_x__xxxxx__xx_xxxx_x___).SetAttachmentValue(value, attachmentId.Value);
            TextPosition start, end;
            ___x____xxxx___x____xx__.FindNote(_xxxx_xx___xx___xx__xx_, true, out start, out end);
            _xxxx_xx__x_x___xx_x__x.SetSelection(start, start, false);
            ___x_xxx___x_x__xxxxxxx.Refresh(EntityKind, EntityId);
        }
    }

    /// <summary>
    /// Builds the attachment link prefix and finds its first occurrence in the range text,
    /// returning null if it is absent. The Guid is the text after the prefix, cut at the first
    /// delimiter, so a link text of prefix, then id, then delimiter yields that id.
    /// </summary>
    private Guid? GetAttachmentId(TextRange range)
    {
        string prefix = NoteLinks.Scheme + NoteLinkKind.Attachment.ToString() + Decode("¦", "KÉ\u0084ï¦LY");
        string text = ___x____xxxx___x____xx__.GetRangeText(range.Start, range.End, false);
        int index = text.IndexOf(prefix);
        if (index == -1)
        {
            return null;
        }

        index += prefix.Length;
        string rest = text.Substring(index);
        int end = rest.IndexOf(Decode("!", ""));
        return Guid.Parse(rest.Remove(end));
    }

    private void OnLinkClicked(object sender, LinkClickedEventArgs args)
    {
        // Attachment links come first. The menu's close callback disposes the icon and restores
        // focus, so the icon lives exactly as long as the menu.
        Guid? attachmentId = GetAttachmentId(args.Range);
        if (attachmentId.HasValue)
        {
            Attachment attachment = ((BrainData)_x__xxxxx__xx_xxxx_x___).GetAttachment(attachmentId.Value);
            AttachmentFile file = _x__xxxxx__xx_xxxx_x___.GetAttachmentFile(attachment);
            Image icon = AttachmentIcons.GetIcon(file, 32);
            EditorActions.ShowAttachmentMenu(MenuAnchor, file, icon, () =>
            {
                icon.Dispose();
                _xxxx_xx__x_x___xx_x__x.RestoreFocus();
            });
            return;
        }

        string link = ___x____xxxx___x____xx__.GetRangeText(args.Range.Start, args.Range.End, true);
        string path;
        if (LinkParser.TryGetLocalPath(link, out path))
        {
            // A local path is resolved against the note's folder, and everything from the first
            // marker character onward is removed before the file is checked.
            path = Path.Combine(___x____xxxx___x____xx__.GetNoteFolder(_xxxx_xx___xx___xx__xx_), path);
            int index = path.IndexOf(Decode("÷", "\u008AÍ\u001D_{nCÒ"));
            if (index != -1)
            {
                path = path.Remove(index);
            }

            Image preview = null;
            try
            {
                if (File.Exists(path))
                {
                    // The loaded image is scaled into a 64-unit box and then disposed, so only the
                    // scaled copy stays alive. A failed load is logged with code 509 and falls
                    // through to the resource fallback.
                    Image image = App.ImageLoader.Load(path, -1, -1);
                    preview = image.WithBoxSize(64d);
                    image.Dispose();
                }
            }
            catch (Exception ex)
            {
                _x_____x_x_xxxx____x____.Error(LogMessage.Format(string.Concat(Decode("5\u000F\u001DàüçóÎÆ\u008FÁÕ\u00AD§·ù\u008C\u0088\u008F\u0091\u0095jl2pMFIP\u001C%%#x;\u0014\u000C\u0013[ãçô·ú×ÃÃ\u009A§º\u00A0»ý", "ó¥\u00A06\u00181aÓZq"), path, Decode("vs", ""), $"{ex}"), Array.Empty<object>()), 509);
            }

            if (preview == null)
            {
                preview = Image.FromResource(Decode("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖEj~ae\rZ__", "µ]Iú§\u0091"));
            }

            // The menu is shown only if the file still exists. Otherwise the path is logged with
            // code 521 and nothing else is shown, although the preview was already created.
            if (File.Exists(path))
            {
                EditorActions.ShowFileMenu(MenuAnchor, preview, path, () =>
                {
                    preview.Dispose();
                    _xxxx_xx__x_x___xx_x__x.RestoreFocus();
                });
                return;
            }

            _x_____x_x_xxxx____x____.Error(LogMessage.Format(Decode("õ¤¤¾ª¶\u0088\u008AÔ\u009Fqkv8lRLFObdp17\t\tS\u001Eîíü¶óËß\u0092Ü¸®½¡ü", "·v nXØ") + path, Array.Empty<object>()), 521);
            return;
        }

        string label, url;
        // Web links get a URL icon that the menu's close callback disposes.
        if (LinkParser.TryGetWebLink(link, out label, out url))
        {
            Image icon = AttachmentIcons.GetUrlIcon(url, 32);
            EditorActions.ShowWebLinkMenu(MenuAnchor, icon, label, url, () =>
            {
                icon.Dispose();
                _xxxx_xx__x_x___xx_x__x.RestoreFocus();
            });
            return;
        }

        // Any other link text is rendered as a standalone Markdown document, with its base path
        // set to the note folder so relative references resolve as they do in the note.
        Document linkDocument = new Document(DocumentFormat.Markdown, false);
        // A closing character is appended when the link lacks the expected ending, so the Markdown
        // parses as a complete link.
        if (!link.EndsWith(Decode("]", "»;\u0014Lhá")))
        {
            link += Decode("8", "");
        }

        linkDocument.InsertText(linkDocument.Root, link);
        linkDocument.SetBasePath(linkDocument.Root, ___x____xxxx___x____xx__.GetNoteFolder(_xxxx_xx___xx___xx__xx_));
        DocumentRenderer renderer = DocumentRenderer.Create(linkDocument);
        renderer.Scale = _xxxx_xx__x_x___xx_x__x.Scale;
        renderer.ApplyTheme(GetTheme(), false);
        string imagePath = App.Paths.GetTempFilePath(Decode("\u0001>2=\u0006\r\u000B\"\u0018üÿ¼éÎÀ", ""));
        // Renders asynchronously into a 400 by 400 temp file. The completion callback uses
        // Application.Invoke to load the image and show the menu on the UI thread.
        renderer.RenderToFile(imagePath, 400, 400, 0, 1, (byte)0, (page, progress) => { }, () =>
        {
            Application.Invoke(() =>
            {
                Image image = App.ImageLoader.Load(imagePath, -1, -1);
                EditorActions.ShowRenderedLinkMenu(MenuAnchor, image, link, () =>
                {
                    image.Dispose();
                    _xxxx_xx__x_x___xx_x__x.RestoreFocus();
                });
            }, true);
        });
    }

    /// <summary>
    /// Copies the current display mode setting and then forces a redraw, so the change is visible
    /// at once.
    /// </summary>
    internal void ApplyDisplaySettings()
    {
        _x_xxxx_xx_xxx_x_____.DisplayMode = App.Settings.NotesDisplayMode;
        _xxxx_xx__x_x___xx_x__x.Redraw();
    }

    /// <summary>
    /// Renders Markdown text to a file with the renderer's default content scale doubled, then
    /// applies the caller's scale and theme. The height actually rendered comes back through
    /// renderedHeight.
    /// </summary>
    public static void RenderToFile(string text, string basePath, string outputPath, int maxWidth, int maxHeight, int padding, byte options, out int renderedHeight, float scale, EditorTheme theme)
    {
        Document document = new Document(DocumentFormat.Markdown, false);
        document.InsertText(document.Root, text);
        document.SetBasePath(document.Root, basePath);
        DocumentRenderer renderer = DocumentRenderer.Create(document);
        renderer.ContentScale = renderer.ContentScale * 2f;
        renderer.Scale = scale;
        renderer.ApplyTheme(theme, false);
        renderer.RenderToFile(outputPath, maxWidth, maxHeight, padding, 1, options, out renderedHeight, null);
    }

    /// <summary>
    /// Works like RenderToFile but returns an SKImage in memory, and the caller supplies the
    /// content scale instead of getting a doubled default.
    /// </summary>
    public static SKImage RenderToImage(string text, string basePath, int maxWidth, int maxHeight, int padding, byte options, float scale, float contentScale, EditorTheme theme)
    {
        Document document = new Document(DocumentFormat.Markdown, false);
        document.InsertText(document.Root, text);
        document.SetBasePath(document.Root, basePath);
        DocumentRenderer renderer = DocumentRenderer.Create(document);
        renderer.ContentScale = contentScale;
        renderer.Scale = scale;
        renderer.ApplyTheme(theme, false);
        return renderer.RenderToImage(maxWidth, maxHeight, padding, 0f, options, false);
    }
}
