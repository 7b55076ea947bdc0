/*
 * Fills a fixed set of sections in the editor's notes document: title, label, attachments, bottom,
 * spacer, relatives title, relatives, backlinks and mentions. The constructor builds the sections
 * at once, so the document must hold only its root section when the view model is created.
 * UpdateHeader, ShowAttachments and ShowRelativesAsync write the section texts. ShowRelativesAsync
 * runs a chain: it starts ShowBacklinksAsync, that starts ShowMentionsAsync, and that ends in
 * RestoreFoldState, which sets the flag SaveFoldState needs before it reads fold state. The
 * searches in that chain run on the thread pool and also pull hits from a static notes cache that
 * CacheNotes fills and every instance shares.
 */
using Ixlerio;
using Ixlerio.Notes;
using Ixlerio.Text;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.Client.Sorting;
using WelreLio.Client.Utilities;
using WelreLio.Data;
using WelreLio.Data.Entities;
using WelreLio.Data.Entities.Graph;
using WelreLio.Data.Results;
using WelreLio.SkiaCommon;
using WelreLio.Styles;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.ViewModels
{

    public class PopupModelViewModel
    {
        /// <summary>
        /// Source of names, labels, notes, searches, relatives and theme colors for every section
        /// built here.
        /// </summary>
        private BrainSession _brainSession;
        /// <summary>
        /// Supplies the organizer and document through the two properties below, plus the display
        /// options (ShowTitle, UseTable, SortOrder and so on) that pick each layout branch.
        /// </summary>
        private IIxlerioNotesEditor _notesEditor;
        /// <summary>
        /// In the mentions scan, a note line longer than this is cut to this many characters before
        /// the mention regex runs on it.
        /// </summary>
        private const int MaxLineLength = 10000;
        /// <summary>
        /// Caps how many mention paragraphs one thought can contribute. The line scan for a thought
        /// stops once it reaches this count. Backlinks have no such cap.
        /// </summary>
        private const int MaxMatchesPerThought = 10;
        /// <summary>
        /// An attachment list whose calendar item has more events than this is cut to the newest
        /// events of this count, and a "shown of total" note is added.
        /// </summary>
        private const int MaxCalendarEvents = 50;
        /// <summary>
        /// Set to true only by RestoreFoldState and to false only by ResetFoldState. While it is
        /// false, SaveFoldState keeps the stored fold flags, so a document that is still being
        /// rebuilt does not overwrite them.
        /// </summary>
        private bool _sectionsPopulated;
        /// <summary>
        /// Size limit for the static NotesCache. Each new entry that pushes the count above this
        /// removes one entry with the oldest LastAccess.
        /// </summary>
        private const int MaxCacheEntries = 10;

        /// <summary>
        /// Read through the editor on every access, so both properties follow whatever organizer
        /// and document the editor holds at that moment.
        /// </summary>
        private IIxlerioOrganizer Organizer { get => _notesEditor.Organizer; }
        private NoteDocument Document { get => Organizer.Document; }

        /// <summary>
        /// One-character marker strings made from fixed code points and used to build section text.
        /// The paragraph and soft-break marks end lines, the index mark wraps file indexes, and the
        /// header mark wraps title and label fields.
        /// </summary>
        private readonly string _paragraphMark = string.Format("{0}", '\uF401');
        private readonly string _softBreak = string.Format("{0}", '\uF402');
        private readonly string _thinSpace = string.Format("{0}", '\u2009');
        private readonly string _indexMark = string.Format("{0}", '\uF407');
        /// <summary>
        /// Written to a section to blank it. It is one character long, so GetTitleText and
        /// GetLabelText treat it as "no field" through their length check.
        /// </summary>
        private readonly string _emptySection = string.Format("{0}", '\uF403');
        private readonly string _headerMark = string.Format("{0}", '\uF408');

        /// <summary>
        /// Section creation runs here, so the editor's document must still be untouched. Otherwise
        /// CreateSections throws.
        /// </summary>
        public PopupModelViewModel(BrainSession brainSession, IIxlerioNotesEditor notesEditor)
        {
            _brainSession = brainSession;
            _notesEditor = notesEditor;
            CreateSections();
        }

        /// <summary>
        /// Builds a string of the same length as the input. The seed is the sum of the key's first
        /// four characters, and the character at position i is XORed with (seed + 7*i) % 255,
        /// because % binds tighter than ^. For example, with a seed of 400, position 2 is XORed
        /// with 414 % 255 = 159.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Set to the document's root section, so the title always occupies the section the
        /// document started with.
        /// </summary>
        public Guid TitleSectionId { get; private set; }

        public Guid LabelSectionId { get; private set; }

        public Guid AttachmentsSectionId { get; private set; }

        public Guid BottomSectionId { get; private set; }

        public Guid SpacerSectionId { get; private set; }

        public Guid RelativesTitleSectionId { get; private set; }

        public Guid RelativesSectionId { get; private set; }

        public Guid BacklinksSectionId { get; private set; }

        public Guid MentionsSectionId { get; private set; }

        /// <summary>
        /// Read from the session's active brain on each access and used as the owner brain of the
        /// temporary attachment in GetLinkHeader.
        /// </summary>
        public Guid BrainId { get => _brainSession.ActiveBrain.Id; }

        /// <summary>
        /// Blanks every generated section except the bottom section, so whatever is in the bottom
        /// section survives.
        /// </summary>
        public void ClearSections()
        {
            Document.SetSectionText(TitleSectionId, _emptySection);
            Document.SetSectionText(LabelSectionId, _emptySection);
            Document.SetSectionText(AttachmentsSectionId, _emptySection);
            Document.SetSectionText(SpacerSectionId, _emptySection);
            Document.SetSectionText(RelativesTitleSectionId, _emptySection);
            Document.SetSectionText(RelativesSectionId, _emptySection);
            Document.SetSectionText(BacklinksSectionId, _emptySection);
            Document.SetSectionText(MentionsSectionId, _emptySection);
        }

        /// <summary>
        /// Unlike ClearSections, this also empties the bottom section, using an empty string rather
        /// than the empty marker, and then refreshes the organizer so the change is shown.
        /// </summary>
        public void Clear()
        {
            ClearSections();
            Document.SetSectionText(BottomSectionId, "");
            Organizer.Refresh();
        }

        /// <summary>
        /// Creates the eight extra sections and records their ids, then sets their scale, editing,
        /// spell-check and selection flags. Everything after the two checks assumes a document that
        /// holds only its root section.
        /// </summary>
        private void CreateSections()
        {
            // Any section beyond the root means the sections were already created or the document
            // is in use. The exception message ends with the current section count.
            if (Document.Sections.Count > 1)
            {
                throw new Exception(Decode("-\u001F\u0014\u000Bèéýî\u0081ÅÚÅÉä©·ù\u0081Ç\u009D\u009C\u0092cgw9SBMAU,$\u007Fx\u001C\u0007\u0001\u0018[ÆæóâóÀÂÇ\u0094\u0082¤ª·¯ÌÂÒ\u009Bdn`dx\u0004H@\\!3';;C$\u001E\u000C\u001AõÀñïÃýÕÏÊ\u008D©¿ª\u0084\u009AÁÖ®`ogsNF\u000FUR1%&c@", "úòÈ²%-\u000BtO|Z") + string.Format("{0}", Document.Sections.Count));
            }
            // The root is reused as the title section, so it must exist.
            if (!Document.ContainsSection(Document.RootSectionId))
            {
                throw new Exception(Decode("ÚÊÏÆ×¤¦»ö®\u0081\u0088\u0086\u0090nf/{hW_\u0012[%g+8,\u0017\u0013_X<çáø»æÆÓÂÓ\u00A0¢§ô¢\u0084\u008A\u0097\u008F-%3xDN@DXd( <\u0001\u0013\u0007\u001B\u001B£ÄþìúÕàÑÏ£\u009Dµ¯ª\u00AD\u0089\u009F\u008Ag{>", "b\u0080jQ"));
            }

            // The ids are stored in properties because every other method finds its section by id.
            TitleSectionId = Document.RootSectionId;
            LabelSectionId = Document.AddSection(0, null);
            AttachmentsSectionId = Document.AddSection(0, null);
            BottomSectionId = Document.AddSection(100, null);
            SpacerSectionId = Document.AddSection(0, null);
            RelativesTitleSectionId = Document.AddSection(0, null);
            RelativesSectionId = Document.AddSection(0, null);
            BacklinksSectionId = Document.AddSection(0, null);
            MentionsSectionId = Document.AddSection(0, null);

            // The four relatives-related sections share one scale factor. The header and
            // attachment sections keep the default.
            Document.SetSectionScale(RelativesTitleSectionId, 0.08);
            Document.SetSectionScale(RelativesSectionId, 0.08);
            Document.SetSectionScale(BacklinksSectionId, 0.08);
            Document.SetSectionScale(MentionsSectionId, 0.08);
            // Every created section except the bottom section is made read-only, so the bottom
            // section keeps the document's default editability.
            Document.SetSectionEditable(TitleSectionId, false);
            Document.SetSectionEditable(LabelSectionId, false);
            Document.SetSectionEditable(AttachmentsSectionId, false);
            Document.SetSectionEditable(SpacerSectionId, false);
            Document.SetSectionEditable(RelativesTitleSectionId, false);
            Document.SetSectionEditable(BacklinksSectionId, false);
            Document.SetSectionEditable(RelativesSectionId, false);
            Document.SetSectionEditable(MentionsSectionId, false);
            Document.SetSectionSpellCheck(TitleSectionId, false);
            Document.SetSectionSpellCheck(LabelSectionId, false);
            Document.SetSectionSpellCheck(AttachmentsSectionId, false);
            Document.SetSectionSpellCheck(SpacerSectionId, false);
            Document.SetSectionSpellCheck(RelativesTitleSectionId, false);
            Document.SetSectionSpellCheck(BacklinksSectionId, false);
            Document.SetSectionSpellCheck(RelativesSectionId, false);
            Document.SetSectionSpellCheck(MentionsSectionId, false);
            // Only the title, label and attachments sections are made unselectable. The relatives,
            // backlinks and mentions sections stay selectable.
            Document.SetSectionSelectable(TitleSectionId, false);
            Document.SetSectionSelectable(LabelSectionId, false);
            Document.SetSectionSelectable(AttachmentsSectionId, false);
        }

        /// <summary>
        /// The four fold flags are captured by SaveFoldState and applied again by RestoreFoldState
        /// after the sections are refilled.
        /// </summary>
        public bool RelativesFolded { get; private set; }

        public bool RelativeListFolded { get; private set; }

        public bool BacklinksFolded { get; private set; }

        public bool MentionsFolded { get; private set; }

        /// <summary>
        /// Copies the current fold state of the relatives, backlinks and mentions sections into the
        /// four flags.
        /// </summary>
        public void SaveFoldState()
        {
            // Before the first RestoreFoldState, or after ResetFoldState, the sections may hold
            // stale or partial text, so the flags are left as they are.
            if (!_sectionsPopulated)
            {
                return;
            }

            // The relatives title is probed one line below its start, which is the line
            // RestoreFoldState folds for the whole block. A null result (a single-line section or
            // an invalid line) keeps the previous value.
            bool? folded = IsSectionFolded(RelativesTitleSectionId, 1);
            if (folded.HasValue)
            {
                RelativesFolded = folded.Value;
            }

            // The list sections are probed at their first line, matching the offset FoldSection
            // uses for them.
            folded = IsSectionFolded(RelativesSectionId, 0);
            if (folded.HasValue)
            {
                RelativeListFolded = folded.Value;
            }

            folded = IsSectionFolded(BacklinksSectionId, 0);
            if (folded.HasValue)
            {
                BacklinksFolded = folded.Value;
            }

            folded = IsSectionFolded(MentionsSectionId, 0);
            if (folded.HasValue)
            {
                MentionsFolded = folded.Value;
            }
        }

        /// <summary>
        /// Refreshes the title and label sections for the given item. The edit check, the text
        /// comparisons and the caret checks avoid rewriting a field that is unchanged or that the
        /// caret is in.
        /// </summary>
        public void UpdateHeader(Guid id, Attachment.SourceKind ownerType, bool isNewSelection)
        {
            // Rewriting a section the user is typing in would throw away the typing, so nothing is
            // updated while either header field is being edited.
            if (Document.IsSectionBeingEdited(TitleSectionId) || Document.IsSectionBeingEdited(LabelSectionId))
            {
                return;
            }

            string name = _brainSession.GetName(id, ownerType);
            string label = _brainSession.GetLabel(id, ownerType);
            string currentTitle = GetTitleText().Trim();
            string currentLabel = GetLabelText().Trim();
            if (_notesEditor.ShowTitle)
            {
                // The title is rebuilt when the name changed, when the name is empty, or when the
                // caret is outside the title. An unchanged title that holds the caret is left
                // alone so the caret keeps its place.
                if (name != currentTitle || name.Length == 0 || Document.GetSectionAt(Organizer.Selection.Start) != TitleSectionId)
                {
                    Document.SetSectionText(TitleSectionId, BuildTitle(id, ownerType));
                }
            }
            else
            {
                Document.SetSectionText(TitleSectionId, _emptySection);
            }

            // The label is shown only together with the title. In any other case control falls to
            // the final line, which blanks the label.
            if (_notesEditor.ShowTitle && _notesEditor.ShowLabel)
            {
                Document.GetSectionRange(LabelSectionId, true, out TextPosition labelStart, out _);
                // Compares only line numbers, so a caret anywhere on the label's first line counts
                // as being in the label.
                bool caretInLabel = Organizer.Selection.Start.Line == labelStart.Line;
                if (ownerType == Attachment.SourceKind.Link)
                {
                    // Links have no label, so the section is blanked whatever the label value.
                    Document.SetSectionText(LabelSectionId, _emptySection);
                }
                else if (isNewSelection && string.IsNullOrEmpty(label) && !caretInLabel)
                {
                    // For a newly selected item with no label, an empty field (two field
                    // delimiters with nothing between them, inside header marks) is written.
                    // GetLabelText then returns an empty string for it.
                    Document.SetSectionText(LabelSectionId, Decode("GHQY", "") + string.Format("{0}{1}{2}{3}", _headerMark, '\uF400', '\uF400', _headerMark));
                }
                else if (string.IsNullOrEmpty(label) && !caretInLabel)
                {
                    // For an item that is not newly selected and has no label, the section is
                    // blanked, unless the caret is in the label.
                    Document.SetSectionText(LabelSectionId, _emptySection);
                }
                else if (label != currentLabel || Document.GetSectionAt(Organizer.Selection.Start) != LabelSectionId)
                {
                    // Rebuilt only if the label text changed or the caret is outside the label,
                    // for the same caret reason as the title.
                    Document.SetSectionText(LabelSectionId, BuildLabel(id, ownerType));
                }

                // For links, the title's source text is the link description and the label's
                // source text is not set.
                if (ownerType == Attachment.SourceKind.Link)
                {
                    Document.SetSectionSourceText(TitleSectionId, _brainSession.GetLinkDescription(id));
                    return;
                }

                // For other items, the title's source text is the item's name and the label's
                // source text is a localized string.
                Document.SetSectionSourceText(TitleSectionId, name);
                Document.SetSectionSourceText(LabelSectionId, Localization.GetText(Decode("^xj@_v^(< $s!\u0005\u0006\u001CòËï÷ùÏúÝÙÜ£¥»·\u0086\u008C\u0082", ":îÑ\u0015\u00ADeC7õ?\u0006°\u0002Â"), 0, false));
                return;
            }

            // Reached when the title or the label is hidden.
            Document.SetSectionText(LabelSectionId, _emptySection);
        }

        /// <summary>
        /// Returns the title section text. The name sits between two field delimiters inside header
        /// marks, so GetField(text, 0) gets it back as long as the path prefix holds no delimiter.
        /// An optional path goes before or after the field, as PathDisplay chooses.
        /// </summary>
        public string BuildTitle(Guid id, Attachment.SourceKind ownerType)
        {
            // GetThoughtUrl returns a value only for thoughts with a web location, and it also
            // records the thought as visited.
            string url = GetThoughtUrl(id, ownerType);
            string inlinePath = "";
            string header = "";
            string footer = "";
            if (url != null)
            {
                // Backslashes become forward slashes before the other two replacements, so those
                // replacements see one kind of separator.
                url = url.Replace('\\', '/');
                url = url.Replace(Decode("\u0004", "òð#%\u0007n[®ú#à\\`"), Decode("\u00A0¸£", ""));
                url = url.Replace(Decode("\u0093", ""), Decode("³©\u0095", "þcpÃ[°Å~Æ"));
                // Only one of the three placements is applied. Any other PathDisplay value leaves
                // the path out even when a URL exists.
                if (_notesEditor.PathDisplay == PathPlacement.Inline)
                {
                    inlinePath = Decode("\u0080óò\u009E", "") + url + Decode("", "ù\"ÑÏZ\u00138ºþ");
                }
                else if (_notesEditor.PathDisplay == PathPlacement.Header)
                {
                    header = Decode("`\u0013\u0012~", "J\u001A¸$\t") + url + Decode("\u0093\u0093É¬¨§²ÜÛÜ\u0086Ù,", "Ì\u0015üÑèØÑ") + _paragraphMark + Decode("%", "*ÊËn\u001DÏl");
                }
                else if (_notesEditor.PathDisplay == PathPlacement.Footer)
                {
                    footer = Decode("ßý¸·Ù", "¶öz\u00ADã\u0085r«e\u0082eä") + url + Decode("»»ÑÄÐÏªôãä®ÁÅ", "-Â¦\u0002Ñ\u0089ÂMµäê");
                }
            }

            // The name is read again here instead of being passed in, so the title always uses the
            // session's current name.
            string name = _brainSession.GetName(id, ownerType);
            return header + Decode("µ½", "") + string.Format("{0}{1}{2}{3}{4}{5}{6}", inlinePath, _headerMark, '\uF400', name, '\uF400', _headerMark, footer);
        }

        /// <summary>
        /// Builds header text for the link under the caret and reports a background color through
        /// the out parameter. With no link URI at the caret, it returns null and sets the
        /// background to null.
        /// </summary>
        public string GetLinkHeader(out SKColor? background)
        {
            // Only the link text and URI are used. The other two outputs are discarded.
            Organizer.GetLinkAt(Organizer.Selection.Start, out string linkText, out string linkUri, out _, out _);
            BrainUriType uriType;
            Guid thoughtId = default;
            string path;
            string text;
            Guid brainId = default;
            // A null URI means there is no link at the caret.
            if (linkUri != null)
            {
                // Fills brainId and thoughtId from the URI. The returned type decides between the
                // thought branch and the generic URL branch.
                uriType = BrainUtilities.ParseUri(linkUri, ref brainId, ref thoughtId);
                path = "";
                // Both thought URI kinds get thought colors. They start from the theme defaults,
                // and the thought's own colors replace them when the thought exists and has them
                // set.
                if (uriType == BrainUriType.Thought || uriType == BrainUriType.ThoughtNotes)
                {
                    SKColor foreground = ToSKColor(_brainSession.Workspace.Theme.Colors.ThoughtForeground);
                    SKColor backgroundColor = ToSKColor(_brainSession.Workspace.Theme.Colors.ThoughtBackground);
                    // A missing thought leaves the theme colors in place and uses localized
                    // placeholder text instead of a name.
                    Thought thought = _brainSession.FindThought(thoughtId).Thought;
                    if (thought != null)
                    {
                        _brainSession.GetVisitedThoughts().Touch(thought);
                        foreground = thought.ForegroundColor.HasValue ? ToSKColor(thought.ForegroundColor.Value) : foreground;
                        backgroundColor = thought.BackgroundColor.HasValue ? ToSKColor(thought.BackgroundColor.Value) : backgroundColor;
                    }

                    // The thought background is blended with the notes background (factor about
                    // 0.4) for the inline style. The out background itself is the plain notes
                    // background.
                    backgroundColor = ColorUtil.Blend(backgroundColor, ToSKColor(_brainSession.Workspace.Theme.Colors.NotesBackground), 0.4000000059604645);
                    // Only the thought branch reports a non-null background.
                    background = ToSKColor(_brainSession.Workspace.Theme.Colors.NotesBackground);

                    string style;
                    if (thought != null)
                    {
                        string thoughtUrl = GetThoughtUrl(thoughtId, Attachment.SourceKind.Thought);
                        if (thoughtUrl != null)
                        {
                            thoughtUrl = thoughtUrl.Replace('\\', '/');
                            thoughtUrl = thoughtUrl.Replace(Decode("x", ";$d\u008C\u0087"), Decode("\u0017\rp", "¨\u0004p\u0015Mµ"));
                            thoughtUrl = thoughtUrl.Replace(Decode("\u001B", "ãÎÞ\u00A0\r\u0002\u009Fr\u0018Â\rFË"), Decode("( *", "ò|`=^û×ÁM\u0010+\u0088"));
                            path = string.Concat(Decode("\u0086õè\u0094", "\u001A¾\u000EÀp"), thoughtUrl, Decode("ÐÞvlhc3MIZ])<rglT\u001BVP", ""));
                        }

                        text = thought.Name;
                    }
                    else
                    {
                        // The header stays usable even when the URI names a thought that cannot be
                        // found.
                        text = Localization.GetText(Decode("\u008F¬£¤¿\u0082\u0089Ý¾gzd~pDXZU/\u001C'9(\u0003\u0003\u00067ïóÈúéÍÎ", "Ô·'\u000F¢U"), 0, false);
                    }

                    // The style suffix holds the foreground and the blended background as hex and
                    // is appended to the text.
                    style = string.Concat(new string[]
                    {
                        Decode("", "»\u0084TENpµ\u009A\u0084u6Èý"),
                        ColorConverter.ToHex(foreground),
                        Decode("", "\u00056<,@á#\u0087"),
                        ColorConverter.ToHex(backgroundColor),
                        Decode("ãáõ", "¿\u0001\\¤:G¤")
                    });
                    text += style;
                }
                else
                {
                    // Non-thought links have no background color.
                    background = null;
                    // A temporary URL attachment is built only so the editor's GetAttachmentUri
                    // can work out a display path for this URI.
                    AttachmentItem item = new AttachmentItem(new Attachment(BrainId, thoughtId, Attachment.SourceKind.Thought, linkText, linkUri, 0L, null, AttachmentType.Url, 0d), "");
                    string attachmentPath = GetAttachmentPath(item);
                    if (attachmentPath != null)
                    {
                        attachmentPath = attachmentPath.Replace('\\', '/');
                        attachmentPath = attachmentPath.Replace(Decode("\u0097", ""), Decode("siT", ""));
                        attachmentPath = attachmentPath.Replace(Decode("µ", "¢,\rÀ²HÔ\u0099"), Decode("vnP", ""));
                        path = string.Concat(Decode("<\u007Fv\u001A", "½è'OHú"), attachmentPath, Decode("ÂÌ\u009B\u0093\u0085q!{\u007FHOGB\0uzb)DN", "5\r2m6QÜÒN:"));
                    }

                    // The generic branch shows the raw URI rather than the link text.
                    text = linkUri;
                }

                // A non-empty path picks the wrapper that includes the path. Otherwise only the
                // text is wrapped.
                if (!string.IsNullOrEmpty(path))
                {
                    return string.Concat(new string[] { Decode("¶", "u6ýìÞ\u0088"), path, Decode("Ó", ""), text, Decode("G", "8hH~") });
                }
                return string.Concat(Decode("W", "Vk\u00AD\u0008ït"), text, Decode("§", "Á6\u00ADá\u0004¨Oq"));
            }
            background = null;
            return null;
        }

        /// <summary>
        /// StyleColor gives ARGB as an int. Casting it to uint keeps the bits, and the
        /// SKColor(uint) constructor reads them as 0xAARRGGBB.
        /// </summary>
        private static SKColor ToSKColor(StyleColor color)
        {
            return new SKColor((uint)color.ToArgb());
        }

        /// <summary>
        /// Uses the same field layout as BuildTitle, so GetLabelText can get the label back with
        /// GetField(text, 0).
        /// </summary>
        public string BuildLabel(Guid id, Attachment.SourceKind ownerType)
        {
            string label = _brainSession.GetLabel(id, ownerType);
            // An empty label gives two adjacent delimiters, which read back as an empty field.
            return Decode("DMV\\", "·°\u001Dá\u0084©¤") + string.Format("{0}{1}{2}{3}{4}", _headerMark, '\uF400', label, '\uF400', _headerMark);
        }

        /// <summary>
        /// Rewrites other thoughts' notes so that matching mentions become links to this item. The
        /// work runs on the thread pool, and any exception is logged there instead of reaching the
        /// caller.
        /// </summary>
        private async Task LinkMentionsAsync(Guid id, Attachment.SourceKind ownerType, string text, string linkText)
        {
            await Task.Run(() =>
            {
                try
                {
                    // The search term comes from the static name cache, not from the session.
                    string searchName = NameCache.GetName(id);
                    // Only thought hits count, and the thought itself is excluded so it never
                    // links to itself.
                    List<SearchResult> results = _brainSession.Search(searchName, true, false).Where(result => result.Kind == SearchResultKind.Thought && result.Id != id).ToList();
                    List<SearchResult> cached = SearchCache(searchName).Where(result => result.Id != id).ToList();
                    // Notes-cache hits are added only when their id is not already among the
                    // search results, so a thought is processed once.
                    results.AddRange(cached.Where(result => !results.Any(other => other.Id == result.Id)));
                    // Both inserted strings are escaped, so characters in the names are matched
                    // literally. IgnoreCase lets differently cased mentions match.
                    Regex mentionRegex = new Regex(Decode("C}", "»ÆÒÉ\u0087óÏ") + Regex.Escape(text) + Decode("]US>5FYSP.}\u0012z\0L1/$PÛ§", "É-¶S4") + Regex.Escape(searchName) + Decode("", "\u001Emi¯86#\u0001"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    foreach (SearchResult result in results)
                    {
                        if (result.Searchable.SearchableEntityType == SearchableEntityType.Thought)
                        {
                            Thought thought = _brainSession.FindThought(result.Id).Thought;
                            string notes = _brainSession.ReadNotes(thought.Id, Attachment.SourceKind.Thought, out _, out _, false);
                            // Notes with no match are not written back, so only notes that changed
                            // are saved.
                            MatchCollection matches = mentionRegex.Matches(notes);
                            if (matches != null && matches.Count > 0)
                            {
                                string uri = BrainUtilities.UriPrefix + searchName + "/" + BrainSession.EncodeUriComponent(linkText);
                                string replacement = Decode("ì", "!\u009E°Gµ:M") + linkText + Decode("ï\u0091", "") + uri + Decode("\u0099", "");
                                foreach (Match match in matches)
                                {
                                    // Each match replaces every occurrence of that matched text in
                                    // the notes, not just the one at the match position.
                                    notes = notes.Replace(match.Value, replacement);
                                }
                                // SaveReason.Mention tags the write as this automatic mention
                                // linking.
                                _brainSession.WriteNotes(result.Id, Attachment.SourceKind.Thought, notes, false, SaveReason.Mention);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The exception is logged and not rethrown.
                    Logger.Error(LogMessage.Format(Decode(";ýïöêÕÁÀØ\u009D\u00AD¥ò\u008A\u0094\u0086\u009C\u0081¯aj`zHaAGp*$:+\u000B\t?\u0011\u0015ãäõ\u009Då\u0095Ñ", "üÓ¤\tVg"), new object[] { exception }), 346);
                }
            });
        }

        /// <summary>
        /// Fire-and-forget entry point. It starts LinkMentionsAsync and returns before the notes
        /// are rewritten.
        /// </summary>
        public void LinkMentions(Guid id, Attachment.SourceKind ownerType, string text, string linkText)
        {
            LinkMentionsAsync(id, ownerType, text, linkText);
        }

        /// <summary>
        /// Returns the web address of a thought's location, or null for non-thoughts, empty
        /// locations and non-web locations.
        /// </summary>
        private string GetThoughtUrl(Guid id, Attachment.SourceKind ownerType)
        {
            // Only thoughts have locations, so other owner types return before any lookup.
            if (ownerType != Attachment.SourceKind.Thought)
            {
                return null;
            }

            // Every call records the thought as visited, even when no URL is returned. This can
            // affect sorting by visit order.
            Thought thought = _brainSession.FindThought(id).Thought;
            _brainSession.Workspace.VisitedThoughts.Touch(thought);
            if (!thought.Location.IsEmpty)
            {
                if (thought.Location.Kind == LocationKind.Web)
                {
                    return thought.Location.Address;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the attachments section. It is blanked when attachments are hidden or there are
        /// none, shows a localized error when loading fails, and otherwise holds the built list.
        /// </summary>
        public void ShowAttachments(Guid id, Attachment.SourceKind ownerType)
        {
            // Hidden attachments are checked first, so the session is not queried at all.
            if (!_notesEditor.ShowAttachments)
            {
                Document.SetSectionText(AttachmentsSectionId, _emptySection);
                return;
            }

            // The two boolean arguments are passed the same way in the public text-only builder
            // below.
            Result<List<AttachmentItem>> attachments = _brainSession.GetAttachments(id, ownerType, false, true);
            if (!attachments.IsSuccess())
            {
                Logger.Warn(LogMessage.Format(Decode("", "¨TÖ\u0092·m^bO") + string.Join(Decode("t\u007F", ""), attachments.Errors), Array.Empty<object>()), 374);
                Document.SetSectionText(AttachmentsSectionId, Localization.GetText(Decode("", "\u0080ºa«q»¬\\±"), new string[] { _paragraphMark }));
                return;
            }

            // An empty list gives a blank section rather than a header with no rows.
            if (attachments.Item.Count == 0)
            {
                Document.SetSectionText(AttachmentsSectionId, _emptySection);
                return;
            }

            // The calendar list is cut in place when it has more than MaxCalendarEvents events.
            // The trimmed flag makes the builder add a "shown of total" line.
            bool trimmed = false;
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(item => item.Type == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents)
            {
                TrimCalendarEvents(calendarItem.CalendarEvents);
                trimmed = true;
            }

            // Calls the private overload directly so the result already fetched is reused.
            Document.SetSectionText(AttachmentsSectionId, BuildAttachmentsText(id, ownerType, attachments, trimmed));
        }

        /// <summary>
        /// Returns the same text ShowAttachments would write, without touching the document.
        /// Failures and empty lists give "" and no log entry.
        /// </summary>
        public string BuildAttachmentsText(Guid id, Attachment.SourceKind ownerType)
        {
            // Does the same fetch and trim as ShowAttachments, so both paths produce the same
            // list.
            Result<List<AttachmentItem>> attachments = _brainSession.GetAttachments(id, ownerType, false, true);
            if (!attachments.IsSuccess() || attachments.Item.Count == 0)
            {
                return "";
            }

            bool trimmed = false;
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(item => item.Type == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents)
            {
                TrimCalendarEvents(calendarItem.CalendarEvents);
                trimmed = true;
            }

            return BuildAttachmentsText(id, ownerType, attachments, trimmed);
        }

        /// <summary>
        /// Builds the attachment markup either as a table (UseTable) or as a run of cells. Calendar
        /// items add one row per event, and other items add one cell each, with index marks that
        /// number the file cells.
        /// </summary>
        private string BuildAttachmentsText(Guid id, Attachment.SourceKind ownerType, Result<List<AttachmentItem>> attachments, bool trimmed)
        {
            StringBuilder text = new StringBuilder();
            string title;
            // The cell terminator comes from the editor's ColumnSeparator, so changing that
            // setting changes every cell boundary below.
            string cellEnd = Decode("", "Öï÷Í\u0093\u000Fuâ") + string.Format("{0}", _notesEditor.ColumnSeparator) + Decode("", "Hcé\n)");
            // In table mode the list starts with a header row and title stays empty. In the other
            // mode the localized panel title is emitted first.
            if (_notesEditor.UseTable)
            {
                title = "";
                // With dates, the header row gets three localized column headings. Without dates
                // it gets two.
                if (_notesEditor.ShowDates)
                {
                    text.Append(Decode("ê", "") + Localization.GetText(Decode("·n|jeX@BFV2i\u000F!(\u0002\t\u0019\u0015\u001AèùÚúÏÌ", "\nñ\u0085x¶¨"), 0, false) + Decode("\u000CZS¿¬", "\u0088/WaV4") + Localization.GetText(Decode("ÌæäòíàÈÚÎ®ºá\u0097©\u0090\u008A\u0091\u0091lmabYE_Wt/#'35\u0006\u000E", "Ê[P\u000C·*"), 0, false) + Decode("\u001DEBL]", "") + Localization.GetText(Decode("", "Ó¬ýd®"), 0, false) + Decode("\u009C", "") + string.Format("{0}{1}", _paragraphMark, '\uF403'));
                }
                else
                {
                    text.Append(Decode("Ó", "") + Localization.GetText(Decode("", "%\u001BJ8 ï£Qf\u000F"), 0, false) + Decode("\u0085,%56", "\t|è\u008B®Æýî¹\u0099") + Localization.GetText(Decode("", "Ø!§+r¯æ\u000F»\u0084"), 0, false) + Decode("Ã", "3:ýT\u001C³Ïg$à&¡") + string.Format("{0}{1}", _paragraphMark, '\uF403'));
                }
            }
            else
            {
                // The panel title is stored unescaped in title because the calendar block repeats
                // it.
                title = TextHelper.Unescape(Organizer.GetPanelTitle(PanelKind.Attachments));
                text.Append(title + _paragraphMark + cellEnd);
            }

            // rowCount counts calendar rows as well as files, and it decides whether a separator
            // goes before a file cell. fileIndex counts only non-calendar items.
            int rowCount = 0;
            int fileIndex = 0;
            string ending;
            foreach (AttachmentItem item in attachments.Item)
            {
                LinkTarget target;
                string path = GetAttachmentPath(item);
                // A calendar item expands into one row per event. Every other item becomes a
                // single cell.
                if (item.Type == AttachmentType.CalendarEvents)
                {
                    // Events are listed newest first. This is a sorted copy, so the stored list
                    // keeps its order.
                    List<CalendarEvent> events = item.CalendarEvents.OrderByDescending(calendarEvent => calendarEvent.StartDateTime).ToList();
                    // In the non-table layout the events are framed by a line before them that
                    // repeats the title and a closing line after them.
                    if (!_notesEditor.UseTable)
                    {
                        text.Append(string.Format("{0}", '\uF403') + Decode("¦", "/'ù\\}äRO") + title + Decode("o_WMAB\u001D\u0017>?4\u0001\u0015\u0017\tQ®°±ÜþÒÈ\u009Bï«¤µ«", "Ú#q£ÖÌ\u0082Ï<") + string.Format("{0}{1}", _paragraphMark, '\uF403'));
                    }

                    // totalCount comes from the session's full calendar info, while shownCount is
                    // the already-trimmed list. With 73 events, that gives "50 of 73".
                    if (trimmed)
                    {
                        // Uses the owner id, so it counts that owner's calendar events before
                        // trimming.
                        int totalCount = _brainSession.GetCalendarInfo(id).CalendarEvents.Count;
                        int shownCount = item.CalendarEvents.Count;
                        // The note's text color is the theme text color blended toward the
                        // background color.
                        string color = Decode("9\"blfJH\t\u0019!&<8,_", "*8ßÀhs\u0091+FÂzy6") + string.Format("{0}", ColorUtil.Blend(Organizer.Theme.TextColor, Organizer.Theme.BackgroundColor, 0.4)) + Decode("\u0015SS->|+6\u001C\u0008NC²¬²¾¤", "");
                        text.Append(Decode("å\u008A", "\u008BÎé«ï5l\u009DcÝjØ") + string.Format(Localization.GetText(Decode("", ""), 0, false), shownCount, totalCount) + color + Decode("/", "\u001Efs[Ýû:w\u0081") + _paragraphMark);
                    }

                    // Each event row gets a link to the item's path, a thin space, the escaped
                    // summary, the event's link target and its date range.
                    foreach (CalendarEvent calendarEvent in events)
                    {
                        string dates = DateFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
                        // The target carries the event id, so activating the row opens that event
                        // rather than the calendar item.
                        target = new LinkTarget(LinkKind.CalendarEvent, new object[] { calendarEvent.Id });
                        string link = Decode("î\u008D\u0080Ì", "") + path + Decode("", "ºx4=ÒtY\u0003\u0094");
                        string cell = Decode("Ç", "&Ì \u0089ä¸Õ\ti") + link + _thinSpace + TextHelper.Escape(calendarEvent.Summary, true) + Decode("\u0083Í", "") + string.Format("{0}", target) + Decode("\u008F", "");
                        text.Append(Decode("P\u001D", "=°æ\u0085\u009Cø") + cell + cellEnd + Decode("·", "\u0098¶\u001D_\u0090\tãVk+óæ½=") + dates + cellEnd + Decode("ë", "") + _paragraphMark);
                        rowCount++;
                    }

                    // Closes the calendar block in the non-table layout with the title again.
                    if (!_notesEditor.UseTable)
                    {
                        text.Append(Decode("Î", "È&y\\±,/ð\u009E´¿") + title + _paragraphMark + cellEnd);
                    }
                }
                else
                {
                    // Each non-calendar cell links to the attachment by its item id.
                    target = new LinkTarget(LinkKind.Attachment, new object[] { item.Id });
                    string name = TextHelper.Escape(item.Name, true);
                    string suffix = "";
                    // Only external files and folders get the extra suffix inside the link.
                    if (item.Type == AttachmentType.ExternalFile || item.Type == AttachmentType.ExternalFolder)
                    {
                        suffix = Decode("\u0081®¾ª¤±\u0085\u0092Ï\u009Cy|jdsEG\u001F_)++", "");
                    }

                    string link = Decode("±ÌÃ\u008D", "\r\u0099k~4.") + path + Decode("", "\u008E]\u000E®") + suffix + Decode("Ý(", "");
                    // Table rows start with the file index wrapped in index marks and end with a
                    // paragraph mark. The non-table layout puts the cells one after another in a
                    // single run.
                    if (_notesEditor.UseTable)
                    {
                        string cell = Decode("ÿ", "q1Ò/@5Õ#§çâodËÏ") + link + _thinSpace + name + Decode("æê", "<h´bÑ¥È\u009B\u0013ðs") + string.Format("{0}", target) + Decode("\u001D", "D<ArK");
                        // Size is shown only for types that carry file data: external files,
                        // internal files and notes assets. Other types leave the column empty.
                        string size = item.Attachment.Type == AttachmentType.ExternalFile || item.Attachment.Type == AttachmentType.InternalFile || item.Attachment.Type == AttachmentType.NotesAsset ? _notesEditor.FormatSize(item.Attachment.DataLength) : "";
                        if (_notesEditor.ShowDates)
                        {
                            DateTime? modified = null;
                            // Only internal and external files have a modification date. Other
                            // types leave the date column empty.
                            if (item.Attachment.Type == AttachmentType.InternalFile || item.Attachment.Type == AttachmentType.ExternalFile)
                            {
                                modified = item.Attachment.FileModificationDateTime;
                            }

                            // The modification time is converted to local time before formatting.
                            string date = modified.HasValue ? BrainUtilities.FormatDate(modified.Value.ToLocalTime(), false) : "";
                            text.Append(Decode("æ\u008F", "2JB.V\t}") + string.Format("{0}{1}{2}{3}{4}", _indexMark, fileIndex, _indexMark, cell, cellEnd) + Decode("\u009D", "ï0wJ¿å^M") + date + cellEnd + Decode("Ù", "") + size + cellEnd + Decode("\u0006", "_\u0098n\u0014jXÕá(ñâ&\u0003") + _paragraphMark);
                        }
                        else
                        {
                            text.Append(Decode("\u0099æ", "¡.\u009B(ól") + string.Format("{0}{1}{2}{3}{4}", _indexMark, fileIndex, _indexMark, cell, cellEnd) + Decode("Ó", "\u000B7f\u0007òÍ\u0092[") + size + cellEnd + Decode("}", "y\u0012+Jº¹¶\u0081ao") + _paragraphMark);
                        }
                    }
                    else
                    {
                        // The first file cell gets a leading index mark with 0.
                        if (fileIndex == 0)
                        {
                            text.Append(string.Format("{0}{1}{2}", _indexMark, fileIndex, _indexMark));
                        }

                        // No-break spaces keep a multi-word name from wrapping inside its cell.
                        name = name.Replace(' ', '\u00A0');
                        string cell = Decode("\u0003", "") + link + _thinSpace + name + Decode("Ò¾", "¼Æh£\u0099\u0096ð") + string.Format("{0}", target) + Decode("\u0082", "Pçí\u0085)");
                        // A separator goes before every cell except when nothing was written yet,
                        // and calendar rows count here.
                        if (rowCount > 0)
                        {
                            text.Append(Decode("ô", "\u001D\u008CLÞe»«ó¼"));
                        }
                        // Every cell is followed by the next index. With two files the run is mark
                        // 0, cell 0, mark 1, separator, cell 1, mark 2.
                        text.Append(cell + Decode("Ô", "Ap\u008B·ñ") + string.Format("{0}{1}{2}", _indexMark, fileIndex + 1, _indexMark));
                    }

                    // Both counters move only for file items, so the next index mark always
                    // follows the number of file cells already written.
                    rowCount++;
                    fileIndex++;
                }
            }

            // The default ending is one fixed piece plus a paragraph mark.
            ending = Decode("e", "N\tj\u00ADÛ¦ÇNäË") + _paragraphMark;
            if (_notesEditor.UseTable)
            {
                // In table mode the ending also carries the final fileIndex, which is the total
                // number of file rows.
                ending = Decode("Ì", "/ä\u000F£\u0086H") + string.Format("{0}{1}{2}{3}", _indexMark, fileIndex, _indexMark, _paragraphMark);
            }
            // Trim removes surrounding whitespace from the built text before the ending is
            // appended.
            return text.ToString().Trim() + ending;
        }

        /// <summary>
        /// Keeps the newest MaxCalendarEvents events, changing the list in place. Callers only call
        /// it when the count is above the limit, because a smaller list would give a negative
        /// RemoveRange count.
        /// </summary>
        private void TrimCalendarEvents(List<CalendarEvent> events)
        {
            if (events == null)
            {
                return;
            }

            // Orders by StartDateTime, newest first.
            events.Sort((first, second) => first.StartDateTime < second.StartDateTime ? 1 : (first.StartDateTime > second.StartDateTime ? -1 : 0));
            // For example, 73 events give an excess of 23, and indices 50 through 72 (the oldest)
            // are removed.
            int excess = events.Count - MaxCalendarEvents;
            events.RemoveRange(MaxCalendarEvents, excess);
        }

        /// <summary>
        /// Delegates to the editor, so path format and scheme are the editor's.
        /// </summary>
        private string GetAttachmentPath(AttachmentItem item)
        {
            return _notesEditor.GetAttachmentUri(item);
        }

        /// <summary>
        /// Only clears the populated flag. SaveFoldState then ignores the document until
        /// RestoreFoldState runs again, and the stored flags are kept.
        /// </summary>
        public void ResetFoldState(Guid id, Attachment.SourceKind ownerType)
        {
            _sectionsPopulated = false;
        }

        /// <summary>
        /// Joins the raw text of the four relatives-area sections, in the order they appear, with a
        /// one-character separator. The spacer section is not included.
        /// </summary>
        public string GetRelativesText()
        {
            return string.Join(Decode("\u0083", ""), new string[]
            {
                Document.GetSectionText(RelativesTitleSectionId),
                Document.GetSectionText(RelativesSectionId),
                Document.GetSectionText(BacklinksSectionId),
                Document.GetSectionText(MentionsSectionId)
            });
        }

        /// <summary>
        /// Fills the relatives area for a thought and starts the backlinks and mentions chain. With
        /// runInBackground false, it waits for the whole chain before writing the relatives list.
        /// With it true, it writes the list at once while the chain runs.
        /// </summary>
        public async Task ShowRelativesAsync(Guid id, Attachment.SourceKind ownerType, bool keepExisting, bool runInBackground)
        {
            RelativesData relatives = null;
            RelativesResult result = null;
            // Only thoughts have relatives. For any other owner type, relatives stays null and the
            // area is blanked.
            if (ownerType == Attachment.SourceKind.Thought)
            {
                result = _brainSession.GetRelatives(id, _notesEditor.RelativesDepth, false);
                if (result.IsSuccess())
                {
                    relatives = result.Data;
                }
            }

            // The area is blanked when no relatives are available or when all three parts are
            // switched off.
            if (relatives == null || !_notesEditor.ShowRelatives && !_notesEditor.ShowBacklinks && !_notesEditor.ShowMentions)
            {
                Document.SetSectionText(SpacerSectionId, _emptySection);
                Document.SetSectionText(RelativesTitleSectionId, _emptySection);
                Document.SetSectionText(RelativesSectionId, _emptySection);
                Document.SetSectionText(BacklinksSectionId, _emptySection);
                Document.SetSectionText(MentionsSectionId, _emptySection);
                return;
            }

            // The title line uses the display name, which falls back to the link description for
            // unnamed links, escaped without the second escape option.
            string title = _paragraphMark + Decode("`R[\\¦", "") + TextHelper.Escape(GetDisplayName(id, ownerType), false) + _paragraphMark;
            Document.SetSectionText(RelativesTitleSectionId, title);
            // With ShowRelatives off, only the backlinks and mentions chain runs, and the
            // relatives list is blanked.
            if (_notesEditor.ShowRelatives)
            {
                StringBuilder relativesText = new StringBuilder();
                // Each group is sorted in place with the editor's sort order before any line is
                // written.
                SortThoughts(relatives.Parents, _notesEditor.SortOrder);
                SortThoughts(relatives.Siblings, _notesEditor.SortOrder);
                SortThoughts(relatives.Children, _notesEditor.SortOrder);
                SortThoughts(relatives.Jumps, _notesEditor.SortOrder);
                // The count covers all four groups, but children are listed only under a parent
                // they are linked to.
                int total = relatives.Parents.Count + relatives.Jumps.Count + relatives.Siblings.Count + relatives.Children.Count;
                relativesText.Append(Decode("@IR[_", "\u00828t4ø`¿") + total.ToString(Decode("Ù®", "KÃ\u001DkÑ")) + Decode("\u0095", "W¤Udv") + Localization.GetText(Decode("", ""), 0, false) + _paragraphMark);
                Task backlinksTask;
                // With no relatives at all, only the count line is written and no group
                // separators.
                if (total != 0)
                {
                    // needsSeparator stays true after each printed group, so a separator goes
                    // between groups and one more at the end.
                    bool needsSeparator = true;
                    foreach (Thought parent in relatives.Parents)
                    {
                        if (needsSeparator)
                        {
                            relativesText.Append(Decode("t¨¡¾", "") + _paragraphMark);
                            needsSeparator = false;
                        }

                        relativesText.Append(Decode("ßüÃÊⅠØ \\", "á\u008E#B\u009F") + TextHelper.Escape(parent.Name, true) + Decode("O1", "?ïº(") + GetThoughtPath(parent) + Decode("M", "Vát·\u0089\rï°ìÕ\u0017") + _paragraphMark);
                        // This is lazy, so it is evaluated again for each link the count below
                        // checks.
                        IEnumerable<Guid> childIds = relatives.Children.Select(child => child.Id);
                        // Counts links from this parent (side A) to any listed child (side B).
                        int linkedChildCount = relatives.Links.Count(link => link.ThoughtIdA == parent.Id && childIds.Contains(link.ThoughtIdB));
                        if (linkedChildCount > 0)
                        {
                            // Up to 20 linked children are listed by name with their paths. Above
                            // that, one line shows only the count, so a parent with 25 linked
                            // children gives a single line with 25.
                            if (linkedChildCount <= 20)
                            {
                                foreach (Thought child in relatives.Children)
                                {
                                    if (relatives.Links.Any(link => link.ThoughtIdA == parent.Id && link.ThoughtIdB == child.Id))
                                    {
                                        relativesText.Append(Decode("", "å=\u0003fþé(^Mz") + TextHelper.Escape(child.Name, true) + Decode("Ü\u00A0", "bîOàT\u009E\u001A|") + GetThoughtPath(child) + Decode("D", "`9þÔ\u00ADUS+\u0088ð!") + _paragraphMark);
                                    }
                                }
                            }
                            else
                            {
                                relativesText.Append(Decode("¬»", "IÛ¼ªOG\rè\u009E") + string.Format("{0}", linkedChildCount) + Decode("\u009D", "Ál\u007F\u0010þ¹") + Localization.GetText(Decode("åÝÍ¥´\u008B±µ\u0097\u0085\u0083ÖSnlyuMMB", "<µ?z"), 0, false) + Decode("³", "\u0099Ë\u0091£[ãnº×"));
                            }
                        }

                        // Set after each parent, so the next group or the final separator starts
                        // with a separator line.
                        needsSeparator = true;
                    }

                    // Jumps, then siblings, follow the same pattern: one separator before the
                    // group, then one line per thought with its escaped name and path.
                    if (relatives.Jumps.Count > 0)
                    {
                        if (needsSeparator)
                        {
                            relativesText.Append(Decode("", "£Û\u001Fûý\u0092") + _paragraphMark);
                            needsSeparator = false;
                        }

                        foreach (Thought jump in relatives.Jumps)
                        {
                            relativesText.Append(Decode("'\u0014\u001B⇒i\u000B", "") + TextHelper.Escape(jump.Name, true) + Decode("\u0016z", "¨pþ3") + GetThoughtPath(jump) + Decode("£", "\u0011!gð\u001DRW") + _paragraphMark);
                            needsSeparator = true;
                        }
                    }

                    // The sibling group is added only if it has members, so an empty group adds no
                    // separator.
                    if (relatives.Siblings.Count > 0)
                    {
                        if (needsSeparator)
                        {
                            relativesText.Append(Decode("8\u0014mj", "") + _paragraphMark);
                            needsSeparator = false;
                        }

                        foreach (Thought sibling in relatives.Siblings)
                        {
                            relativesText.Append(Decode("ö$+2↊\0\u0007u", "]+¹º\u0096dÏZo") + TextHelper.Escape(sibling.Name, true) + Decode("z\u0006", "") + GetThoughtPath(sibling) + Decode("\u0092", "ü.3]¤ÌD\u0083p\t") + _paragraphMark);
                            needsSeparator = true;
                        }
                    }

                    // The closing separator is written only when something was printed since the
                    // last one.
                    if (needsSeparator)
                    {
                        relativesText.Append(Decode(":\u001A\u0013h", "üa\u0010Á") + _paragraphMark);
                        needsSeparator = false;
                    }
                }

                // ShowBacklinksAsync runs synchronously until its first await, so any blanking
                // below happens before background results are written.
                backlinksTask = ShowBacklinksAsync(id, ownerType, relatives, runInBackground);
                // In foreground mode the full backlinks and mentions chain finishes before the
                // relatives list is written.
                if (!runInBackground)
                {
                    await backlinksTask;
                }
                else if (!keepExisting)
                {
                    // In background mode without keepExisting, old backlinks and mentions are
                    // blanked now, and the running task refills them later. With keepExisting, the
                    // old text stays visible until then.
                    Document.SetSectionText(BacklinksSectionId, _emptySection);
                    Document.SetSectionText(MentionsSectionId, _emptySection);
                }

                // The relatives list is written after the backlinks handling in both modes.
                Document.SetSectionText(RelativesSectionId, relativesText.ToString());
            }
            else
            {
                // Same backlinks handling as above, used when the relatives list is hidden.
                Task backlinksTask = ShowBacklinksAsync(id, ownerType, relatives, runInBackground);
                if (!runInBackground)
                {
                    await backlinksTask;
                }
                else if (!keepExisting)
                {
                    Document.SetSectionText(BacklinksSectionId, _emptySection);
                    Document.SetSectionText(MentionsSectionId, _emptySection);
                }

                Document.SetSectionText(RelativesSectionId, _emptySection);
            }

            // The spacer is filled last, once the area has content.
            Document.SetSectionText(SpacerSectionId, _paragraphMark + Decode("G", "") + _paragraphMark);
        }

        /// <summary>
        /// Sorts in place. The comparer is built with the editor's SortOrder, and its Order is then
        /// set to the sortOrder argument, so the argument decides the order.
        /// </summary>
        private void SortThoughts(List<Thought> thoughts, SortOrder sortOrder)
        {
            // Visit history and the session's sort culture go to the comparer, so orders that use
            // either depend on session state.
            ThoughtComparer comparer = new ThoughtComparer(_notesEditor.SortOrder, _brainSession.GetVisitedThoughts(), _brainSession.Options.SortCulture);
            comparer.Order = sortOrder;
            thoughts.Sort(comparer.GetComparison());
        }

        /// <summary>
        /// Returns the fold state of the line at start + lineOffset in a section, or null when the
        /// section spans one line or that line is not valid.
        /// </summary>
        public bool? IsSectionFolded(Guid sectionId, int lineOffset = 0)
        {
            Document.GetSectionRange(sectionId, false, out TextPosition start, out TextPosition end);
            // A single-line section has nothing to fold, so there is no state to report.
            if (end.Line == start.Line)
            {
                return null;
            }

            int line = start.Line + lineOffset;
            if (!Document.IsValidLine(line))
            {
                return null;
            }

            return Organizer.IsFolded(line);
        }

        /// <summary>
        /// Folds the line at start + lineOffset, except when it is already folded.
        /// </summary>
        public void FoldSection(Guid sectionId, int lineOffset = 0)
        {
            // Uses the range variant with the flag set to true, while IsSectionFolded uses false,
            // so the two can resolve different start lines.
            Document.GetSectionRange(sectionId, true, out TextPosition start, out _);
            int line = start.Line + lineOffset;
            // The check leaves an already folded line as it is instead of calling Fold on it
            // again.
            if (!Organizer.IsFolded(line))
            {
                Organizer.Fold(line, false);
            }
        }

        /// <summary>
        /// Returns the item's name. Only links with an empty name fall back to their description.
        /// </summary>
        public string GetDisplayName(Guid id, Attachment.SourceKind ownerType)
        {
            string name = _brainSession.GetName(id, ownerType);
            if (ownerType == Attachment.SourceKind.Link && name.Length == 0)
            {
                name = _brainSession.GetLinkDescription(id);
            }
            return name;
        }

        /// <summary>
        /// Lists other thoughts whose notes contain this thought's name, one paragraph per matching
        /// line. It records every hit in knownLocations, so the mentions pass skips those lines,
        /// and then starts ShowMentionsAsync.
        /// </summary>
        private async Task ShowBacklinksAsync(Guid id, Attachment.SourceKind ownerType, RelativesData relatives, bool runInBackground)
        {
            // When backlinks are off, mentions still run with an empty location list, but only if
            // the editor still shows this id. Otherwise the chain stops here and fold state is not
            // restored.
            if (!_notesEditor.ShowBacklinks)
            {
                if (_notesEditor.CurrentThoughtId == id)
                {
                    Document.SetSectionText(BacklinksSectionId, _emptySection);
                    Task mentionsTask = ShowMentionsAsync(id, ownerType, relatives, new List<MentionLocation>());
                    if (!runInBackground)
                    {
                        await mentionsTask;
                    }
                }
                else
                {
                    Logger.Debug(LogMessage.Format(Decode("\u000257\u000F\u0015\u0007\u001B\u001B£øôëêÊÙÇ\u009B¤¦¢÷¼\u0084\u008F\u0098\u0096kg{d>\u0008\u000C@U4:,3}\u000C\n\u0001YãïïûûÆÎ", ""), Array.Empty<object>()), 700);
                }
                return;
            }

            // The name comes from the static name cache. It is used for the final line matching,
            // while the search may use a changed copy.
            string name = NameCache.GetName(id);
            string searchText = name;
            // With IgnorePrefixes, every occurrence of one character is removed from the search
            // text. Otherwise only a single leading occurrence of a character is dropped.
            if (_notesEditor.IgnorePrefixes)
            {
                searchText = searchText.Replace(Decode("ä", "\u008FC»;\u0093fl÷"), "");
            }
            else if (searchText.StartsWith(Decode("ð", "")))
            {
                searchText = searchText.Substring(1);
            }

            // Both are filled inside the Task.Run below and read after the await, so they are
            // built off the caller's thread.
            StringBuilder backlinksText = new StringBuilder();
            List<MentionLocation> knownLocations = new List<MentionLocation>();
            await Task.Run(() =>
            {
                try
                {
                    // Only thought hits other than this thought are kept from the session search.
                    List<SearchResult> results = _brainSession.Search(searchText, true, false).Where(result => result.Kind == SearchResultKind.Thought && result.Id != id).ToList();
                    // The cache is searched with the unchanged name, not the search text.
                    List<SearchResult> cached = SearchCache(name);
                    results.AddRange(cached.Where(result => !results.Any(other => other.Id == result.Id)));
                    List<Thought> thoughts = new List<Thought>();
                    int matchCount;
                    foreach (SearchResult result in results)
                    {
                        if (result.Searchable.SearchableEntityType == SearchableEntityType.Thought)
                        {
                            Thought thought = _brainSession.FindThought(result.Id).Thought;
                            // The same thought can come from both sources, so it is skipped if
                            // already listed.
                            if (!thoughts.Contains(thought))
                            {
                                // When HideRestrictedThoughts is set, thoughts whose ACType is 1
                                // are left out.
                                if (thought.ACType != 1 || !_notesEditor.HideRestrictedThoughts)
                                {
                                    thoughts.Add(thought);
                                }
                            }
                        }
                    }

                    // Sorting happens before scanning, so backlinks appear in the editor's sort
                    // order.
                    SortThoughts(thoughts, _notesEditor.SortOrder);
                    matchCount = 0;
                    foreach (Thought thought in thoughts)
                    {
                        int thoughtMatches = 0;
                        string notes = _brainSession.ReadNotes(thought.Id, Attachment.SourceKind.Thought, out _, out _, false);
                        // Each thought's notes are loaded into a fresh, separate NoteDocument, so
                        // lines and paragraphs can be read without touching the editor's document.
                        NoteDocument document = new NoteDocument(DocumentKind.Notes, false);
                        document.SetSectionText(document.RootSectionId, notes);
                        for (int line = 0; line < document.LineCount; line++)
                        {
                            // Plain ordinal, case-sensitive substring test against the full cached
                            // name. Every matching line counts, and there is no per-thought cap.
                            if (document.GetLineText(line).Contains(name))
                            {
                                // The first match of a thought writes a header line with its
                                // escaped name and path.
                                if (thoughtMatches == 0)
                                {
                                    backlinksText.Append(Decode("", "") + TextHelper.Escape(thought.Name, true) + Decode("ê\u0096", "¡\u009Dm\u000BI\u00A0{") + GetThoughtPath(thought) + Decode("«", "ë¨\u0090]") + _softBreak);
                                }

                                // Takes the paragraph around the matching line. The mentions pass
                                // uses the same call with the third argument set to false.
                                string paragraph = document.GetParagraph(line, 1, true, true);
                                // Leading lines already present in the output are dropped, so
                                // overlapping paragraphs from nearby lines are not shown twice.
                                paragraph = RemoveDuplicateLines(paragraph, backlinksText);
                                backlinksText.Append(Decode("ö", "Æ\u0099QK") + paragraph);
                                // The line number is relative to the fresh document, which is what
                                // the mentions pass compares against.
                                knownLocations.Add(new MentionLocation(thought.Id, line));
                                thoughtMatches++;
                                matchCount++;
                            }
                        }
                    }

                    // The count header is inserted at the front once the total is known.
                    backlinksText.Insert(0, Decode("", "<w-¼H\u000EæX\u0016Y") + matchCount.ToString(Decode("\u0093Ô", "iÜ¥ñ~/UH\u00869\u0081")) + Decode("n", ";{'p\u0092\u008EWë;") + Localization.GetText(Decode("", "µïC\u0003\t\u0013I¾Ã2"), 0, false) + _paragraphMark);
                }
                catch (Exception exception)
                {
                    ILogger logger = Logger;
                    string message = Decode("ÒæÆÉÃÎ¨§¡ö®\u0081\u008A\u0080\u009Aiaaq=BD@\u0019\"&->0\n\u0004\u001A\u000BE¦", "");
                    string details = exception?.ToString();
                    logger.Warn(LogMessage.Format(message + details, Array.Empty<object>()), 784);
                }
            });

            // By the time the background work finishes, the editor may show a different thought.
            // The results are written only if it still shows this id, and otherwise they are
            // dropped with a debug log.
            if (_notesEditor.CurrentThoughtId == id)
            {
                Document.SetSectionText(BacklinksSectionId, backlinksText.ToString());
                Task mentionsTask = ShowMentionsAsync(id, ownerType, relatives, knownLocations);
                if (!runInBackground)
                {
                    await mentionsTask;
                }
            }
            else
            {
                Logger.Debug(LogMessage.Format(Decode("", ""), Array.Empty<object>()), 795);
            }
        }

        /// <summary>
        /// Finds notes that mention this thought by name, or by its comma parts when
        /// SplitNamesOnComma is set, leaving out lines already shown as backlinks. Each hit is
        /// shown as a paragraph, with the match turned into a link unless it falls inside a tag or
        /// code span, and the method ends by restoring fold state.
        /// </summary>
        private async Task ShowMentionsAsync(Guid id, Attachment.SourceKind ownerType, RelativesData relatives, List<MentionLocation> knownLocations)
        {
            // When mentions are off, the section is blanked and fold state restored, but only if
            // this id is still current.
            if (!_notesEditor.ShowMentions)
            {
                if (_notesEditor.CurrentThoughtId == id)
                {
                    Document.SetSectionText(MentionsSectionId, _emptySection);
                    RestoreFoldState();
                }
                else
                {
                    Logger.Debug(LogMessage.Format(Decode("Lk}uSAAQ\u001D6.!,\u000C\u0013\u001DU\u001Aìø±õúÈÙÝÔ¬ºðúþ\u0096\u0083\u0086\u0088al0\u007F\u007FV\u000CPR &(39", "\u009DíÆ²¿\u0099"), Array.Empty<object>()), 809);
                }
                return;
            }

            StringBuilder mentionsText = new StringBuilder();
            await Task.Run(() =>
            {
                try
                {
                    int matchCount = 0;
                    string name = relatives.Thought.Name;
                    // The full name is always the first candidate. With comma splitting on, parts
                    // that are not parent names are added as well.
                    List<string> names = new List<string>();
                    names.Add(name);
                    // For example, "Paris, France" with a parent named "France" gives the
                    // candidates "Paris, France" and "Paris": " France" trims to a parent name and
                    // is skipped.
                    if (_notesEditor.SplitNamesOnComma)
                    {
                        string[] parts = name.Split(new char[] { ',' });
                        if (parts.Length > 1)
                        {
                            // Parent names are split on commas too, so a part matches a parent's
                            // part as well as a whole parent name.
                            HashSet<string> parentNames = new HashSet<string>();
                            foreach (Thought parent in relatives.Parents)
                            {
                                foreach (string parentName in parent.Name.Split(new char[] { ',' }))
                                {
                                    parentNames.Add(parentName.Trim());
                                }
                            }

                            foreach (string part in parts)
                            {
                                string trimmedPart = part.Trim();
                                string normalizedPart = BrainUtilities.NormalizeName(trimmedPart, out _);
                                // A part is left out if either its trimmed or its normalized form
                                // is a parent name.
                                if (!parentNames.Contains(trimmedPart) && !parentNames.Contains(normalizedPart))
                                {
                                    names.Add(trimmedPart);
                                }
                            }
                        }
                    }

                    // Builds one alternation over all candidates, each allowing its trimmed or its
                    // normalized form.
                    StringBuilder pattern = new StringBuilder();
                    pattern.Append(Decode("ä", "\u008F|þÁÙ|\u000B"));
                    foreach (string candidate in names)
                    {
                        string trimmed = candidate.Trim();
                        string normalized = BrainUtilities.NormalizeName(trimmed, out _);
                        // The opening piece is a single character, so a length above 1 means an
                        // alternative is already present and a separator is needed.
                        if (pattern.Length > 1)
                        {
                            pattern.Append(Decode("Ú", "1m\u0093tC\u00116Î~\u000C'\u0011²"));
                        }
                        pattern.Append(Decode("³\u0094", "") + Regex.Escape(trimmed) + Decode("îÛ¼\u009B¬", "\u0006(Í¶\\o³f") + Regex.Escape(normalized) + Decode("J\u007F", "\u001Dnê\u009Fu\\"));
                    }
                    pattern.Append(Decode("W", "¼s3\u001B?ÕÏ.^"));
                    Regex mentionRegex = new Regex(pattern.ToString(), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    // Guards the scan below against the same id being processed twice.
                    HashSet<Guid> visited = new HashSet<Guid>();
                    List<Thought> thoughts = new List<Thought>();
                    // Each candidate of at least two characters is searched separately, and hits
                    // are merged without duplicates.
                    foreach (string candidate in names)
                    {
                        string trimmed = candidate.Trim();
                        // Candidates shorter than two characters are not searched, though they
                        // stay in the regex.
                        if (trimmed.Length >= 2)
                        {
                            BrainUtilities.NormalizeName(trimmed, out string plainName);
                            string query = Decode("÷", "") + plainName + Decode("ý", "µ\u0098PAÍØ±");
                            // The session search uses the plain form that NormalizeName returns,
                            // wrapped in fixed characters. The cache search uses the plain form
                            // unwrapped.
                            List<SearchResult> results = _brainSession.Search(query, true, false).Where(result => result.Kind == SearchResultKind.Thought && result.Id != id).ToList();
                            List<SearchResult> cached = SearchCache(plainName).Where(result => result.Id != id).ToList();
                            results.AddRange(cached.Where(result => !results.Any(other => other.Id == result.Id)));
                            foreach (SearchResult result in results)
                            {
                                if (result.Searchable.SearchableEntityType == SearchableEntityType.Thought)
                                {
                                    Thought thought = _brainSession.FindThought(result.Id).Thought;
                                    if (!thoughts.Contains(thought))
                                    {
                                        if (thought.ACType != 1 || !_notesEditor.HideRestrictedThoughts)
                                        {
                                            thoughts.Add(thought);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    SortThoughts(thoughts, _notesEditor.SortOrder);
                    foreach (Thought thought in thoughts)
                    {
                        // A thought already handled is skipped, even if it was found through more
                        // than one candidate.
                        if (visited.Contains(thought.Id))
                        {
                            continue;
                        }

                        visited.Add(thought.Id);
                        int thoughtMatches = 0;
                        // The notes' modification time goes into each link target, so a link can
                        // be tied to the version of the notes it was built from.
                        string notes = _brainSession.ReadNotes(thought.Id, Attachment.SourceKind.Thought, out _, out DateTime modified, false);
                        NoteDocument document = new NoteDocument(DocumentKind.Notes, false);
                        document.SetSectionText(document.RootSectionId, notes);
                        document.GetSectionRange(document.RootSectionId, false, out TextPosition start, out TextPosition end);
                        // Scans the root section's lines in order and stops early once
                        // MaxMatchesPerThought paragraphs have been taken from this thought.
                        int line = start.Line;
                        while (line <= end.Line && thoughtMatches < MaxMatchesPerThought)
                        {
                            string lineText = document.GetLineText(line);
                            // Lines containing a fixed marker string are skipped entirely.
                            if (!lineText.Contains(Decode("4X\u0013\u001Fñí©óÌÉÈÓ\u0092", "\u000EÂ\u008E\n²\tÅéH&d")))
                            {
                                // Long lines are cut to MaxLineLength before matching.
                                if (lineText.Length > MaxLineLength)
                                {
                                    lineText = lineText.Remove(MaxLineLength);
                                }

                                // This first match is only a cheap test on the raw line. Its Index
                                // is kept as matchIndex for the link target.
                                Match match = mentionRegex.Match(lineText);
                                if (match.Success)
                                {
                                    int matchIndex = match.Index;
                                    int currentLine = line;
                                    // Lines already shown as backlinks for the same thought and
                                    // line are skipped, so a mention is not listed twice.
                                    if (!knownLocations.Any(location => location.ThoughtId == thought.Id && location.Line == currentLine))
                                    {
                                        // The paragraph is taken with the third argument set to
                                        // false, and lines already in the output are removed.
                                        string paragraph = document.GetParagraph(line, 1, false, true);
                                        paragraph = RemoveDuplicateLines(paragraph, mentionsText);
                                        // LastIndexOf returns -1 when the separator is absent, so
                                        // lastLineStart is then 0 and the whole paragraph is
                                        // processed. Otherwise it points just past the last
                                        // separator.
                                        int lastLineStart = paragraph.LastIndexOf(Decode("Ð", "")) + 1;
                                        string stripped = paragraph;
                                        // Tags, inline tags and hidden markup are stripped from
                                        // lastLineStart onward, so the mention regex sees the last
                                        // line without markup.
                                        stripped = TagReplacer.ReplaceTags(stripped, tag => "", -1, lastLineStart);
                                        stripped = TextHelper.InlineTagRegex.Replace(stripped, "", -1, lastLineStart);
                                        bool hadHiddenMarkup = false;
                                        // The hidden-markup matches are collected before removal
                                        // so they can be put back once the match succeeds.
                                        MatchCollection hiddenMarkup = HiddenMarkupRegex.Matches(stripped);
                                        string withoutHidden = HiddenMarkupRegex.Replace(stripped, "", -1, lastLineStart);
                                        hadHiddenMarkup = withoutHidden != stripped;
                                        stripped = withoutHidden;
                                        // The match is repeated on the stripped text from
                                        // lastLineStart, so a name that only appeared inside
                                        // markup does not count.
                                        match = mentionRegex.Match(stripped, lastLineStart);
                                        if (match.Success)
                                        {
                                            paragraph = stripped;
                                            match = mentionRegex.Match(paragraph, lastLineStart);
                                            if (match.Success)
                                            {
                                                if (thoughtMatches == 0)
                                                {
                                                    mentionsText.Append(Decode("\u0005<=\u007F", "") + TextHelper.Escape(thought.Name, true) + Decode("Ð¼", "ó\u0004+jn\u0099") + GetThoughtPath(thought) + Decode("Õ", "Mägc@") + _softBreak);
                                                }

                                                bool canLink;
                                                if (hadHiddenMarkup)
                                                {
                                                    // Each removed hidden-markup match is inserted again
                                                    // at its recorded index, in order.
                                                    foreach (Match hidden in hiddenMarkup)
                                                    {
                                                        paragraph = paragraph.Insert(hidden.Index, hidden.Value);
                                                    }
                                                }

                                                canLink = true;
                                                // A match that starts inside a tag, or right at its
                                                // end, is shown but not linked.
                                                foreach (Markup.Tag tag in TagParser.GetTags(paragraph))
                                                {
                                                    if (tag.Start <= match.Index && tag.Start + tag.Length >= match.Index)
                                                    {
                                                        canLink = false;
                                                    }
                                                }

                                                // A match at a code span position is also left
                                                // unlinked.
                                                if (TextHelper.FindCodeSpans(paragraph).Contains(match.Index))
                                                {
                                                    canLink = false;
                                                }

                                                if (canLink)
                                                {
                                                    // The target records the owner id, the notes'
                                                    // thought id, the line relative to the root start,
                                                    // the raw-line match index and length, and the
                                                    // notes' modified ticks.
                                                    LinkTarget target = new LinkTarget(LinkKind.Mention, new object[] { id, thought.Id, line - start.Line, matchIndex, match.Length, modified.Ticks });
                                                    // The closing part is inserted first, so match.Index
                                                    // still points at the start of the match when the
                                                    // opening part goes in.
                                                    string linked = paragraph.Insert(match.Index + match.Length, Decode("¼À", "óÆâD") + string.Format("{0}", target) + Decode("±", "oNay\u0007>KÏq") + string.Format("{0}", '\uF404'));
                                                    linked = linked.Insert(match.Index, string.Format("{0}", '\uF404') + Decode("\u0081", "wyå\u0004áUÄ\u0004"));
                                                    mentionsText.Append(Decode("L", "N`³ãi,\u0095") + linked + _softBreak);
                                                }
                                                else
                                                {
                                                    mentionsText.Append(Decode("H", "Í¾\u008A+´") + paragraph + _softBreak);
                                                }

                                                // Counted only when a paragraph was appended. Lines
                                                // rejected above do not count toward the per-thought
                                                // cap.
                                                matchCount++;
                                                thoughtMatches++;
                                            }
                                        }
                                    }
                                }
                            }

                            line++;
                        }
                    }

                    // The total goes in front once the scan ends. After an exception it is never
                    // inserted, and whatever text was built is still written.
                    mentionsText.Insert(0, Decode("õþÇÈÒ", "5ÒzT®\u0098\u0080É(B÷") + matchCount.ToString(Decode("d\u0001", "¶n2Ò¶\u0006ßMyÁ%\u001F")) + Decode("e", "\u008Fû$\u0095\u000B") + Localization.GetText(Decode("", "\u0088N\u0008R\tÖX"), 0, false) + _paragraphMark);
                }
                catch (Exception exception)
                {
                    ILogger logger = Logger;
                    string message = Decode("", "");
                    string details = exception?.ToString();
                    logger.Warn(LogMessage.Format(message + details, Array.Empty<object>()), 1034);
                }
            });

            // As with backlinks, results for a thought the editor no longer shows are dropped.
            // When written, fold state is restored, which also marks the sections as populated.
            if (_notesEditor.CurrentThoughtId == id)
            {
                Document.SetSectionText(MentionsSectionId, mentionsText.ToString());
                RestoreFoldState();
            }
            else
            {
                Logger.Debug(LogMessage.Format(Decode("¯\u008A\u009A\u0094qc\u007F\u007F?THGN.=#w8\n\u001ES\u0017äæûÿòÊØ\u0092\u0094à´¡\u00A0®\u0080\u008FÑ\u0090at.vtBDV][", "\u009Fb,¸T\u0088Ê£"), Array.Empty<object>()), 1045);
            }
        }

        /// <summary>
        /// Drops the leading lines of text that already appear, in order, as whole lines in
        /// existing, and keeps everything from the first line that does not. The last line is
        /// always kept. For example, existing "A\nB\n" and text "A\nB\nC" give "C".
        /// </summary>
        public static string RemoveDuplicateLines(string text, StringBuilder existing)
        {
            // Lines are split on '\n' only.
            string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.None);
            int searchStart = 0;
            bool skipping = true;
            List<string> kept = new List<string>();
            // The last line is never tested, so at least one line always survives, even when the
            // whole text was seen before.
            for (int i = 0; i < lines.Length - 1; i++)
            {
                if (skipping)
                {
                    string line = lines[i];
                    // The search for each line starts where the previous one was found, so the
                    // skipped lines must appear in existing in the same order.
                    int found = StringBuilderExtensions.IndexOf(existing, line, searchStart, false);
                    if (found != -1)
                    {
                        char next = '\0';
                        // A hit counts only when it ends at the end of existing or just before a
                        // newline, so a hit that is only the start of a longer line stops the
                        // skipping.
                        if (existing.Length > found + line.Length)
                        {
                            next = existing[found + line.Length];
                        }

                        // Any line after this point is kept whether or not it also appears in
                        // existing.
                        if (next == '\0' || next == '\n')
                        {
                            searchStart = found;
                            continue;
                        }
                    }
                    // Once a line is not matched, skipping stops for good.
                    skipping = false;
                }
                kept.Add(lines[i]);
            }
            // Added outside the loop, which ends one line early.
            kept.Add(lines[lines.Length - 1]);
            return string.Join(Decode("´", "âh\u008FãºéÔpSÝUêÊ"), kept);
        }

        /// <summary>
        /// Path text for a thought as the session builds it, used after each listed name.
        /// </summary>
        private string GetThoughtPath(Thought thought)
        {
            return _brainSession.GetPath(thought, null, false);
        }

        /// <summary>
        /// Applies the saved fold flags to the refilled sections and marks them as populated. A
        /// folded relatives title folds the whole area, and the individual flags are then not
        /// applied.
        /// </summary>
        private void RestoreFoldState()
        {
            // Folds the line one below the relatives title's start, the same offset SaveFoldState
            // reads.
            if (RelativesFolded)
            {
                FoldSection(RelativesTitleSectionId, 1);
            }
            else
            {
                if (RelativeListFolded)
                {
                    FoldSection(RelativesSectionId, 0);
                }

                if (BacklinksFolded)
                {
                    FoldSection(BacklinksSectionId, 0);
                }

                if (MentionsFolded)
                {
                    FoldSection(MentionsSectionId, 0);
                }
            }

            // Set even when nothing was folded, so the next SaveFoldState reads real state.
            _sectionsPopulated = true;
        }

        /// <summary>
        /// Searches the static notes cache for the given text in the current brain and returns hits
        /// as search results. Only thought entries are returned, and no entry's LastAccess changes.
        /// </summary>
        private List<SearchResult> SearchCache(string text)
        {
            // Ordinal, case-insensitive substring match, limited to entries from the session's
            // brain.
            List<CachedNotes> matches = NotesCache.Values.Where(notes => notes.BrainId == _brainSession.BrainId && notes.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) != -1).ToList();
            List<SearchResult> results = new List<SearchResult>();
            foreach (CachedNotes notes in matches)
            {
                // Entries for other owner types can match but are never returned.
                if (notes.OwnerType == Attachment.SourceKind.Thought)
                {
                    results.Add(SearchResult.FromEntity(_brainSession.FindThought(notes.Id).Thought));
                }
            }

            return results;
        }

        internal string GetField(string text, int index)
        {
            int start = 0;
            int current = 0;

            do
            {
                start = text.IndexOf('\uF400', start);
                if (start == -1)
                {
                    throw new Exception(Decode("{S7j460\u0013\n\u001C[äàõûúÖ", "J!ßé\u008E)Aõk\u008E"));
                }

                // An opening delimiter without a closing one throws rather than returning a
                // partial field.
                int end = text.IndexOf('\uF400', start + 1);
                if (end == -1)
                {
                    throw new Exception(Decode(";\u0013£ïÿü¿ÒÂÓÜ®¬£", "j¸£®\u0089"));
                }

                // Index 0 returns the first pair's content, which is how GetTitleText and
                // GetLabelText read their fields.
                if (current == index)
                {
                    return text.Substring(start + 1, end - (start + 1));
                }

                current++;
                // When the closing delimiter is the last character, start goes past the end, the
                // loop exits and the method throws.
                start = end + 1;
            } while (start <= text.Length - 1);

            throw new Exception(Decode("", "~D\u00AD$"));
        }

        /// <summary>
        /// Adds or refreshes one item's notes text in the static cache shared by every instance. A
        /// new entry that takes the cache above MaxCacheEntries removes the entry with the oldest
        /// LastAccess.
        /// </summary>
        public static void CacheNotes(Guid brainId, Guid id, Attachment.SourceKind ownerType, string text)
        {
            // The key is the item id alone. A known id keeps its original brain and owner type and
            // gets new text and a fresh access time.
            if (NotesCache.ContainsKey(id))
            {
                NotesCache[id].Update(text);
                return;
            }

            // The new entry's LastAccess is taken here, before the eviction scan reads the clock.
            CachedNotes notes = new CachedNotes(brainId, id, ownerType, text);
            NotesCache.Add(id, notes);

            // Only entries older than this moment can be chosen. If none is older, oldestId stays
            // Guid.Empty and Remove deletes nothing.
            DateTime oldest = DateTime.UtcNow;
            Guid oldestId = Guid.Empty;

            // Checked after each add, so at most one entry is removed per call.
            if (NotesCache.Count > MaxCacheEntries)
            {
                foreach (CachedNotes entry in NotesCache.Values)
                {
                    if (entry.LastAccess < oldest)
                    {
                        oldest = entry.LastAccess;
                        oldestId = entry.Id;
                    }
                }

                // Removes the entry with the earliest LastAccess found by the scan.
                NotesCache.Remove(oldestId);
            }
        }

        /// <summary>
        /// Returns the title field's content, or an empty string for a section of at most one
        /// character, such as the empty marker.
        /// </summary>
        public string GetTitleText()
        {
            string text = Document.GetSectionText(TitleSectionId);
            // The length check comes before GetField, which would throw on text without
            // delimiters.
            if (text.Length <= 1)
            {
                return "";
            }

            return GetField(text, 0);
        }

        /// <summary>
        /// Same as GetTitleText for the label section. The placeholder written by UpdateHeader
        /// reads back as an empty string.
        /// </summary>
        public string GetLabelText()
        {
            string text = Document.GetSectionText(LabelSectionId);
            if (text.Length <= 1)
            {
                return "";
            }

            return GetField(text, 0);
        }

        /// <summary>
        /// Shared by every instance.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "ì\u0001¼¢_Cjñ"));

        /// <summary>
        /// Compiled once and used by the mentions scan to remove hidden markup before matching and
        /// to put it back afterwards.
        /// </summary>
        private static readonly Regex HiddenMarkupRegex = new Regex(Decode("]S!<\"xvn\u0011\"5/<2Y6^$P¨§«Ç\u008B", "Ø¤Û§mj"), RegexOptions.Compiled);

        /// <summary>
        /// Static, so cached notes are shared by every view model and live as long as the process.
        /// </summary>
        private static Dictionary<Guid, CachedNotes> NotesCache = new Dictionary<Guid, CachedNotes>();

        /// <summary>
        /// One thought id and line number pair, recorded by the backlinks pass and checked by the
        /// mentions pass to skip lines already shown.
        /// </summary>
        private class MentionLocation
        {
            public Guid ThoughtId;
            public int Line;

            public MentionLocation(Guid thoughtId, int line)
            {
                ThoughtId = thoughtId;
                Line = line;
            }
        }

        /// <summary>
        /// A cached notes text with its owner, its brain and the time it was last set. SearchCache
        /// filters by brain and owner type, and CacheNotes evicts by time.
        /// </summary>
        private class CachedNotes
        {
            public Guid Id { get; private set; }

            public Guid BrainId { get; private set; }

            public Attachment.SourceKind OwnerType { get; private set; }

            public string Text { get; private set; }

            /// <summary>
            /// UTC time of creation or of the last Update. Reading the text through SearchCache
            /// does not change it.
            /// </summary>
            public DateTime LastAccess { get; private set; }

            public CachedNotes(Guid brainId, Guid id, Attachment.SourceKind ownerType, string text)
            {
                BrainId = brainId;
                Id = id;
                OwnerType = ownerType;
                Text = text;
                LastAccess = DateTime.UtcNow;
            }

            /// <summary>
            /// Replaces the text and resets LastAccess, which moves the entry to the back of the
            /// eviction order.
            /// </summary>
            public void Update(string text)
            {
                Text = text;
                LastAccess = DateTime.UtcNow;
            }
        }
    }
}
