/*
 * Builds and refreshes the read-only blocks that surround the editable notes block in a notes
 * editor document: a name and label header, an attachments list, and a related section made of a
 * divider, a header, connections, backlinks and unlinked mentions. The constructor appends these
 * blocks after the document's first block and keeps their keys, and each Update method regenerates
 * one group of blocks from BrainSession data. Backlink and mention scanning runs in Task.Run, and
 * the results are written only if the editor still shows the same thought. The collapsed state of
 * the related blocks is read by SaveCollapsedStates and reapplied once the mentions block has been
 * written. A static cache of remembered texts is searched together with the brain's search so that
 * thoughts whose cached text matches are added to the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SkiaSharp;
using Ixlerio;
using Ixlerio.Editor;
using Ixlerio.Text;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Common.Text;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Client.Calendar;
using WelreLio.Client.Sorting;
using WelreLio.Drawing;
using WelreLio.SkiaCommon;

namespace WelreLio.Client.Notes {
    // Maintains the generated blocks of a notes page: name, label, attachments, connections,
    // backlinks and unlinked mentions around the editable notes block.
    public class ThoughtNotesSections {
        /// <summary>
        /// Source of every name, label, note, attachment, search result and relation that the
        /// blocks are built from.
        /// </summary>
        private BrainSession _brain;
        /// <summary>
        /// Owns the organizer and document being filled and supplies the display options (ShowName,
        /// UseTableLayout, SortOrder and so on), which are read again on every update.
        /// </summary>
        private IIxlerioNotesEditor _notesEditor;
        /// <summary>
        /// In the unlinked mentions scan, a paragraph longer than this is cut to this many
        /// characters before the first regex test, which limits how much text one paragraph can
        /// feed to the pattern.
        /// </summary>
        private const int MaxParagraphLength = 10000;
        /// <summary>
        /// Caps how many paragraphs of one mentioning thought are listed; the paragraph loop stops
        /// once found reaches this value.
        /// </summary>
        private const int MaxMentionsPerThought = 10;
        /// <summary>
        /// A calendar attachment with more than this many events is trimmed to the latest 50 by
        /// start time, and a "shown of total" line is added above them.
        /// </summary>
        private const int MaxCalendarEvents = 50;
        /// <summary>
        /// Stays false until RestoreCollapsedStates has run. While it is false SaveCollapsedStates
        /// does nothing, so blocks that have not been refilled yet cannot overwrite the remembered
        /// flags. ResetCollapsedStates sets it back to false.
        /// </summary>
        private bool _collapsedStatesRestored;
        /// <summary>
        /// Upper bound on the static recent-text cache; adding an eleventh entry evicts the entry
        /// with the oldest UpdatedUtc.
        /// </summary>
        private const int MaxRecentTexts = 10;

        /// <summary>
        /// Read through the editor on every access rather than cached, so it always reflects the
        /// editor's current organizer.
        /// </summary>
        private IIxlerioOrganizer Organizer {
            get {
                return _notesEditor.Organizer;
            }
        }

        /// <summary>
        /// The document whose blocks this class creates and rewrites; every SetBlockText call goes
        /// through this property.
        /// </summary>
        private NoteDocument Document {
            get {
                return Organizer.Document;
            }
        }

        private readonly string ParagraphSeparator = string.Format("{0}", '\uF401');
        private readonly string SoftBreak = string.Format("{0}", '\uF402');
        private readonly string ThinSpace = string.Format("{0}", '\u2009');
        private readonly string IndexMarker = string.Format("{0}", '\uF407');
        private readonly string EmptyBlock = string.Format("{0}", '\uF403');
        private readonly string FieldMarker = string.Format("{0}", '\uF408');

        /// <summary>
        /// Must be given an editor whose document still has its single initial block, because
        /// InitializeBlocks throws otherwise; each instance therefore sets up one document only
        /// once.
        /// </summary>
        public ThoughtNotesSections(BrainSession brain, IIxlerioNotesEditor notesEditor) {
            _brain = brain;
            _notesEditor = notesEditor;
            InitializeBlocks();
        }

        /// <summary>
        /// XORs each character with ((seed + 7 * i) mod 255), where seed is the sum of the first
        /// four key characters truncated to a char, so only the low eight bits change. Since XOR
        /// undoes itself, applying it twice with the same key returns the input. For example, seed
        /// 300 gives masks 45 at i = 0 and 52 at i = 1.
        /// </summary>
        private static string Unscramble(string text, string key) {
            // The char cast wraps the sum modulo 65536 before it is used as the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Operator precedence applies % before ^, so the mask is always in the range
                // 0..254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Key of the document's original first block, which is reused as the name block rather
        /// than added.
        /// </summary>
        public Guid NameBlockKey {
            get;
            private set;
        }

        public Guid LabelBlockKey {
            get;
            private set;
        }

        public Guid AttachmentsBlockKey {
            get;
            private set;
        }

        /// <summary>
        /// The only block that InitializeBlocks leaves editable, because it is absent from every
        /// SetBlockEditable(false) call; Clear empties it with "" instead of EmptyBlock.
        /// </summary>
        public Guid NotesBlockKey {
            get;
            private set;
        }

        /// <summary>
        /// Separator block written last by UpdateRelatedBlocksAsync, after all other related blocks
        /// have been filled.
        /// </summary>
        public Guid RelatedDividerBlockKey {
            get;
            private set;
        }

        /// <summary>
        /// Holds a leading empty paragraph followed by the title, which is why collapse checks for
        /// this block use paragraph offset 1.
        /// </summary>
        public Guid RelatedHeaderBlockKey {
            get;
            private set;
        }

        public Guid ConnectionsBlockKey {
            get;
            private set;
        }

        public Guid BacklinksBlockKey {
            get;
            private set;
        }

        public Guid UnlinkedMentionsBlockKey {
            get;
            private set;
        }

        /// <summary>
        /// Id taken from the session's Info, used as the owner brain for temporary web-link
        /// attachments.
        /// </summary>
        public Guid BrainId {
            get {
                return _brain.Info.Id;
            }
        }

        /// <summary>
        /// Blanks every generated block but leaves the notes block and the undo history unchanged.
        /// </summary>
        public void ClearBlocks() {
            Document.SetBlockText(NameBlockKey, EmptyBlock);
            Document.SetBlockText(LabelBlockKey, EmptyBlock);
            Document.SetBlockText(AttachmentsBlockKey, EmptyBlock);
            Document.SetBlockText(RelatedDividerBlockKey, EmptyBlock);
            Document.SetBlockText(RelatedHeaderBlockKey, EmptyBlock);
            Document.SetBlockText(ConnectionsBlockKey, EmptyBlock);
            Document.SetBlockText(BacklinksBlockKey, EmptyBlock);
            Document.SetBlockText(UnlinkedMentionsBlockKey, EmptyBlock);
        }

        /// <summary>
        /// Unlike ClearBlocks, this also empties the notes block and clears undo history, so undo
        /// cannot bring back text from the previously shown entity.
        /// </summary>
        public void Clear() {
            ClearBlocks();
            Document.SetBlockText(NotesBlockKey, "");
            Organizer.ClearUndoHistory();
        }

        /// <summary>
        /// Creates the fixed block layout once and sets its flags. Every key property is assigned
        /// here, and the rest of the class relies on all of them being valid.
        /// </summary>
        private void InitializeBlocks() {
            // Only a fresh document with one block is accepted; the exception message includes the
            // actual block count.
            if (Document.Blocks.Count > 1) {
                throw new Exception(Unscramble("", "±ÎÉõÃH\u000B0å\u0005mui¼") + string.Format("{0}", Document.Blocks.Count));
            }
            // The first block key must exist because it becomes the name block.
            if (!Document.ContainsBlock(Document.FirstBlockKey)) {
                throw new Exception(Unscramble("§\u0085\u0092\u008Dmb`a<PORLV)#t6\u0017\u001A\u0004W\u001Cà¬ö÷ÑÜÖ\u0098\u009D\u0087ª¾µÀ£\u0081\u0096\u0089in|m\u000EdBP]1bxx=\u0003\u000B\u001B\tç©óåûÄØÚÔ¦è\u0081¹©\u0081\u0098¿\u009Cui[sePcWU0\"<{", ""));
            }
            NameBlockKey = Document.FirstBlockKey;
            // Each AddBlock result is stored, and the stored keys are the only way later code
            // addresses these blocks; the notes block is the only one added with 100 as the first
            // argument.
            LabelBlockKey = Document.AddBlock(0, null);
            AttachmentsBlockKey = Document.AddBlock(0, null);
            NotesBlockKey = Document.AddBlock(100, null);
            RelatedDividerBlockKey = Document.AddBlock(0, null);
            RelatedHeaderBlockKey = Document.AddBlock(0, null);
            ConnectionsBlockKey = Document.AddBlock(0, null);
            BacklinksBlockKey = Document.AddBlock(0, null);
            UnlinkedMentionsBlockKey = Document.AddBlock(0, null);

            // Spacing is set on the related header and the three related content blocks, but not
            // on the divider.
            Document.SetBlockSpacing(RelatedHeaderBlockKey, 0.08);
            Document.SetBlockSpacing(ConnectionsBlockKey, 0.08);
            Document.SetBlockSpacing(BacklinksBlockKey, 0.08);
            Document.SetBlockSpacing(UnlinkedMentionsBlockKey, 0.08);

            // Every generated block is read-only; the notes block is left out so the user can type
            // in it.
            Document.SetBlockEditable(NameBlockKey, false);
            Document.SetBlockEditable(LabelBlockKey, false);
            Document.SetBlockEditable(AttachmentsBlockKey, false);
            Document.SetBlockEditable(RelatedDividerBlockKey, false);
            Document.SetBlockEditable(RelatedHeaderBlockKey, false);
            Document.SetBlockEditable(BacklinksBlockKey, false);
            Document.SetBlockEditable(ConnectionsBlockKey, false);
            Document.SetBlockEditable(UnlinkedMentionsBlockKey, false);

            // Spell checking is turned off for all generated text.
            Document.SetBlockSpellCheck(NameBlockKey, false);
            Document.SetBlockSpellCheck(LabelBlockKey, false);
            Document.SetBlockSpellCheck(AttachmentsBlockKey, false);
            Document.SetBlockSpellCheck(RelatedDividerBlockKey, false);
            Document.SetBlockSpellCheck(RelatedHeaderBlockKey, false);
            Document.SetBlockSpellCheck(BacklinksBlockKey, false);
            Document.SetBlockSpellCheck(ConnectionsBlockKey, false);
            Document.SetBlockSpellCheck(UnlinkedMentionsBlockKey, false);

            // Only the name, label and attachment blocks are made non-collapsible here; the
            // related blocks are left as they are, and their collapse state is tracked by the
            // flags below.
            Document.SetBlockCollapsible(NameBlockKey, false);
            Document.SetBlockCollapsible(LabelBlockKey, false);
            Document.SetBlockCollapsible(AttachmentsBlockKey, false);
        }

        /// <summary>
        /// When this is true, RestoreCollapsedStates collapses the whole related header and ignores
        /// the three per-section flags.
        /// </summary>
        public bool IsRelatedCollapsed {
            get;
            private set;
        }

        public bool IsConnectionsCollapsed {
            get;
            private set;
        }

        public bool IsBacklinksCollapsed {
            get;
            private set;
        }

        public bool IsUnlinkedMentionsCollapsed {
            get;
            private set;
        }

        /// <summary>
        /// Copies the current collapse state of each related block into its flag. A null result,
        /// meaning the block spans a single paragraph or the offset paragraph is invalid, keeps the
        /// previous flag, so a block that is blank during a refresh does not reset it.
        /// </summary>
        public void SaveCollapsedStates() {
            // Does nothing until a restore has run, so the states read here are the ones the user
            // could actually have changed.
            if (!_collapsedStatesRestored) {
                return;
            }

            // Offset 1 skips the empty paragraph that begins the header text and targets the title
            // paragraph.
            bool? collapsed = IsBlockCollapsed(RelatedHeaderBlockKey, 1);
            if (collapsed.HasValue) {
                IsRelatedCollapsed = collapsed.Value;
            }

            collapsed = IsBlockCollapsed(ConnectionsBlockKey, 0);
            if (collapsed.HasValue) {
                IsConnectionsCollapsed = collapsed.Value;
            }

            collapsed = IsBlockCollapsed(BacklinksBlockKey, 0);
            if (collapsed.HasValue) {
                IsBacklinksCollapsed = collapsed.Value;
            }

            collapsed = IsBlockCollapsed(UnlinkedMentionsBlockKey, 0);
            if (collapsed.HasValue) {
                IsUnlinkedMentionsCollapsed = collapsed.Value;
            }
        }

        /// <summary>
        /// Rewrites the name and label blocks from stored data. It returns at once while either
        /// block has focus, so text being edited there is never replaced.
        /// </summary>
        public void UpdateNameAndLabel(Guid entityId, Attachment.SourceKind ownerType, bool showLabelPlaceholder) {
            if (Document.IsBlockFocused(NameBlockKey) || Document.IsBlockFocused(LabelBlockKey)) {
                return;
            }

            string name = _brain.GetName(entityId, ownerType);
            string label = _brain.GetLabel(entityId, ownerType);
            // GetFieldValue extracts the shown values from the delimited field; they are trimmed
            // before comparison.
            string shownName = GetNameFieldText().Trim();
            string shownLabel = GetLabelFieldText().Trim();

            if (_notesEditor.ShowName) {
                // The block is rebuilt when the stored name differs, when it is empty, or when the
                // caret is outside the name block, so the text under the caret is replaced only
                // when it no longer matches.
                if (name != shownName || name.Length == 0 || Document.GetBlockKeyAt(Organizer.Selection.Start) != NameBlockKey) {
                    Document.SetBlockText(NameBlockKey, BuildNameBlock(entityId, ownerType));
                }
            } else {
                Document.SetBlockText(NameBlockKey, EmptyBlock);
            }

            if (_notesEditor.ShowName && _notesEditor.ShowLabel) {
                TextPosition labelStart;
                TextPosition labelEnd;
                // Only paragraph indexes are compared, so a caret anywhere in the label's first
                // paragraph counts as being in the label.
                Document.GetBlockRange(LabelBlockKey, true, out labelStart, out labelEnd);
                bool caretInLabel = Organizer.Selection.Start.ParagraphIndex == labelStart.ParagraphIndex;

                // Link entities never show a label.
                if (ownerType == Attachment.SourceKind.Link) {
                    Document.SetBlockText(LabelBlockKey, EmptyBlock);
                } else if (showLabelPlaceholder && string.IsNullOrEmpty(label) && !caretInLabel) {
                    Document.SetBlockText(LabelBlockKey, Unscramble("", "£\u001F»*") + string.Format("{0}{1}{2}{3}", FieldMarker, '\uF400', '\uF400', FieldMarker));
                } else if (string.IsNullOrEmpty(label) && !caretInLabel) {
                    Document.SetBlockText(LabelBlockKey, EmptyBlock);
                } else if (label != shownLabel || Document.GetBlockKeyAt(Organizer.Selection.Start) != LabelBlockKey) {
                    Document.SetBlockText(LabelBlockKey, BuildLabelBlock(entityId, ownerType));
                }

                // For links the name hint is the link name and the label hint is left unchanged.
                if (ownerType == Attachment.SourceKind.Link) {
                    Document.SetBlockHint(NameBlockKey, _brain.GetLinkName(entityId));
                    return;
                }
                Document.SetBlockHint(NameBlockKey, name);
                // The label hint is a localized string looked up by Strings.Get.
                Document.SetBlockHint(LabelBlockKey, Strings.Get(Unscramble("²k\u007FwjeCGAS1d\u00146+\u0003\u001F8\u001AàìüÇòÄÏÖÒ®¤«³¯", ""), 0, false));
                return;
            }

            // Reached when the name or the label is hidden; hiding the name therefore also hides
            // the label.
            Document.SetBlockText(LabelBlockKey, EmptyBlock);
        }

        public string BuildNameBlock(Guid entityId, Attachment.SourceKind ownerType) {
            string url = GetWebLinkAddress(entityId, ownerType);
            string beforeName = "";
            string aboveName = "";
            string afterName = "";
            if (url != null) {
                // Backslashes become forward slashes, and two fixed fragments are then substituted
                // in the address before it is embedded.
                url = url.Replace('\\', '/');
                url = url.Replace(Unscramble("[", "\u009E0ó°¦C"), Unscramble("", "1]U@ØT"));
                url = url.Replace(Unscramble("\u0003", "lPg\u0006Iòf¯\u009EÛj"), Unscramble("cye", ""));
                if (_notesEditor.UrlPlacement == UrlPlacement.BeforeName) {
                    beforeName = Unscramble("C2-_", "t'¤\"Ú¤\u009B") + url + Unscramble("", "");
                } else if (_notesEditor.UrlPlacement == UrlPlacement.AboveName) {
                    aboveName = Unscramble("µÀÿ\u0081", "") + url + Unscramble("¢¬øÿùÐÃ\u008F\u008Aó·êü", "\u00A0Þ)Ø®½") + ParagraphSeparator + Unscramble("¸", "");
                } else if (_notesEditor.UrlPlacement == UrlPlacement.AfterName) {
                    afterName = Unscramble("Éë\u008A\u0085÷", "w\u009Aô¼Dº\u0089") + url + Unscramble("ª´à÷ÁØÛ\u0087òû¿òô", "ÕnÚj\u0086#");
                }
            }
            // The name is read after the URL so that aboveName can precede everything else in the
            // returned text.
            string name = _brain.GetName(entityId, ownerType);
            return aboveName + Unscramble("RX", "ÝD\u0014;ä\u0006") + string.Format("{0}{1}{2}{3}{4}{5}{6}", beforeName, FieldMarker, '\uF400', name, '\uF400', FieldMarker, afterName);
        }

        /// <summary>
        /// Returns preview markup for the link at the caret, or null when there is none. Thought
        /// links, including thoughts in another brain, use the thought's own fill and text colors
        /// with the brain defaults as fallback and report the brain background through
        /// backgroundColor. Any other target is treated as a web link, gets a null background and
        /// uses the target itself as caption.
        /// </summary>
        public string GetLinkPreviewAtCaret(out SKColor? backgroundColor) {
            string linkText;
            string linkTarget;
            TextPosition linkPosition;
            bool linkFlag;
            Organizer.GetLinkAt(Organizer.Selection.Start, out linkText, out linkTarget, out linkPosition, out linkFlag);

            // Both ids start empty and are filled by ParseLink through ref.
            Guid linkedId = default(Guid);
            Guid linkedBrainId = default(Guid);
            if (linkTarget != null) {
                LinkKind linkKind = BrainUtils.ParseLink(linkTarget, ref linkedBrainId, ref linkedId);
                string iconMarkup = "";
                string caption;
                if (linkKind == LinkKind.Thought || linkKind == LinkKind.ExternalBrainThought) {
                    SKColor fillColor = ToSKColor(_brain.Data.Settings.Colors.ThoughtFill);
                    SKColor textColor = ToSKColor(_brain.Data.Settings.Colors.ThoughtText);
                    // The entity may carry no Thought, for example for a link into another brain,
                    // in which case the default colors and a localized caption are used.
                    Thought thought = _brain.GetEntity(linkedId).Thought;
                    if (thought != null) {
                        // The thought is loaded before its color and hyperlink fields are read.
                        _brain.GetThoughtRepository().EnsureLoaded(thought);
                        fillColor = thought.FillColor.HasValue ? ToSKColor(thought.FillColor.Value) : fillColor;
                        textColor = thought.TextColor.HasValue ? ToSKColor(thought.TextColor.Value) : textColor;
                    }
                    // Text color is blended 40% toward the background, which keeps the preview
                    // text muted against the brain's background.
                    textColor = ColorMath.Blend(textColor, ToSKColor(_brain.Data.Settings.Colors.Background), 0.4f);
                    backgroundColor = ToSKColor(_brain.Data.Settings.Colors.Background);

                    if (thought != null) {
                        string url = GetWebLinkAddress(linkedId, Attachment.SourceKind.Thought);
                        if (url != null) {
                            url = url.Replace('\\', '/');
                            url = url.Replace(Unscramble("À", ""), Unscramble("2*\u0015", "¬jò\rÇ(\u0089H"));
                            url = url.Replace(Unscramble("M", "iÈ\u0004.ºFç"), Unscramble("", "z\u00A0\u0016õ$ð"));
                            iconMarkup = string.Concat(Unscramble("*ID\u0008", ""), url, Unscramble("Ù&}uoj\u0008DVS& ;klU[\u0002]©", "`+Ø\u00962o"));
                        }
                        caption = thought.Name;
                    } else {
                        caption = Strings.Get(Unscramble("", ""), 0, false);
                    }
                    string colorMarkup = string.Concat(Unscramble("", "º·\u0098DH"), ColorConverter.ToHex(fillColor), Unscramble("Q\u0013\u0019\u001Cíêæô×ÇÔ\u009AÝª\u00A0¼¨Û", "})\u0002ÁÜòñ\u008C²5\u0019LÆ."), ColorConverter.ToHex(textColor), Unscramble("", ".$Ï\u0084à÷ªiÍdúý"));
                    caption += colorMarkup;
                } else {
                    backgroundColor = null;
                    // A temporary WebLink attachment is built only so that the editor's icon
                    // lookup can choose an icon for the target.
                    AttachmentItem webLink = new AttachmentItem(new Attachment(BrainId, linkedId, Attachment.SourceKind.Thought, linkText, linkTarget, 0L, null, AttachmentType.WebLink), "");
                    string icon = GetAttachmentIcon(webLink);
                    if (icon != null) {
                        icon = icon.Replace('\\', '/');
                        icon = icon.Replace(Unscramble("ë", "ok·1ç¤¸dG´\u009Ei\u0081"), Unscramble("\u0018p{", "9:\u0084EºÊF\u00086"));
                        icon = icon.Replace(Unscramble("Þ", ""), Unscramble("", ""));
                        iconMarkup = string.Concat(Unscramble("ù\u0084»Å", "\u008B¸ËÈd\u0088"), icon, Unscramble("", ""));
                    }
                    caption = linkTarget;
                }

                // With an icon the caption is wrapped together with the icon markup; otherwise it
                // is wrapped alone.
                if (!string.IsNullOrEmpty(iconMarkup)) {
                    return string.Concat(Unscramble("\u0083", ""), iconMarkup, Unscramble("\u0086", ""), caption, Unscramble("ý", "åõ<Åä-"));
                }
                return string.Concat(Unscramble("0", "½Æs\u0018G"), caption, Unscramble("w", "\u0093Û©>O£\u0099hU"));
            }

            // The out parameter must be assigned on every path, including the no-link case.
            backgroundColor = null;
            return null;
        }

        /// <summary>
        /// ToArgb packs the channels as 0xAARRGGBB, which is the order the SKColor(uint)
        /// constructor expects, so the bits are reinterpreted without reordering.
        /// </summary>
        private static SKColor ToSKColor(BrainColor color) {
            return new SKColor((uint)color.ToArgb());
        }

        /// <summary>
        /// Same field layout as the name block, so GetLabelFieldText reads the label back with
        /// GetFieldValue(text, 0).
        /// </summary>
        public string BuildLabelBlock(Guid entityId, Attachment.SourceKind ownerType) {
            string label = _brain.GetLabel(entityId, ownerType);
            return Unscramble("©²»¿", "a³Ç\u00ADµ·á·\r") + string.Format("{0}{1}{2}{3}{4}", FieldMarker, '\uF400', label, '\uF400', FieldMarker);
        }

        /// <summary>
        /// In the background, finds every other thought whose indexed or cached text contains the
        /// renamed thought's short id, replaces mentions that match the old name together with that
        /// id by a link built from the new name, and saves each changed note with
        /// NotesChangeSource.MentionUpdate. Any exception is logged as critical and not rethrown.
        /// </summary>
        private async Task UpdateMentionsAfterRenameAsync(Guid thoughtId, Attachment.SourceKind ownerType, string oldName, string newName) {
            await Task.Run(() => {
                try {
                    string shortId = IdFormat.ToShortId(thoughtId);

                    List<SearchResult> results = _brain.Search(shortId, true, false)
                        .Where(result => result.Kind == SearchResultKind.Thought && result.EntityId != thoughtId)
                        .ToList();
                    // Cached texts are merged in only for entities that the search did not already
                    // return.
                    List<SearchResult> recentResults = FindRecentTextMatches(shortId)
                        .Where(result => result.EntityId != thoughtId)
                        .ToList();
                    results.AddRange(recentResults.Where(result => !results.Any(existing => existing.EntityId == result.EntityId)));

                    // Both names and ids pass through Regex.Escape, so a name such as "C++ (v2)"
                    // is matched literally; matching ignores case.
                    Regex mentionPattern = new Regex(Unscramble("¡^", "âùÁ_¶¸\u008A¦ÌÛf®\u0001") + Regex.Escape(oldName) + Unscramble("¨¦_\"9zmGDZ\u0001\u001Ef\u000Cx\u0005;0\\'«", "") + Regex.Escape(shortId) + Unscramble("", "z¨1oý¡NßÅ"), RegexOptions.Compiled | RegexOptions.IgnoreCase);

                    foreach (SearchResult result in results) {
                        if (result.Entity.SearchableEntityType == SearchableType.Thought) {
                            Thought thought = _brain.GetEntity(result.EntityId).Thought;
                            string format;
                            DateTime modified;
                            string notes = _brain.GetNotes(thought.Id, Attachment.SourceKind.Thought, out format, out modified, false);
                            MatchCollection matches = mentionPattern.Matches(notes);
                            if (matches != null && matches.Count > 0) {
                                // The new URL is UrlPrefix, the short id, "/" and the encoded new
                                // name.
                                string url = BrainUtils.UrlPrefix + shortId + "/" + BrainSession.EncodeUrlSegment(newName);
                                string replacement = Unscramble("v", "\u0084°®I?\u008F¾9Ñ7") + newName + Unscramble("«Õ", "f*£Âa°M") + url + Unscramble("ø", "q\u001B\u00150ré\u001CÀÈ\u000Bi");
                                // Each matched text is replaced everywhere in the note; when the
                                // same text occurs twice, the first iteration replaces both and
                                // later iterations find nothing to replace.
                                foreach (Match match in matches) {
                                    notes = notes.Replace(match.Value, replacement);
                                }
                                // A note is saved only when at least one match was found.
                                _brain.SaveNotes(result.EntityId, Attachment.SourceKind.Thought, notes, false, NotesChangeSource.MentionUpdate);
                            }
                        }
                    }
                } catch (Exception exception) {
                    Log.Critical(LogText.Format(Unscramble("óÅ§®¢\u00AD\u0089\u0088\u0080Õ\u0095j+AmAUZfY\"820\u0019\t\u001F8\u0012ìâãÃñ÷ÉÝÛ¬\u00ADÅ\u00ADí\u0099", "Ì4JkjÏïâ\u0015"), new object[] { exception }), 345);
                }
            });
        }

        /// <summary>
        /// Starts the rename update without awaiting it, so the caller returns at once and failures
        /// are reported only through the log inside the task.
        /// </summary>
        public void UpdateMentionsAfterRename(Guid thoughtId, Attachment.SourceKind ownerType, string oldName, string newName) {
            UpdateMentionsAfterRenameAsync(thoughtId, ownerType, oldName, newName);
        }

        /// <summary>
        /// Returns an address only for thoughts whose hyperlink is non-empty and of kind Url; every
        /// other case returns null.
        /// </summary>
        private string GetWebLinkAddress(Guid thoughtId, Attachment.SourceKind ownerType) {
            if (ownerType != Attachment.SourceKind.Thought) {
                return null;
            }
            Thought thought = _brain.GetEntity(thoughtId).Thought;
            // The thought is loaded before its Hyperlink is read.
            _brain.Data.Thoughts.EnsureLoaded(thought);
            if (!thought.Hyperlink.IsEmpty) {
                if (thought.Hyperlink.Kind == HyperlinkKind.Url) {
                    return thought.Hyperlink.Address;
                }
            }
            return null;
        }

        /// <summary>
        /// Fills the attachments block: EmptyBlock when attachments are hidden or there are none, a
        /// localized error message when loading fails, and otherwise the built list.
        /// </summary>
        public void UpdateAttachmentsBlock(Guid entityId, Attachment.SourceKind ownerType) {
            if (!_notesEditor.ShowAttachments) {
                Document.SetBlockText(AttachmentsBlockKey, EmptyBlock);
                return;
            }

            ItemResult<List<AttachmentItem>> attachments = _brain.GetAttachments(entityId, ownerType, false, true);
            if (!attachments.IsSuccess()) {
                // All returned errors are joined into one log line before the block shows the
                // error text.
                Log.Error(LogText.Format(Unscramble("Fxcwm\u0006_QO0 5!7\u000B\u000BS\u001BõüîõõÉÎÜÍ³ýî", "") + string.Join(Unscramble("*-", "Ôu°\u000B+D@y\u0092"), attachments.Errors), Array.Empty<object>()), 373);
                Document.SetBlockText(AttachmentsBlockKey, Strings.Get(Unscramble("²k\u007FwjeCGAS1d\u0002=<\u0012\u0004\u001B\u0015ÖìèãÛ×ÞÜÈ", "\u009E\u0090þÎ¿È"), new string[] { ParagraphSeparator }));
                return;
            }

            if (attachments.Item.Count == 0) {
                Document.SetBlockText(AttachmentsBlockKey, EmptyBlock);
                return;
            }

            bool eventsTrimmed = false;
            // Only the first calendar attachment is checked and trimmed.
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(item => item.Kind == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents) {
                // The trim changes the item's own event list, so the shown count read later is the
                // capped count, while the total is read again from the calendar.
                TrimCalendarEvents(calendarItem.CalendarEvents);
                eventsTrimmed = true;
            }

            Document.SetBlockText(AttachmentsBlockKey, BuildAttachmentsText(entityId, ownerType, attachments, eventsTrimmed));
        }

        /// <summary>
        /// Returns the same text without writing any block, and gives "" for both a failed load and
        /// an empty list.
        /// </summary>
        public string BuildAttachmentsText(Guid entityId, Attachment.SourceKind ownerType) {
            ItemResult<List<AttachmentItem>> attachments = _brain.GetAttachments(entityId, ownerType, false, true);
            if (!attachments.IsSuccess() || attachments.Item.Count == 0) {
                return "";
            }

            bool eventsTrimmed = false;
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(item => item.Kind == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents) {
                TrimCalendarEvents(calendarItem.CalendarEvents);
                eventsTrimmed = true;
            }

            return BuildAttachmentsText(entityId, ownerType, attachments, eventsTrimmed);
        }

        /// <summary>
        /// Builds the attachments markup in one of two layouts. Table layout starts with a header
        /// row that includes a date column when ShowFileDates is set, and list layout starts with a
        /// dash bullet paragraph. Each calendar attachment expands into one row per event, newest
        /// first, and every other attachment becomes one linked entry numbered by fileIndex between
        /// IndexMarker pairs.
        /// </summary>
        private string BuildAttachmentsText(Guid entityId, Attachment.SourceKind ownerType, ItemResult<List<AttachmentItem>> attachments, bool eventsTrimmed) {
            StringBuilder text = new StringBuilder();
            string bullet;
            // cellEnd is placed after every cell and wraps the editor's CellSeparator.
            string cellEnd = Unscramble("", "") + string.Format("{0}", _notesEditor.CellSeparator) + Unscramble("19\u000B\u0013", "9\rµ\u0018q (");

            if (_notesEditor.UseTableLayout) {
                bullet = "";
                if (_notesEditor.ShowFileDates) {
                    text.Append(Unscramble("c", "") + Strings.Get(Unscramble("", "v©qÖ\u0017ñh¨\u000B"), 0, false) + Unscramble("Ë\u0093èöó", "\u008ATnjéWSè\u0018$S") + Strings.Get(Unscramble("Æàâø×îÖÐ´¨¼û\u009D\u0097\u009E\u0090\u009Bhjk{hgKE]r))==\u000B\u000C\u0014", "£\u009EC\u0003íÜÜÏ"), 0, false) + Unscramble("´âûçÄ", "ùÙ*ÊÙèsü'k") + Strings.Get(Unscramble("", ""), 0, false) + Unscramble("ó", "o^\u001B¦T#çD\u0010") + string.Format("{0}{1}", ParagraphSeparator, '\uF403'));
                } else {
                    text.Append(Unscramble("þ", "") + Strings.Get(Unscramble("", "*½J\u0007îq"), 0, false) + Unscramble("", "") + Strings.Get(Unscramble("7ïóëæÙÇÃÅ×Íè\u008C\u00A0¯\u0083\u008A\u0098\u009A\u009BhyGrXL", "N¶%O\u009BK\u0015çtñ+"), 0, false) + Unscramble("w", "Ë¨6`Ló§¬") + string.Format("{0}{1}", ParagraphSeparator, '\uF403'));
                }
            } else {
                // The bullet text comes from the organizer's dash style and is also reused before
                // the event heading.
                bullet = Markup.FormatBullet(Organizer.GetBulletText(BulletStyle.Dash));
                text.Append(bullet + ParagraphSeparator + cellEnd);
            }

            // row counts every emitted row, events included, while fileIndex counts only
            // non-calendar attachments.
            int row = 0;
            int fileIndex = 0;
            foreach (AttachmentItem item in attachments.Item) {
                ActionData action;
                string icon = GetAttachmentIcon(item);
                if (item.Kind == AttachmentType.CalendarEvents) {
                    // ToList builds a new list, so sorting newest first here leaves the item's own
                    // list order unchanged.
                    List<CalendarEvent> events = item.CalendarEvents.OrderByDescending(calendarEvent => calendarEvent.StartDateTime).ToList();
                    if (!_notesEditor.UseTableLayout) {
                        text.Append(string.Format("{0}", '\uF403') + Unscramble("\u000C", "\u0014¯\u001B'£\u0003x") + bullet + Unscramble("\u0089¹rn|m\0t[XQ\"8($rKWT?ãýõ¸ÊÌÁÖÆ", "") + string.Format("{0}{1}", ParagraphSeparator, '\uF403'));
                    }
                    // When trimmed, a "shown of total" line is added, with its link colored 40% of
                    // the way from the link color toward the background.
                    if (eventsTrimmed) {
                        int totalEvents = _brain.GetCalendar(entityId).CalendarEvents.Count;
                        int shownEvents = item.CalendarEvents.Count;
                        string moreLink = Unscramble("µ¾îÐÒÞÜýå\u00ADº°\u008C\u0098Ë", "]\u0001íCÞÕ\u009D`·[") + string.Format("{0}", ColorMath.Blend(Organizer.Theme.LinkColor, Organizer.Theme.BackgroundColor, 0.4)) + Unscramble("±÷÷ñÒ\u0080ÇÒ¸¬êïîÀÎÚÀ", "Rµ\u008Eó#Æg");
                        text.Append(Unscramble("æ\u008F", "Ú\u00A0Â®") + string.Format(Strings.Get(Unscramble("ãÛÏ§º\u0095³·\u0091\u0083\u0081ÔN`}~j`ZVT5;\u000B?.\u0014\u0007\u0013\0åãÇûÒÌÞÔ", "ä7^3Ù\u001C#\u0016Ô"), 0, false), shownEvents, totalEvents) + moreLink + Unscramble("a", "") + ParagraphSeparator);
                    }
                    foreach (CalendarEvent calendarEvent in events) {
                        string when = EventTimeFormatter.Format(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
                        // The action carries the event id and is embedded in the row through its
                        // string form.
                        action = new ActionData(ActionKind.CalendarEvent, new object[] { calendarEvent.Id });
                        string iconMarkup = Unscramble("Ï®¡,", "") + icon + Unscramble("ÆÈ\u0087\u009Fz}=\u007F{LK[N|y}f-@B", "Çá\u0089²\u000CE");
                        string eventLink = Unscramble("_", "") + iconMarkup + ThinSpace + Markup.Escape(calendarEvent.Summary, true) + Unscramble("K5", "\\ÍÁ*1á/ba¬§") + string.Format("{0}", action) + Unscramble("Þ", "¼ÔÍ\u0098Ü\u0091Â\u001B<\"<4K");
                        text.Append(Unscramble("ï\u0090", "\u0084¤Åö,ÀÝ]") + eventLink + cellEnd + Unscramble("Þ", ")¼pL÷8ËrÈº\u0016.") + when + cellEnd + Unscramble("G", "¿©\u0012¿|<\u0099£") + ParagraphSeparator);
                        row++;
                    }
                    // In list layout a fresh bullet paragraph follows the events so that later
                    // attachments start on a new item.
                    if (!_notesEditor.UseTableLayout) {
                        text.Append(Unscramble("Í", "ú¢ø1,h\u0091Ôº") + bullet + ParagraphSeparator + cellEnd);
                    }
                } else {
                    action = new ActionData(ActionKind.Attachment, new object[] { item.Id });
                    string name = Markup.Escape(item.DisplayName, true);
                    string extraAttributes = "";
                    // External files and folders get additional attributes on their icon markup.
                    if (item.Kind == AttachmentType.ExternalFile || item.Kind == AttachmentType.ExternalFolder) {
                        extraAttributes = Unscramble("°ýïÅÕÂÔÅþ¯©¬º\u0094\u0083\u0095\u0097.lxtz", "å¦%ÙXÙA¸");
                    }
                    string iconMarkup = Unscramble("i\u0014\u000Bu", "") + icon + Unscramble("", "\u0081whûZ\u0011") + extraAttributes + Unscramble("³·", ":ñ®¼`,pY");

                    if (_notesEditor.UseTableLayout) {
                        string link = Unscramble("~", "") + iconMarkup + ThinSpace + name + Unscramble("\0L", "") + string.Format("{0}", action) + Unscramble("\u009D", "");
                        AttachmentType attachmentType = item.Attachment.Type;
                        // Size is shown only for external files, internal files and images, and is
                        // blank for other kinds.
                        string size = attachmentType == AttachmentType.ExternalFile || attachmentType == AttachmentType.InternalFile || attachmentType == AttachmentType.Image
                            ? _notesEditor.FormatFileSize(item.Attachment.DataLength)
                            : "";
                        if (_notesEditor.ShowFileDates) {
                            DateTime? modified = null;
                            // A date is shown only for internal and external files; images get a
                            // size but no date.
                            if (attachmentType == AttachmentType.InternalFile || attachmentType == AttachmentType.ExternalFile) {
                                modified = item.Attachment.FileModificationDateTime;
                            }
                            string date = modified.HasValue ? BrainUtils.FormatDate(modified.Value.ToLocalTime(), false) : "";
                            text.Append(Unscramble("\u0095Ú", "") + string.Format("{0}{1}{2}{3}{4}", IndexMarker, fileIndex, IndexMarker, link, cellEnd) + Unscramble("«", "") + date + cellEnd + Unscramble("H", "Ô\u008A#±ç\u0080Åù\u0081bNæo") + size + cellEnd + Unscramble("\u008F", "k\u0002\u0012t®") + ParagraphSeparator);
                        } else {
                            text.Append(Unscramble("\u0089ö", "oi#\u0087Òåò°") + string.Format("{0}{1}{2}{3}{4}", IndexMarker, fileIndex, IndexMarker, link, cellEnd) + Unscramble("\u0017", "Å\u0015\u009Dò_") + size + cellEnd + Unscramble("4", "¼'Æ\u009DÆS\u000F") + ParagraphSeparator);
                        }
                    } else {
                        // In list layout an index marker is written before the first file and
                        // another after each link, so the markers bracket every link; three files
                        // give markers 0, 1, 2 and 3.
                        if (fileIndex == 0) {
                            text.Append(string.Format("{0}{1}{2}", IndexMarker, fileIndex, IndexMarker));
                        }
                        // Non-breaking spaces keep a file name from wrapping in the middle.
                        name = name.Replace(' ', '\u00A0');
                        string link = Unscramble("á", "") + iconMarkup + ThinSpace + name + Unscramble("ñ\u009B", "HÓS=Lß") + string.Format("{0}", action) + Unscramble("\u0089", "\u001C:R÷X\u0007G");
                        // A separator fragment is placed before every entry except the first row.
                        if (row > 0) {
                            text.Append(Unscramble("P", ""));
                        }
                        text.Append(link + Unscramble("Í", "\u0006Ë`»\u0007¡") + string.Format("{0}{1}{2}", IndexMarker, fileIndex + 1, IndexMarker));
                    }
                    row++;
                    fileIndex++;
                }
            }

            string closing = Unscramble("\u0006", "òè\u000B%5\u008F") + ParagraphSeparator;
            if (_notesEditor.UseTableLayout) {
                // In table layout the closing fragment carries the final fileIndex marker,
                // matching the markers written on each row.
                closing = Unscramble("/", "²cä*v´k¨\u0087\r") + string.Format("{0}{1}{2}{3}", IndexMarker, fileIndex, IndexMarker, ParagraphSeparator);
            }
            return text.ToString().Trim() + closing;
        }

        /// <summary>
        /// Sorts the events in place by StartDateTime, newest first, and removes everything after
        /// the first 50. Callers invoke it only when the count exceeds the cap, so excess is
        /// positive; 73 events, for example, lose the 23 entries from index 50 on.
        /// </summary>
        private void TrimCalendarEvents(List<CalendarEvent> events) {
            if (events == null) {
                return;
            }
            events.Sort((first, second) => {
                if (first.StartDateTime < second.StartDateTime) {
                    return 1;
                }
                if (first.StartDateTime > second.StartDateTime) {
                    return -1;
                }
                return 0;
            });
            int excess = events.Count - MaxCalendarEvents;
            events.RemoveRange(MaxCalendarEvents, excess);
        }

        /// <summary>
        /// Icon selection is left entirely to the editor.
        /// </summary>
        private string GetAttachmentIcon(AttachmentItem item) {
            return _notesEditor.GetAttachmentIcon(item);
        }

        /// <summary>
        /// Clearing the flag makes SaveCollapsedStates ignore the blocks until the next
        /// RestoreCollapsedStates.
        /// </summary>
        public void ResetCollapsedStates(Guid entityId, Attachment.SourceKind ownerType) {
            _collapsedStatesRestored = false;
        }

        /// <summary>
        /// Joins the header, connections, backlinks and unlinked mentions text with a fixed
        /// separator; the divider is not included.
        /// </summary>
        public string GetRelatedText() {
            return string.Join(Unscramble("÷", ""), new string[] {
                Document.GetBlockText(RelatedHeaderBlockKey),
                Document.GetBlockText(ConnectionsBlockKey),
                Document.GetBlockText(BacklinksBlockKey),
                Document.GetBlockText(UnlinkedMentionsBlockKey)
            });
        }

        /// <summary>
        /// Rebuilds the related section. Relations are fetched only for thoughts. With no
        /// relations, or with all three sections hidden, the five related blocks are blanked.
        /// Otherwise the header and connections are built and the backlinks update is started,
        /// which in turn chains the mentions update. With dontWait the task is not awaited, and
        /// unless keepStaleResults is set the backlinks and mentions blocks are blanked at once
        /// instead of showing results for the previous entity.
        /// </summary>
        public async Task UpdateRelatedBlocksAsync(Guid entityId, Attachment.SourceKind ownerType, bool keepStaleResults, bool dontWait) {
            ThoughtStore.Neighborhood relations = null;
            RelationsResult relationsResult = null;
            if (ownerType == Attachment.SourceKind.Thought) {
                relationsResult = _brain.GetRelations(entityId, _notesEditor.RelationsOptions, false);
                if (relationsResult.IsSuccess()) {
                    relations = relationsResult.Data;
                }
            }

            // && binds tighter than ||, so this reads: no relations, or none of the three sections
            // enabled.
            if (relations == null || !_notesEditor.ShowConnections && !_notesEditor.ShowBacklinks && !_notesEditor.ShowUnlinkedMentions) {
                Document.SetBlockText(RelatedDividerBlockKey, EmptyBlock);
                Document.SetBlockText(RelatedHeaderBlockKey, EmptyBlock);
                Document.SetBlockText(ConnectionsBlockKey, EmptyBlock);
                Document.SetBlockText(BacklinksBlockKey, EmptyBlock);
                Document.SetBlockText(UnlinkedMentionsBlockKey, EmptyBlock);
                return;
            }

            // The header begins with ParagraphSeparator, so its title is paragraph 1 of the block,
            // which matches the offset used for collapse checks.
            string header = ParagraphSeparator + Unscramble("xZ£¤®", "") + Markup.Escape(GetDisplayName(entityId, ownerType), false) + ParagraphSeparator;
            Document.SetBlockText(RelatedHeaderBlockKey, header);

            if (_notesEditor.ShowConnections) {
                StringBuilder connections = new StringBuilder();
                // The relation lists are sorted in place, and the same relations object is later
                // passed to the backlinks and mentions updates.
                SortThoughts(relations.Parents, _notesEditor.SortOrder);
                SortThoughts(relations.Jumps, _notesEditor.SortOrder);
                SortThoughts(relations.Siblings, _notesEditor.SortOrder);
                SortThoughts(relations.Children, _notesEditor.SortOrder);
                // Siblings count toward the total even though they are listed only under a parent
                // that links to them.
                int total = relations.Parents.Count + relations.Children.Count + relations.Jumps.Count + relations.Siblings.Count;
                connections.Append(Unscramble("ÅÎ×Ø#", "") + total.ToString(Unscramble("¼É", "Rè×ßÇ<N\u0089À8n")) + Unscramble(">", "å\u0011]É\u0095\"SuEÏ(§") + Strings.Get(Unscramble("", ""), 0, false) + ParagraphSeparator);

                if (total != 0) {
                    // A group line is written before each parent, once before all children and
                    // once before all jumps. On every path the flag is true again at the end, so a
                    // closing group line is written whenever total is non-zero.
                    bool atGroupBoundary = true;
                    foreach (Thought parent in relations.Parents) {
                        if (atGroupBoundary) {
                            connections.Append(Unscramble("\u0088¤½º", "") + ParagraphSeparator);
                            atGroupBoundary = false;
                        }
                        connections.Append(Unscramble("oLSZℐ¨¯Í", "QÀqáó\u0090\u0012.Íü") + Markup.Escape(parent.Name, true) + Unscramble("Ò¾", "é\u0080ú*`>¦") + BuildThoughtUrl(parent) + Unscramble("ÿ", "") + ParagraphSeparator);

                        // Only siblings reached by a link from this parent (ThoughtIdA is the
                        // parent, ThoughtIdB the sibling) are listed under it.
                        IEnumerable<Guid> siblingIds = relations.Siblings.Select(sibling => sibling.Id);
                        int siblingCount = relations.Links.Count(link => link.ThoughtIdA == parent.Id && siblingIds.Contains(link.ThoughtIdB));
                        if (siblingCount > 0) {
                            // More than 20 such siblings are replaced by a single count line; a
                            // parent linking 25 siblings produces one line containing 25.
                            if (siblingCount <= 20) {
                                foreach (Thought sibling in relations.Siblings) {
                                    if (relations.Links.Any(link => link.ThoughtIdA == parent.Id && link.ThoughtIdB == sibling.Id)) {
                                        connections.Append(Unscramble("\u0003\u00197>↷\u000Ch", ",ÉÆL\u0003Z}\u0010ª´vy") + Markup.Escape(sibling.Name, true) + Unscramble("\u0088ô", ".K{à") + BuildThoughtUrl(sibling) + Unscramble("m", "") + ParagraphSeparator);
                                    }
                                }
                            } else {
                                connections.Append(Unscramble("»\u008A", "ò\u0001)~V||é\\") + string.Format("{0}", siblingCount) + Unscramble("J", "") + Strings.Get(Unscramble("", "¡ä(-6wÚ°ouí\u0084"), 0, false) + Unscramble("\u0082", "ø\u0080\u001B\u0017´kSÑ"));
                            }
                        }
                        atGroupBoundary = true;
                    }

                    if (relations.Children.Count > 0) {
                        if (atGroupBoundary) {
                            connections.Append(Unscramble("_qNG", "WfÓÃSÊóý÷") + ParagraphSeparator);
                            atGroupBoundary = false;
                        }
                        foreach (Thought child in relations.Children) {
                            connections.Append(Unscramble("Âïö⅍Ä°", "úÞp~\r#î") + Markup.Escape(child.Name, true) + Unscramble("å\u0097", "¡9\\\u0081I") + BuildThoughtUrl(child) + Unscramble(";", "!²ÙdWó-\u0013") + ParagraphSeparator);
                            atGroupBoundary = true;
                        }
                    }

                    if (relations.Jumps.Count > 0) {
                        if (atGroupBoundary) {
                            connections.Append(Unscramble("ãÝÚÓ", "") + ParagraphSeparator);
                            atGroupBoundary = false;
                        }
                        foreach (Thought jump in relations.Jumps) {
                            connections.Append(Unscramble("", "") + Markup.Escape(jump.Name, true) + Unscramble("\u0088ô", "er\u00ADP¤") + BuildThoughtUrl(jump) + Unscramble("b", "ú\u0088Ýé") + ParagraphSeparator);
                            atGroupBoundary = true;
                        }
                    }

                    if (atGroupBoundary) {
                        connections.Append(Unscramble("\u009Bµ²\u008B", "Ê@ã¢6") + ParagraphSeparator);
                        atGroupBoundary = false;
                    }
                }

                // Backlinks are started before the connections text is written, so with dontWait
                // the connections still appear at once.
                Task backlinksTask = UpdateBacklinksAsync(entityId, ownerType, relations, dontWait);
                if (!dontWait) {
                    await backlinksTask;
                } else if (!keepStaleResults) {
                    Document.SetBlockText(BacklinksBlockKey, EmptyBlock);
                    Document.SetBlockText(UnlinkedMentionsBlockKey, EmptyBlock);
                }
                // Without dontWait this line runs only after backlinks and mentions have finished.
                Document.SetBlockText(ConnectionsBlockKey, connections.ToString());
            } else {
                // With connections hidden, backlinks and mentions are still refreshed and the
                // connections block is blanked.
                Task backlinksTask = UpdateBacklinksAsync(entityId, ownerType, relations, dontWait);
                if (!dontWait) {
                    await backlinksTask;
                } else if (!keepStaleResults) {
                    Document.SetBlockText(BacklinksBlockKey, EmptyBlock);
                    Document.SetBlockText(UnlinkedMentionsBlockKey, EmptyBlock);
                }
                Document.SetBlockText(ConnectionsBlockKey, EmptyBlock);
            }

            // Written last, after all other related blocks have been set.
            Document.SetBlockText(RelatedDividerBlockKey, ParagraphSeparator + Unscramble(":", "³{Ñ/ÇH") + ParagraphSeparator);
        }

        /// <summary>
        /// The comparer is built with the editor's sort order, then switched to the requested one,
        /// and compares with the brain's sort culture; the list is sorted in place.
        /// </summary>
        private void SortThoughts(List<Thought> thoughts, ThoughtSortOrder sortOrder) {
            ThoughtComparer comparer = new ThoughtComparer(_notesEditor.SortOrder, _brain.GetThoughtRepository(), _brain.Preferences.SortCulture);
            comparer.SortOrder = sortOrder;
            thoughts.Sort(comparer.AsComparison());
        }

        /// <summary>
        /// Returns null when the block spans a single paragraph, meaning it is effectively empty,
        /// or when the offset paragraph is out of range; otherwise returns the organizer's collapse
        /// state for that paragraph.
        /// </summary>
        public bool? IsBlockCollapsed(Guid blockKey, int paragraphOffset = 0) {
            TextPosition start;
            TextPosition end;
            Document.GetBlockRange(blockKey, false, out start, out end);
            if (end.ParagraphIndex == start.ParagraphIndex) {
                return null;
            }
            int paragraph = start.ParagraphIndex + paragraphOffset;
            if (!Document.IsValidParagraphIndex(paragraph)) {
                return null;
            }
            return Organizer.IsParagraphCollapsed(paragraph);
        }

        /// <summary>
        /// Collapses the paragraph at the given offset from the block start, and does nothing when
        /// it is already collapsed.
        /// </summary>
        public void CollapseBlock(Guid blockKey, int paragraphOffset = 0) {
            TextPosition start;
            TextPosition end;
            Document.GetBlockRange(blockKey, true, out start, out end);
            int paragraph = start.ParagraphIndex + paragraphOffset;
            if (!Organizer.IsParagraphCollapsed(paragraph)) {
                Organizer.CollapseParagraph(paragraph, false);
            }
        }

        /// <summary>
        /// A link with an empty name falls back to its link name; other kinds return the stored
        /// name as is, even when it is empty.
        /// </summary>
        public string GetDisplayName(Guid entityId, Attachment.SourceKind ownerType) {
            string name = _brain.GetName(entityId, ownerType);
            if (ownerType == Attachment.SourceKind.Link && name.Length == 0) {
                name = _brain.GetLinkName(entityId);
            }
            return name;
        }

        /// <summary>
        /// Lists the paragraphs of other thoughts' notes that contain this thought's short id, then
        /// starts the mentions update with those paragraphs so they are not listed twice. When
        /// backlinks are hidden it blanks the block and passes an empty list instead. Results are
        /// written only if the editor still shows thoughtId; otherwise they are dropped with an
        /// info log.
        /// </summary>
        private async Task UpdateBacklinksAsync(Guid thoughtId, Attachment.SourceKind ownerType, ThoughtStore.Neighborhood relations, bool dontWait) {
            if (!_notesEditor.ShowBacklinks) {
                if (_notesEditor.CurrentThoughtId == thoughtId) {
                    Document.SetBlockText(BacklinksBlockKey, EmptyBlock);
                    Task mentionsTask = UpdateUnlinkedMentionsAsync(thoughtId, ownerType, relations, new List<ParagraphRef>());
                    if (!dontWait) {
                        await mentionsTask;
                    }
                } else {
                    Log.Info(LogText.Format(Unscramble("2åçÿå÷ËË\u0093È¤»ºº©\u0097Ë\u0094\u0096s(mw~OG[W+4nx|\u0010\u0005\u0004\n\u001Cã\u00ADüúÑ\u0089Óßß««¶¾", "ø®Æ\rÙs\u0097\u0099×u\u001AöÛP"), Array.Empty<object>()), 699);
                }
                return;
            }

            string shortId = IdFormat.ToShortId(thoughtId);
            string searchId = shortId;
            // The search runs on a variant of the id (a character removed under CompactIds, or the
            // first character dropped), while the paragraph check and the cache lookup use the
            // full short id.
            if (_notesEditor.CompactIds) {
                searchId = searchId.Replace(Unscramble("\u007F", "Ë^3ôêu\u0013F\u0008"), "");
            } else if (searchId.StartsWith(Unscramble("\u0003", "¸9\u0083¸2¬UiçU\u0095Ojâ"))) {
                searchId = searchId.Substring(1);
            }

            StringBuilder backlinks = new StringBuilder();
            List<ParagraphRef> backlinkParagraphs = new List<ParagraphRef>();
            // Both builders are filled on the worker thread and are read only after the await.
            await Task.Run(() => {
                try {
                    List<SearchResult> results = _brain.Search(searchId, true, false)
                        .Where(result => result.Kind == SearchResultKind.Thought && result.EntityId != thoughtId)
                        .ToList();
                    List<SearchResult> recentResults = FindRecentTextMatches(shortId);
                    results.AddRange(recentResults.Where(result => !results.Any(existing => existing.EntityId == result.EntityId)));

                    List<Thought> referencingThoughts = new List<Thought>();
                    foreach (SearchResult result in results) {
                        if (result.Entity.SearchableEntityType == SearchableType.Thought) {
                            Thought thought = _brain.GetEntity(result.EntityId).Thought;
                            if (!referencingThoughts.Contains(thought)) {
                                // Thoughts with ACType 1 are left out when HideSpecialThoughts is
                                // set.
                                if (thought.ACType != 1 || !_notesEditor.HideSpecialThoughts) {
                                    referencingThoughts.Add(thought);
                                }
                            }
                        }
                    }
                    SortThoughts(referencingThoughts, _notesEditor.SortOrder);

                    int total = 0;
                    foreach (Thought thought in referencingThoughts) {
                        int found = 0;
                        string format;
                        DateTime modified;
                        string notes = _brain.GetNotes(thought.Id, Attachment.SourceKind.Thought, out format, out modified, false);
                        // Each note is loaded into a scratch NoteDocument so its paragraphs are
                        // split the same way the editor splits them, without touching the open
                        // document.
                        NoteDocument notesDocument = new NoteDocument(DocumentKind.Notes, false);
                        notesDocument.SetBlockText(notesDocument.FirstBlockKey, notes);
                        for (int paragraph = 0; paragraph < notesDocument.ParagraphCount; paragraph++) {
                            if (notesDocument.GetParagraphText(paragraph).Contains(shortId)) {
                                // The thought's heading line, ending with SoftBreak, is written
                                // only before its first matching paragraph.
                                if (found == 0) {
                                    backlinks.Append(Unscramble("\u008E¡²Â", "Ý\u0083HÚ&ö\u0080ã") + Markup.Escape(thought.Name, true) + Unscramble("÷\u0099", "") + BuildThoughtUrl(thought) + Unscramble("\u0007", "Qäz}ß") + SoftBreak);
                                }
                                string excerpt = notesDocument.GetFormattedParagraphs(paragraph, 1, true, true);
                                // Leading lines already present in the output are dropped, so
                                // adjacent excerpts do not repeat shared lines.
                                excerpt = RemoveRepeatedLines(excerpt, backlinks);
                                backlinks.Append(Unscramble("\u009B", "©¯Hï<\u000E\u0096") + excerpt);
                                // Paragraph indexes are recorded in the same scratch-document
                                // numbering that the mentions loop uses.
                                backlinkParagraphs.Add(new ParagraphRef(thought.Id, paragraph));
                                found++;
                                total++;
                            }
                        }
                    }

                    // The count line is inserted at the front because the total is known only
                    // after every thought has been scanned.
                    backlinks.Insert(0, Unscramble("/09\u0002\u0008", "äÌ9!w{A¨") + total.ToString(Unscramble("\u001Ci", "")) + Unscramble("`", "ãññx)Ç+") + Strings.Get(Unscramble("", "ü\u0013³¬\u009EEr1@q¬jaP"), 0, false) + ParagraphSeparator);
                } catch (Exception exception) {
                    // After an exception, whatever was collected so far is still written below.
                    Log.Error(LogText.Format(Unscramble("-\u0017\u0015\u0018ôÿûöÎ\u0087ÝÐÝ±©¹±±\u0081Í\u0092\u0094q*sy|MA]U):jw", "EX\u000C¾DF") + exception, Array.Empty<object>()), 783);
                }
            });

            // The editor may have moved to another thought while the scan ran, and writing then
            // would show wrong results.
            if (_notesEditor.CurrentThoughtId == thoughtId) {
                Document.SetBlockText(BacklinksBlockKey, backlinks.ToString());
                Task mentionsTask = UpdateUnlinkedMentionsAsync(thoughtId, ownerType, relations, backlinkParagraphs);
                if (!dontWait) {
                    await mentionsTask;
                }
            } else {
                Log.Info(LogText.Format(Unscramble("z]/'=?3\u0003K\0\u001Cóòâáï\u0083ÌÞÊ\u009F¤¬·°\u008E\u0080\u009E\u009C\u008D& 4hM\\BT[e$2)A\u000B\u0007\u0017\u0013ãîö", "\u0002K{jgÌG\u008F"), Array.Empty<object>()), 794);
            }
        }

        /// <summary>
        /// Finds paragraphs in other thoughts that match this thought's name or aliases without
        /// linking to it. The names are searched, the matching notes are scanned for up to ten
        /// paragraphs each, and every hit is turned into a Mention action link unless it falls
        /// inside an existing link. Paragraphs already listed as backlinks are skipped. The block
        /// is written and collapse states are restored only if thoughtId is still current.
        /// </summary>
        private async Task UpdateUnlinkedMentionsAsync(Guid thoughtId, Attachment.SourceKind ownerType, ThoughtStore.Neighborhood relations, List<ParagraphRef> backlinkParagraphs) {
            if (!_notesEditor.ShowUnlinkedMentions) {
                if (_notesEditor.CurrentThoughtId == thoughtId) {
                    Document.SetBlockText(UnlinkedMentionsBlockKey, EmptyBlock);
                    RestoreCollapsedStates();
                } else {
                    Log.Info(LogText.Format(Unscramble("Kn~xlLBT\u001A3-<#1\u0010\u0018R\u001Fïõ®øùÍÞØ×Ñµíùû\u0091\u0086\u0085\u0085\u009Dc-|zQ\tS__++6>", "²µOJW¸\u0088ÃñÂÚ"), Array.Empty<object>()), 808);
                }
                return;
            }

            StringBuilder mentions = new StringBuilder();
            await Task.Run(() => {
                try {
                    int total = 0;
                    string thoughtName = relations.Thought.Name;
                    List<string> searchNames = new List<string>();
                    searchNames.Add(thoughtName);

                    // With alias matching, each comma-separated part becomes a search name unless
                    // a parent uses the same alias. For "Paris, City of Light" under a parent
                    // named "City of Light", the search names are the full name and "Paris".
                    if (_notesEditor.MatchNameAliases) {
                        string[] aliases = thoughtName.Split(new char[] { ',' });
                        if (aliases.Length > 1) {
                            HashSet<string> parentNames = new HashSet<string>();
                            foreach (Thought parent in relations.Parents) {
                                foreach (string parentName in parent.Name.Split(new char[] { ',' })) {
                                    parentNames.Add(parentName.Trim());
                                }
                            }
                            foreach (string alias in aliases) {
                                string trimmedAlias = alias.Trim();
                                string encodedAlias;
                                string aliasSearchText;
                                encodedAlias = BrainUtils.EncodeSearchText(trimmedAlias, out aliasSearchText);
                                // Both the plain and the encoded form of the alias are checked
                                // against the parents' trimmed aliases.
                                if (!parentNames.Contains(trimmedAlias) && !parentNames.Contains(encodedAlias)) {
                                    searchNames.Add(trimmedAlias);
                                }
                            }
                        }
                    }

                    // One alternation pattern covers every search name in both its plain and its
                    // encoded form, so a single Match call tests all the names.
                    StringBuilder pattern = new StringBuilder();
                    pattern.Append(Unscramble("\u0003", "\u0095&¾°Î\u0082?²}a"));
                    foreach (string searchName in searchNames) {
                        string trimmedName = searchName.Trim();
                        string nameSearchText;
                        string encodedName = BrainUtils.EncodeSearchText(trimmedName, out nameSearchText);
                        // The alternation separator is added before every name except the first,
                        // since the opening fragment is the only content up to that point.
                        if (pattern.Length > 1) {
                            pattern.Append(Unscramble("à", ""));
                        }
                        pattern.Append(Unscramble("\u0002\u0007", "") + Regex.Escape(trimmedName) + Unscramble("\u001A/(\u0007\0", "(æ|º") + Regex.Escape(encodedName) + Unscramble("ÂÇ", ""));
                    }
                    pattern.Append(Unscramble("/", "\u009F×ä©\u0006"));
                    Regex namePattern = new Regex(pattern.ToString(), RegexOptions.Compiled | RegexOptions.IgnoreCase);

                    HashSet<Guid> processedThoughts = new HashSet<Guid>();
                    List<Thought> mentioningThoughts = new List<Thought>();
                    foreach (string searchName in searchNames) {
                        string trimmedName = searchName.Trim();
                        // Names shorter than two characters are not searched, but they stay in the
                        // regex.
                        if (trimmedName.Length >= 2) {
                            string searchText;
                            BrainUtils.EncodeSearchText(trimmedName, out searchText);
                            string query = Unscramble("G", "") + searchText + Unscramble("n", "\u009E|¶z\u008Av");
                            List<SearchResult> results = _brain.Search(query, true, false)
                                .Where(result => result.Kind == SearchResultKind.Thought && result.EntityId != thoughtId)
                                .ToList();
                            List<SearchResult> recentResults = FindRecentTextMatches(searchText)
                                .Where(result => result.EntityId != thoughtId)
                                .ToList();
                            results.AddRange(recentResults.Where(result => !results.Any(existing => existing.EntityId == result.EntityId)));

                            foreach (SearchResult result in results) {
                                if (result.Entity.SearchableEntityType == SearchableType.Thought) {
                                    Thought thought = _brain.GetEntity(result.EntityId).Thought;
                                    if (!mentioningThoughts.Contains(thought)) {
                                        if (thought.ACType != 1 || !_notesEditor.HideSpecialThoughts) {
                                            mentioningThoughts.Add(thought);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    SortThoughts(mentioningThoughts, _notesEditor.SortOrder);

                    foreach (Thought thought in mentioningThoughts) {
                        if (processedThoughts.Contains(thought.Id)) {
                            continue;
                        }
                        processedThoughts.Add(thought.Id);

                        int found = 0;
                        string format;
                        DateTime modified;
                        string notes = _brain.GetNotes(thought.Id, Attachment.SourceKind.Thought, out format, out modified, false);
                        NoteDocument notesDocument = new NoteDocument(DocumentKind.Notes, false);
                        notesDocument.SetBlockText(notesDocument.FirstBlockKey, notes);
                        TextPosition firstPosition;
                        TextPosition lastPosition;
                        notesDocument.GetBlockRange(notesDocument.FirstBlockKey, false, out firstPosition, out lastPosition);

                        // Paragraph indexes come from the block range, and the loop ends early
                        // after MaxMentionsPerThought hits.
                        for (int paragraph = firstPosition.ParagraphIndex; paragraph <= lastPosition.ParagraphIndex && found < MaxMentionsPerThought; paragraph++) {
                            string paragraphText = notesDocument.GetParagraphText(paragraph);
                            // Paragraphs containing a fixed fragment are skipped entirely.
                            if (paragraphText.Contains(Unscramble("\"®éõïÃ\u0093ÙÚß¢©ü", "íx³e®"))) {
                                continue;
                            }
                            if (paragraphText.Length > MaxParagraphLength) {
                                paragraphText = paragraphText.Remove(MaxParagraphLength);
                            }
                            // A cheap test on the raw, possibly truncated text rules out most
                            // paragraphs before any formatting work; matchOffset keeps the
                            // position in this raw text.
                            Match match = namePattern.Match(paragraphText);
                            if (!match.Success) {
                                continue;
                            }
                            int matchOffset = match.Index;
                            if (backlinkParagraphs.Any(reference => reference.ThoughtId == thought.Id && reference.ParagraphIndex == paragraph)) {
                                continue;
                            }

                            string excerpt = notesDocument.GetFormattedParagraphs(paragraph, 1, false, true);
                            excerpt = RemoveRepeatedLines(excerpt, mentions);
                            // Stripping and matching start just after the last occurrence of a
                            // fixed character, or at 0 when it is absent, since LastIndexOf then
                            // returns -1.
                            int searchStart = excerpt.LastIndexOf(Unscramble("í", "")) + 1;

                            // Links, formatting and invisible runs are removed from searchStart
                            // onward so that a name split by markup can still match as plain text.
                            string stripped = excerpt;
                            stripped = LinkRewriter.ReplaceLinks(stripped, link => "", -1, searchStart);
                            stripped = Markup.FormattingRegex.Replace(stripped, "", -1, searchStart);
                            bool hadInvisibleRuns = false;
                            MatchCollection invisibleRuns = InvisibleRunsRegex.Matches(stripped);
                            string withoutInvisibleRuns = InvisibleRunsRegex.Replace(stripped, "", -1, searchStart);
                            hadInvisibleRuns = withoutInvisibleRuns != stripped;
                            stripped = withoutInvisibleRuns;

                            // A paragraph whose match existed only inside links or formatting is
                            // dropped at this point.
                            match = namePattern.Match(stripped, searchStart);
                            if (!match.Success) {
                                continue;
                            }
                            excerpt = stripped;
                            match = namePattern.Match(excerpt, searchStart);
                            if (!match.Success) {
                                continue;
                            }

                            if (found == 0) {
                                mentions.Append(Unscramble("\\wD0", "") + Markup.Escape(thought.Name, true) + Unscramble("Ëµ", "8»x*Î^@ô") + BuildThoughtUrl(thought) + Unscramble("å", "c[4Ù·î\u0006\u008A®Ä") + SoftBreak);
                            }

                            if (hadInvisibleRuns) {
                                foreach (Match run in invisibleRuns) {
                                    excerpt = excerpt.Insert(run.Index, run.Value);
                                }
                            }

                            bool canLink = true;
                            // A match whose index lies within an existing link span, boundaries
                            // included, is shown as plain text and is not linked again.
                            foreach (LinkSyntax.LinkSpan existingLink in LinkScanner.FindLinks(excerpt)) {
                                if (existingLink.Start <= match.Index && existingLink.Start + existingLink.Length >= match.Index) {
                                    canLink = false;
                                }
                            }

                            if (canLink) {
                                // The action records the mentioned thought, the mentioning
                                // thought, the paragraph relative to the block start, the raw
                                // match offset and length, and the note's modification ticks.
                                ActionData action = new ActionData(ActionKind.Mention, new object[] { thoughtId, thought.Id, paragraph - firstPosition.ParagraphIndex, matchOffset, match.Length, modified.Ticks });
                                string linked = excerpt.Insert(match.Index + match.Length, Unscramble("(T", ";\u000EkÀf\u0012") + string.Format("{0}", action) + Unscramble("6", "ÎEª`\u009F") + string.Format("{0}", '\uF404'));
                                linked = linked.Insert(match.Index, string.Format("{0}", '\uF404') + Unscramble("Ü", ""));
                                mentions.Append(Unscramble("q", "§\u0016þ¾ èA\u0018") + linked + SoftBreak);
                            } else {
                                mentions.Append(Unscramble("\n", "T¹s~") + excerpt + SoftBreak);
                            }
                            total++;
                            found++;
                        }
                    }

                    // As with backlinks, the count line is prepended once the total is known.
                    mentions.Insert(0, Unscramble("dmv\u007FC", "=\u0004Å@¢¬¹BË-{¶H") + total.ToString(Unscramble("Ð\u0095", "³\u0091Õ\u0083f&\td")) + Unscramble("\0", "") + Strings.Get(Unscramble("Mee}lcI]O-;~\u00020\t\u0005\u001D\u0011äìÂóóÐÂÝ×³", ""), 0, false) + ParagraphSeparator);
                } catch (Exception exception) {
                    Log.Error(LogText.Format(Unscramble("òÆ¦©£®\u0088\u0087\u0081Ö\u008E`mayIAAQ\u001D\"$ y\r\u0002\0\u0001\u0015ìäâ¢¿", "$ûØ¾g\u0003ý\u0082") + exception, Array.Empty<object>()), 1027);
                }
            });

            // Mentions are the last related block filled, so collapse states are restored only
            // once all related content exists.
            if (_notesEditor.CurrentThoughtId == thoughtId) {
                Document.SetBlockText(UnlinkedMentionsBlockKey, mentions.ToString());
                RestoreCollapsedStates();
            } else {
                Log.Info(LogText.Format(Unscramble("ÍìüöÒÎÀÒ\u009C±¯¢\u00AD³\u0092\u009EÔ\u009Dlx1uzHY]T,:pz~\u0016\u0003\u0006\u0008âí¯þü×\u008BÑÑ¡©©°¸", "çRöS4«/Îî"), Array.Empty<object>()), 1038);
            }
        }

        // Drops the leading lines of an excerpt that are already present as whole lines in the output.
        public static string RemoveRepeatedLines(string excerpt, StringBuilder existing) {
            string[] lines = excerpt.Split(new char[] { '\n' }, StringSplitOptions.None);
            int searchFrom = 0;
            bool skipping = true;
            List<string> keptLines = new List<string>();
            // Leading lines are dropped while each is found in existing at or after the previous
            // hit and is followed by '\n' or the end; the first line that fails ends skipping, and
            // the last line is always kept. With existing "A\nB\n" and excerpt "A\nB\nC", only "C"
            // remains.
            for (int i = 0; i < lines.Length - 1; i++) {
                if (skipping) {
                    string line = lines[i];
                    int found = StringBuilderSearch.IndexOf(existing, line, searchFrom, false);
                    if (found != -1) {
                        char next = '\0';
                        // Checking the next character ensures a line such as "A" is not treated as
                        // repeated when existing holds only the longer line "AB".
                        if (existing.Length > found + line.Length) {
                            next = existing[found + line.Length];
                        }
                        if (next == 0 || next == '\n') {
                            searchFrom = found;
                            continue;
                        }
                    }
                    skipping = false;
                }
                keptLines.Add(lines[i]);
            }
            keptLines.Add(lines[lines.Length - 1]);
            return string.Join(Unscramble("/", "ÈeÛ\u001B\tt\u008A±T"), keptLines);
        }

        /// <summary>
        /// The thought URL is built by the session.
        /// </summary>
        private string BuildThoughtUrl(Thought thought) {
            return _brain.GetThoughtUrl(thought, null, false);
        }

        /// <summary>
        /// A collapsed related header overrides the three per-section flags. Setting the restored
        /// flag afterwards lets later SaveCollapsedStates calls take effect.
        /// </summary>
        private void RestoreCollapsedStates() {
            if (IsRelatedCollapsed) {
                CollapseBlock(RelatedHeaderBlockKey, 1);
            } else {
                if (IsConnectionsCollapsed) {
                    CollapseBlock(ConnectionsBlockKey, 0);
                }
                if (IsBacklinksCollapsed) {
                    CollapseBlock(BacklinksBlockKey, 0);
                }
                if (IsUnlinkedMentionsCollapsed) {
                    CollapseBlock(UnlinkedMentionsBlockKey, 0);
                }
            }
            _collapsedStatesRestored = true;
        }

        /// <summary>
        /// Case-insensitive substring search over the cached texts of this brain; only entries
        /// owned by thoughts become search results.
        /// </summary>
        private List<SearchResult> FindRecentTextMatches(string text) {
            List<RecentText> matchingEntries = _recentTexts.Values
                .Where(entry => entry.BrainId == _brain.Id && entry.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) != -1)
                .ToList();
            List<SearchResult> results = new List<SearchResult>();
            foreach (RecentText entry in matchingEntries) {
                if (entry.OwnerType == Attachment.SourceKind.Thought) {
                    results.Add(SearchResult.FromEntity(_brain.GetEntity(entry.EntityId).Thought));
                }
            }
            return results;
        }

        internal string GetFieldValue(string blockText, int fieldIndex) {
            int start = 0;
            int index = 0;
            do {
                start = blockText.IndexOf('\uF400', start);
                if (start == -1) {
                    throw new Exception(Unscramble("[sW\nTVP3*<{\u0004\0\u0015\u001B\u001Aö", ""));
                }
                int end = blockText.IndexOf('\uF400', start + 1);
                if (end == -1) {
                    throw new Exception(Unscramble("", "Öò\u0017ÅÃFc\tvqõ£8\t·²a¤\u0003"));
                }
                if (index == fieldIndex) {
                    return blockText.Substring(start + 1, end - (start + 1));
                }
                index++;
                // The search resumes after the closing mark, so a closing mark is never reused as
                // the opening of the next field.
                start = end + 1;
            } while (start <= blockText.Length - 1);
            throw new Exception(Unscramble("", "2½\u0091LÓ±ç]¥ê¥ª\u008FìD\u0083"));
        }

        /// <summary>
        /// The cache is static and keyed by entity id, so it is shared by every instance and brain.
        /// An existing entry gets its text and timestamp updated without eviction; a new entry
        /// beyond MaxRecentTexts evicts the entry with the oldest UpdatedUtc.
        /// </summary>
        public static void RememberRecentText(Guid brainId, Guid entityId, Attachment.SourceKind ownerType, string text) {
            if (_recentTexts.ContainsKey(entityId)) {
                _recentTexts[entityId].UpdateText(text);
                return;
            }
            RecentText entry = new RecentText(brainId, entityId, ownerType, text);
            _recentTexts.Add(entityId, entry);
            // The search starts at the current time, so any entry updated earlier can be chosen as
            // the oldest.
            DateTime oldestUpdate = DateTime.UtcNow;
            Guid oldestId = Guid.Empty;
            if (_recentTexts.Count > MaxRecentTexts) {
                foreach (RecentText candidate in _recentTexts.Values) {
                    if (candidate.UpdatedUtc < oldestUpdate) {
                        oldestUpdate = candidate.UpdatedUtc;
                        oldestId = candidate.EntityId;
                    }
                }
                _recentTexts.Remove(oldestId);
            }
        }

        public string GetNameFieldText() {
            string text = Document.GetBlockText(NameBlockKey);
            // A block holding only EmptyBlock has one character and no field marks, so returning
            // "" here avoids the exception from GetFieldValue.
            if (text.Length <= 1) {
                return "";
            }
            return GetFieldValue(text, 0);
        }

        public string GetLabelFieldText() {
            string text = Document.GetBlockText(LabelBlockKey);
            if (text.Length <= 1) {
                return "";
            }
            return GetFieldValue(text, 0);
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÙñÑÉÀ÷¤¼®\u0082¸\u009C\u009Fº\u009Cmxjd", ""));

        /// <summary>
        /// Used by the mentions scan to strip invisible runs before matching and to reinsert them
        /// afterwards.
        /// </summary>
        private static readonly Regex InvisibleRunsRegex = new Regex(Unscramble("", "á:c¦Ó¿!\nñ"), RegexOptions.Compiled);

        /// <summary>
        /// Maps entity ids to their last remembered text; searched by FindRecentTextMatches and
        /// bounded by MaxRecentTexts.
        /// </summary>
        private static Dictionary<Guid, RecentText> _recentTexts = new Dictionary<Guid, RecentText>();

        /// <summary>
        /// Identifies a paragraph of a thought's notes that is already listed as a backlink, so the
        /// mentions scan skips it.
        /// </summary>
        private class ParagraphRef {
            public Guid ThoughtId;
            public int ParagraphIndex;

            public ParagraphRef(Guid thoughtId, int paragraphIndex) {
                ThoughtId = thoughtId;
                ParagraphIndex = paragraphIndex;
            }
        }

        /// <summary>
        /// One cache entry; UpdatedUtc decides eviction, and BrainId limits lookups to the current
        /// brain.
        /// </summary>
        private class RecentText {
            public Guid EntityId {
                get;
                private set;
            }

            public Guid BrainId {
                get;
                private set;
            }

            public Attachment.SourceKind OwnerType {
                get;
                private set;
            }

            public string Text {
                get;
                private set;
            }

            public DateTime UpdatedUtc {
                get;
                private set;
            }

            public RecentText(Guid brainId, Guid entityId, Attachment.SourceKind ownerType, string text) {
                BrainId = brainId;
                EntityId = entityId;
                OwnerType = ownerType;
                Text = text;
                UpdatedUtc = DateTime.UtcNow;
            }

            /// <summary>
            /// Refreshing the timestamp makes the entry the newest, so it is evicted last.
            /// </summary>
            public void UpdateText(string text) {
                Text = text;
                UpdatedUtc = DateTime.UtcNow;
            }
        }
    }
}
