using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SkiaSharp;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Editor;
using WelreLio.Client.Calendar;
using WelreLio.Client.Sorting.Comparers;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Results;
using WelreLio.Shared;
using WelreLio.Shared.Logging;
using WelreLio.SkiaCommon;
using EntityKind = WelreLio.Core.Data.AttachmentEntity.EntityKind;

namespace WelreLio.Client.Notes
{
  /// <summary>
  /// One instance serves one editor; because the constructor partitions the editor's document at
  /// once, the instance has to be created while that document still has only an empty main section.
  /// </summary>
  public class NotesSections {
    /// <summary>
    /// Source of names, labels, notes, attachments, neighbors and search results for every section
    /// built here.
    /// </summary>
    private Brain _brain;
    /// <summary>
    /// Supplies the organizer and document plus all display settings (ShowRelations,
    /// UseAttachmentTable, SortOrder and so on) read at build time.
    /// </summary>
    private IIxlerioNotesEditor _editor;
    /// <summary>
    /// Mention scanning cuts a paragraph to this many characters before the first regex test, so
    /// one huge paragraph cannot dominate the scan.
    /// </summary>
    private const int MaxParagraphLength = 10000;
    /// <summary>
    /// Caps how many mention entries a single source thought can add; the paragraph loop in
    /// LoadMentionsAsync stops once this many are found.
    /// </summary>
    private const int MaxMentionsPerThought = 10;
    /// <summary>
    /// A calendar attachment with more events than this is trimmed to the newest 50 by start time,
    /// and a "shown of total" note is added.
    /// </summary>
    private const int MaxCalendarEvents = 50;
    /// <summary>
    /// Cleared by OnThoughtChanging and set by AutoExpandSections at the end of the load chain;
    /// ReadExpandedStates does nothing while it is false, so flags are not read from half-rebuilt
    /// sections.
    /// </summary>
    private bool _sectionsDisplayed;
    /// <summary>
    /// When NotesCache grows past this count, CacheNotes evicts the entry with the oldest
    /// LastAccess.
    /// </summary>
    private const int MaxCachedNotes = 10;

    /// <summary>
    /// Read through _editor on each access rather than stored, so it follows whatever organizer the
    /// editor currently exposes.
    /// </summary>
    private IIxlerioOrganizer Organizer {
      get {
        return _editor.Organizer;
      }
    }

    /// <summary>
    /// The shared document whose sections this class owns; its section text is replaced wholesale
    /// by SetSectionText calls.
    /// </summary>
    private TextDocument Document {
      get {
        return Organizer.Document;
      }
    }

    /// <summary>
    /// Each of these is a one-character string built from a private-use or thin-space character;
    /// the builders concatenate them into section text, ParagraphBreak after generated rows and
    /// EmptyParagraph as the entire text of a blanked section.
    /// </summary>
    private readonly string ParagraphBreak = string.Format("{0}", '\uF401');
    private readonly string EntryBreak = string.Format("{0}", '\uF402');
    /// <summary>
    /// Placed between an attachment or event icon and its name in each entry.
    /// </summary>
    private readonly string ThinSpace = string.Format("{0}", '\u2009');
    /// <summary>
    /// Wraps the running file counter written into the attachment markup, for example a marker, 0,
    /// a marker.
    /// </summary>
    private readonly string CounterMarker = string.Format("{0}", '\uF407');
    /// <summary>
    /// Used as the whole text of a blanked section everywhere except the notes section, which Clear
    /// empties with "".
    /// </summary>
    private readonly string EmptyParagraph = string.Format("{0}", '\uF403');
    private readonly string FieldMarker = string.Format("{0}", '\uF408');

    /// <summary>
    /// _brain and _editor must be assigned before CreateSections, because the Document property
    /// reaches the document through _editor.
    /// </summary>
    public NotesSections(Brain brain, IIxlerioNotesEditor editor) {
      _brain = brain;
      _editor = editor;
      CreateSections();
    }

    /// <summary>
    /// Reversible character transform: seed is the char sum of the first four key characters
    /// (wrapping at 16 bits), and each character is XORed with (seed + 7·i) mod 255. For a seed of
    /// 300, index 0 uses 45 and index 1 uses 52. The result always has the same length as text, and
    /// applying the same key twice gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        // % binds tighter than ^, so the mask is always 0..254 and only the low byte of each
        // character can change.
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// The section ids are assigned once in CreateSections and never change afterward;
    /// TitleSectionId is the document's existing main section.
    /// </summary>
    public Guid TitleSectionId {
      get;
      private set;
    }

    public Guid HeadingSectionId {
      get;
      private set;
    }

    public Guid AttachmentsSectionId {
      get;
      private set;
    }

    public Guid NotesSectionId {
      get;
      private set;
    }

    public Guid DividerSectionId {
      get;
      private set;
    }

    public Guid RelationsSectionId {
      get;
      private set;
    }

    public Guid NeighborsSectionId {
      get;
      private set;
    }

    public Guid BacklinksSectionId {
      get;
      private set;
    }

    public Guid MentionsSectionId {
      get;
      private set;
    }

    /// <summary>
    /// Forwarded from the brain's info record; used when building a temporary AttachmentEntity for
    /// link previews.
    /// </summary>
    public Guid BrainId {
      get {
        return _brain.Info.Id;
      }
    }

    /// <summary>
    /// Blanks the eight generated sections but leaves the user's notes, and does not refresh the
    /// organizer; Clear adds both.
    /// </summary>
    public void ClearSections() {
      Document.SetSectionText(TitleSectionId, EmptyParagraph);
      Document.SetSectionText(HeadingSectionId, EmptyParagraph);
      Document.SetSectionText(AttachmentsSectionId, EmptyParagraph);
      Document.SetSectionText(DividerSectionId, EmptyParagraph);
      Document.SetSectionText(RelationsSectionId, EmptyParagraph);
      Document.SetSectionText(NeighborsSectionId, EmptyParagraph);
      Document.SetSectionText(BacklinksSectionId, EmptyParagraph);
      Document.SetSectionText(MentionsSectionId, EmptyParagraph);
    }

    /// <summary>
    /// Unlike the generated sections, notes is emptied with "" rather than EmptyParagraph, and
    /// Refresh then redraws everything once.
    /// </summary>
    public void Clear() {
      ClearSections();
      Document.SetSectionText(NotesSectionId, "");
      Organizer.Refresh();
    }

    /// <summary>
    /// Requires a document with at most one section, and that section empty; otherwise it throws,
    /// and the first message has the section count appended.
    /// </summary>
    private void CreateSections() {
      if (Document.Sections.Count > 1) {
        throw new Exception(Unscramble("", "-´Õñ\u0097\u0098") + string.Format("{0}", Document.Sections.Count));
      }
      if (!Document.IsSectionEmpty(Document.MainSectionId)) {
        throw new Exception(Unscramble("'\u0005\u0012\r\u0012ããà»ÑÌÓÃ×ª¢ó·\u0094\u009B\u009BÖ\u009F`,vwQ\\V\u0018\u001D\u0007*>5@#\u0001\u0016\tîïÿì±åÁÑÚ°áù÷¼\u0080\u008A\u009C\u0088g)se{DXZT&h\u00019)\u0001\u0018?\u001CôæÚðä×âÔÔÏ£¿ú", "õàÇÄóu"));
      }
      // The title reuses the main section, so only eight sections are added.
      TitleSectionId = Document.MainSectionId;
      HeadingSectionId = Document.AddSection(0, null);
      AttachmentsSectionId = Document.AddSection(0, null);
      NotesSectionId = Document.AddSection(100, null);
      DividerSectionId = Document.AddSection(0, null);
      RelationsSectionId = Document.AddSection(0, null);
      NeighborsSectionId = Document.AddSection(0, null);
      BacklinksSectionId = Document.AddSection(0, null);
      MentionsSectionId = Document.AddSection(0, null);
      // Only the four relation-type sections get the 0.08 spacing; the others keep the document
      // default.
      Document.SetSectionSpacing(RelationsSectionId, 0.08);
      Document.SetSectionSpacing(NeighborsSectionId, 0.08);
      Document.SetSectionSpacing(BacklinksSectionId, 0.08);
      Document.SetSectionSpacing(MentionsSectionId, 0.08);
      // Every section except notes is made read-only and is excluded from search. Only title,
      // heading and attachments are made non-collapsible, so the relation-type sections stay
      // collapsible, which IsParagraphExpanded and ExpandParagraph rely on.
      Document.SetSectionEditable(TitleSectionId, false);
      Document.SetSectionEditable(HeadingSectionId, false);
      Document.SetSectionEditable(AttachmentsSectionId, false);
      Document.SetSectionEditable(DividerSectionId, false);
      Document.SetSectionEditable(RelationsSectionId, false);
      Document.SetSectionEditable(BacklinksSectionId, false);
      Document.SetSectionEditable(NeighborsSectionId, false);
      Document.SetSectionEditable(MentionsSectionId, false);
      Document.SetSectionSearchable(TitleSectionId, false);
      Document.SetSectionSearchable(HeadingSectionId, false);
      Document.SetSectionSearchable(AttachmentsSectionId, false);
      Document.SetSectionSearchable(DividerSectionId, false);
      Document.SetSectionSearchable(RelationsSectionId, false);
      Document.SetSectionSearchable(BacklinksSectionId, false);
      Document.SetSectionSearchable(NeighborsSectionId, false);
      Document.SetSectionSearchable(MentionsSectionId, false);
      Document.SetSectionCollapsible(TitleSectionId, false);
      Document.SetSectionCollapsible(HeadingSectionId, false);
      Document.SetSectionCollapsible(AttachmentsSectionId, false);
    }

    /// <summary>
    /// These four flags change only in ReadExpandedStates and are applied by AutoExpandSections
    /// after the next load, so the user's open or closed choices carry over from one thought to the
    /// next.
    /// </summary>
    public bool RelationsExpanded {
      get;
      private set;
    }

    public bool NeighborsExpanded {
      get;
      private set;
    }

    public bool BacklinksExpanded {
      get;
      private set;
    }

    public bool MentionsExpanded {
      get;
      private set;
    }

    /// <summary>
    /// Each flag is updated only when IsParagraphExpanded returns a value, so a section that is
    /// currently empty or missing its paragraph keeps its previous flag.
    /// </summary>
    public void ReadExpandedStates() {
      if (!_sectionsDisplayed) {
        return;
      }
      // Offset 1 because the relations header written in UpdateRelationsAsync starts with
      // ParagraphBreak, which makes the section's first paragraph an empty one.
      bool? expanded = IsParagraphExpanded(RelationsSectionId, 1);
      if (expanded.HasValue) {
        RelationsExpanded = expanded.Value;
      }
      expanded = IsParagraphExpanded(NeighborsSectionId, 0);
      if (expanded.HasValue) {
        NeighborsExpanded = expanded.Value;
      }
      expanded = IsParagraphExpanded(BacklinksSectionId, 0);
      if (expanded.HasValue) {
        BacklinksExpanded = expanded.Value;
      }
      expanded = IsParagraphExpanded(MentionsSectionId, 0);
      if (expanded.HasValue) {
        MentionsExpanded = expanded.Value;
      }
    }

    /// <summary>
    /// Returns at once if the user is editing title or heading, so typed text is never replaced
    /// mid-edit.
    /// </summary>
    public void UpdateTitle(Guid id, EntityKind type, bool showEmptyLabel) {
      if (Document.IsEditing(TitleSectionId) || Document.IsEditing(HeadingSectionId)) {
        return;
      }
      string name = _brain.GetName(id, type);
      string label = _brain.GetLabel(id, type);
      string currentTitle = GetTitleText().Trim();
      string currentHeading = GetHeadingText().Trim();
      if (_editor.ShowThoughtTitle) {
        // The title is rebuilt when the name differs from what is shown, when the name is empty,
        // or when the caret is outside the title; otherwise the current text is left alone under
        // the caret.
        if (name != currentTitle || name.Length == 0 || Document.GetSectionAt(Organizer.Selection.Start) != TitleSectionId) {
          Document.SetSectionText(TitleSectionId, BuildTitle(id, type));
        }
      } else {
        Document.SetSectionText(TitleSectionId, EmptyParagraph);
      }
      if (_editor.ShowThoughtTitle && _editor.ShowLabels) {
        TextPosition start;
        TextPosition end;
        Document.GetSectionRange(HeadingSectionId, true, out start, out end);
        // Compares paragraph indexes only, so any caret position on the heading's first paragraph
        // counts as selected.
        bool isSelected = Organizer.Selection.Start.ParagraphIndex == start.ParagraphIndex;
        // Branch order matters: links always get a blank heading; then, with no label and no caret
        // on the heading, either the empty placeholder (if showEmptyLabel) or a blank; otherwise
        // rebuild when the label differs or the caret is elsewhere.
        if (type == EntityKind.Link) {
          Document.SetSectionText(HeadingSectionId, EmptyParagraph);
        } else if (showEmptyLabel && string.IsNullOrEmpty(label) && !isSelected) {
          Document.SetSectionText(HeadingSectionId, Unscramble("t}FL", "n\u001E$¦Ä") + string.Format("{0}{1}{2}{3}", FieldMarker, '\uF400', '\uF400', FieldMarker));
        } else if (string.IsNullOrEmpty(label) && !isSelected) {
          Document.SetSectionText(HeadingSectionId, EmptyParagraph);
        } else if (label != currentHeading || Document.GetSectionAt(Organizer.Selection.Start) != HeadingSectionId) {
          Document.SetSectionText(HeadingSectionId, BuildHeading(id, type));
        }
        // Links get the link name as the title hint and return before any heading hint is set.
        if (type == EntityKind.Link) {
          Document.SetSectionHint(TitleSectionId, _brain.GetLinkName(id));
          return;
        }
        Document.SetSectionHint(TitleSectionId, name);
        Document.SetSectionHint(HeadingSectionId, Strings.Get(Unscramble("8\u0012ðîáÜÄÎÚÚÎí\u008F¿¬º\u0094¡\u0095\u0099ffAt~EH\\T.-5%", "{\u001B]\u0082ý®"), 0, false));
        return;
      }
      // Reached when titles or labels are hidden; the heading is blanked even though the title
      // branch may have written a title.
      Document.SetSectionText(HeadingSectionId, EmptyParagraph);
    }

    public string BuildTitle(Guid id, EntityKind type) {
      string iconPath = GetIconPath(id, type);
      string inlineIcon = "";
      string iconAbove = "";
      string iconAfter = "";
      if (iconPath != null) {
        iconPath = iconPath.Replace('\\', '/');
        iconPath = iconPath.Replace(Unscramble("À", ""), Unscramble("¥³¾", "\u0004¡¨2á\u009A"));
        iconPath = iconPath.Replace(Unscramble("L", "tì\u0093p\u001AL\u00AD"), Unscramble("éçë", "Æ\u0099C)k)"));
        if (_editor.IconPosition == IconPosition.Inline) {
          inlineIcon = Unscramble("P#\"®", "\náx\r") + iconPath + Unscramble("", "");
        } else if (_editor.IconPosition == IconPosition.Above) {
          iconAbove = Unscramble("\u0003rm\u001F", "") + iconPath + Unscramble("59SBVM(z}f,GC", ".)\u009B#õ4½º«\u008A}") + ParagraphBreak + Unscramble("ý", "ËFW\u008E{]");
        } else if (_editor.IconPosition == IconPosition.After) {
          iconAfter = Unscramble("aS\"Ý¯", "\r\u008E´\u001B\u001C") + iconPath + Unscramble("\u008F\u0097Í¨¬»¾à×Ø\u0082Ý(", "\u001C¯æùÔÅx¥¶");
        }
      }
      string name = _brain.GetName(id, type);
      // iconAbove comes first, so in Above mode the icon paragraph and its ParagraphBreak precede
      // the title field.
      return iconAbove + Unscramble("T^", "") + string.Format("{0}{1}{2}{3}{4}{5}{6}", inlineIcon, FieldMarker, '\uF400', name, '\uF400', FieldMarker, iconAfter);
    }

    /// <summary>
    /// Reads the link at the caret; with no URL it returns null and a null color. Thought and
    /// external-thought links get a label styled with theme colors, overridden by the thought's own
    /// colors when set, and mentionColor set to the notes background. Any other URL is wrapped in a
    /// temporary WebLink attachment only so the editor can pick an icon, and the URL itself becomes
    /// the label.
    /// </summary>
    public string BuildLinkPreview(out SKColor? mentionColor) {
      string text, url;
      TextPosition position;
      bool isImage;
      Organizer.GetLinkAt(Organizer.Selection.Start, out text, out url, out position, out isImage);
      LinkKind kind;
      Guid thoughtId = default;
      string iconMarkdown, label;
      Guid linkBrainId = default;
      if (url != null) {
        kind = BrainUtils.ParseUrl(url, ref linkBrainId, ref thoughtId);
        iconMarkdown = "";
        if (kind == LinkKind.Thought || kind == LinkKind.ExternalThought) {
          SKColor background = ToSKColor(_brain.Context.Theme.Colors.ThoughtBackground);
          SKColor foreground = ToSKColor(_brain.Context.Theme.Colors.ThoughtForeground);
          Thought thought = _brain.GetThought(thoughtId).Thought;
          if (thought != null) {
            ((Graph.Repository<Thought>)_brain.GetThoughts()).Load(thought);
            background = thought.BackgroundColor.HasValue ? ToSKColor(thought.BackgroundColor.Value) : background;
            foreground = thought.ForegroundColor.HasValue ? ToSKColor(thought.ForegroundColor.Value) : foreground;
          }
          // The foreground, which may be the thought's own color, is blended with the notes
          // background at factor 0.4 before being written into the style.
          foreground = ColorUtils.Blend(foreground, ToSKColor(_brain.Context.Theme.Colors.NotesBackground), 0.4000000059604645);
          mentionColor = ToSKColor(_brain.Context.Theme.Colors.NotesBackground);
          string style;
          if (thought != null) {
            string iconPath = GetIconPath(thoughtId, EntityKind.Thought);
            if (iconPath != null) {
              iconPath = iconPath.Replace('\\', '/');
              iconPath = iconPath.Replace(Unscramble("*", "ÑgÔó:E[{å\u001A±Kö7"), Unscramble("\u0096\u008Eñ", "s h·"));
              iconPath = iconPath.Replace(Unscramble("f", ""), Unscramble("-;'", "xÎ\u0084<e\u000C"));
              iconMarkdown = string.Concat(Unscramble("\u0099ä\u009Bå", ""), iconPath, Unscramble(".0oGQD\u001AV %42\u0015U^GMô¯»", ""));
            }
            label = thought.Name;
          } else {
            label = Strings.Get(Unscramble("p!8!8\u0007\u0002@1\u0019ðþøöþÒÄÛÕ\u0096¡¿¢¹\u008D\u0098½\u0095vO\u007FbpA", "\n7\u001EÝ9³Ò"), 0, false);
          }
          style = string.Concat(new string[] { Unscramble("", "xÔ\u0012yáeêEM=GÎ"), SkiaColorExtensions.ToHtml(background), Unscramble(">nryJO]YH*/\u007F:\u000F\u000B\u0001\u0007F", "zðÁ×de\u0014\u008A|å¶\\\u0008("), SkiaColorExtensions.ToHtml(foreground), Unscramble("\u0097\u0095ù", "Äã\u0094xß°ôÁjô¿n") });
          label += style;
        } else {
          mentionColor = null;
          AttachmentInfo attachment = new AttachmentInfo(new AttachmentEntity(BrainId, thoughtId, EntityKind.Thought, text, url, 0L, default(DateTime?), AttachmentType.WebLink, 0d), "");
          string icon = GetAttachmentIcon(attachment);
          if (icon != null) {
            icon = icon.Replace('\\', '/');
            icon = icon.Replace(Unscramble("æ", "\u0091\tö=ó{\u0018\u00A0l$¾>`"), Unscramble("ÊÂÍ", ""));
            icon = icon.Replace(Unscramble("\u0015", "\u009A¸Ê\u001E;Ñ°e"), Unscramble("\t\u0007\u000B", ""));
            iconMarkdown = string.Concat(Unscramble("*ID\u0008", ""), icon, Unscramble("", ";u²å¥\u000CÌþ\u0085:"));
          }
          label = url;
        }
        // With an icon the label is wrapped together with the icon markup; without one only the
        // label is wrapped.
        if (!string.IsNullOrEmpty(iconMarkdown)) {
          return string.Concat(new string[] { Unscramble("\u0008", ""), iconMarkdown, Unscramble("í", "Ë¸\t@öì°á\u009C"), label, Unscramble("\n", "") });
        }
        return string.Concat(Unscramble("\u001C", "3hPP\u00A0"), label, Unscramble("ã", "\u009Ax\u0008¨["));
      }
      mentionColor = null;
      return null;
    }

    /// <summary>
    /// ToArgb packs alpha, red, green and blue into an int; the unchecked cast to uint keeps those
    /// bits, so an opaque color with a negative int value becomes the same 0xAARRGGBB value SKColor
    /// expects.
    /// </summary>
    private static SKColor ToSKColor(ThemeColor color) {
      return new SKColor((uint)color.ToArgb());
    }

    /// <summary>
    /// Same field layout as the title, so GetHeadingText can read the label back as field 0.
    /// </summary>
    public string BuildHeading(Guid id, EntityKind type) {
      string label = _brain.GetLabel(id, type);
      return Unscramble("íöÿÃ", "") + string.Format("{0}{1}{2}{3}{4}", FieldMarker, '\uF400', label, '\uF400', FieldMarker);
    }

    /// <summary>
    /// Finds other thoughts whose notes contain this thought's path (search hits plus cached notes,
    /// excluding the thought itself) and rewrites each regex match of the old name next to that
    /// path into the new name with a URL built from UrlPrefix, the path and the encoded new name.
    /// Each changed note is saved with NotesUpdateReason.MentionRename, and any exception is logged
    /// rather than rethrown.
    /// </summary>
    private async Task UpdateMentionLinksAsync(Guid thoughtId, EntityKind type, string oldName, string newName) {
      await Task.Run(() => {
        try {
          string path = ThoughtPaths.GetPath(thoughtId);
          List<SearchResult> results = _brain.Search(path, true, false).Where(r => r.MatchLocation == SearchMatchLocation.Notes && r.EntityId != thoughtId).ToList();
          List<SearchResult> cached = FindCachedNotes(path).Where(r => r.EntityId != thoughtId).ToList();
          // Cached entries are added only when search did not already return the same entity, so a
          // thought is not processed twice.
          results.AddRange(cached.Where(c => !results.Any(r => r.EntityId == c.EntityId)));
          // Both oldName and path are passed through Regex.Escape, so characters such as '(' or
          // '.' in a name match literally, and IgnoreCase lets differently cased copies of the old
          // name match too.
          Regex linkRegex = new Regex(Unscramble("\u000F\u0001", "") + Regex.Escape(oldName) + Unscramble("", "") + Regex.Escape(path) + Unscramble("A\u000Bplei\u001Ad|\0J", "æ\u000Eó4ÍrB\u0089,aØ\"\u001F"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
          foreach (SearchResult result in results) {
            if (result.Entity.SearchableEntityType == SearchableEntityType.Thought) {
              Thought thought = _brain.GetThought(result.EntityId).Thought;
              string notesFormat;
              DateTime modified;
              string notes = _brain.GetNotes(thought.Id, EntityKind.Thought, out notesFormat, out modified, false);
              MatchCollection matches = linkRegex.Matches(notes);
              if (matches != null && matches.Count > 0) {
                string url = BrainUtils.UrlPrefix + path + "/" + Brain.EncodeName(newName);
                string replacement = Unscramble("\u0089", "ñoÊ¦¾²ë") + newName + Unscramble("\u0006J", "Ûìì¥\u009Eªr\\") + url + Unscramble("\u0087", "r\u00AD\u0010~A÷¤±}®");
                // string.Replace replaces every occurrence, so after the first match a repeated
                // identical match value finds nothing left to replace.
                foreach (Match match in matches) {
                  notes = notes.Replace(match.Value, replacement);
                }
                _brain.SetNotes(result.EntityId, EntityKind.Thought, notes, false, NotesUpdateReason.MentionRename);
              }
            }
          }
        } catch (Exception ex) {
          Log.Warn(LogMessage.Create(Unscramble("", ""), new object[] { ex }), 346);
        }
      });
    }

    /// <summary>
    /// Starts the rewrite without awaiting it, so this returns before any notes change; failures
    /// are caught and logged inside the task.
    /// </summary>
    public void UpdateMentionLinks(Guid thoughtId, EntityKind type, string oldName, string newName) {
      UpdateMentionLinksAsync(thoughtId, type, oldName, newName);
    }

    /// <summary>
    /// Returns null for anything that is not a thought and for thoughts whose icon is empty or not
    /// stored as a file; only a file location is returned.
    /// </summary>
    private string GetIconPath(Guid id, EntityKind type) {
      if (type != EntityKind.Thought) {
        return null;
      }
      Thought thought = _brain.GetThought(id).Thought;
      ((Graph.Repository<Thought>)_brain.Context.Thoughts).Load(thought);
      if (!thought.Icon.IsEmpty) {
        if (thought.Icon.LocationType == IconLocationType.File) {
          return thought.Icon.Location;
        }
      }
      return null;
    }

    /// <summary>
    /// Order of checks: hidden attachments blank the section; a failed lookup logs the joined
    /// errors and shows a localized message (given ParagraphBreak as its argument); an empty list
    /// blanks the section; otherwise an oversized calendar is trimmed and the markup is built.
    /// </summary>
    public void UpdateAttachments(Guid id, EntityKind type) {
      if (!_editor.ShowAttachments) {
        Document.SetSectionText(AttachmentsSectionId, EmptyParagraph);
        return;
      }
      Result<List<AttachmentInfo>> result = _brain.GetAttachments(id, type, false, true);
      if (!result.IsSuccess()) {
        Log.Error(LogMessage.Create(Unscramble("³\u008Fwca:SM[DT!=;7\u0007G\u000F\u0001\u0008âéùõúÈÙÇ\u0081â", "") + string.Join(Unscramble("®©", "j\u000C¦e'm"), result.Errors), Array.Empty<object>()), 374);
        Document.SetSectionText(AttachmentsSectionId, Strings.Get(Unscramble("", "E}`4?\u008A$\u009A|6;\u00A0"), new string[] { ParagraphBreak }));
        return;
      }
      if (result.Item.Count == 0) {
        Document.SetSectionText(AttachmentsSectionId, EmptyParagraph);
        return;
      }
      bool eventsTruncated = false;
      AttachmentInfo calendar = result.Item.FirstOrDefault(a => a.Type == AttachmentType.CalendarEvents);
      // TrimCalendarEvents changes calendar.CalendarEvents in place, so the builder below sees at
      // most 50 events; for example, 73 events become 50, and eventsTruncated makes the builder
      // add a "50 of 73" note.
      if (calendar != null && calendar.CalendarEvents.Count > MaxCalendarEvents) {
        TrimCalendarEvents(calendar.CalendarEvents);
        eventsTruncated = true;
      }
      Document.SetSectionText(AttachmentsSectionId, BuildAttachments(id, type, result, eventsTruncated));
    }

    /// <summary>
    /// Same preparation as UpdateAttachments but returns the markup instead of writing it, returns
    /// "" on failure or when there are no attachments, and does not look at ShowAttachments.
    /// </summary>
    public string BuildAttachments(Guid id, EntityKind type) {
      Result<List<AttachmentInfo>> result = _brain.GetAttachments(id, type, false, true);
      if (!result.IsSuccess() || result.Item.Count == 0) {
        return "";
      }
      bool eventsTruncated = false;
      AttachmentInfo calendar = result.Item.FirstOrDefault(a => a.Type == AttachmentType.CalendarEvents);
      if (calendar != null && calendar.CalendarEvents.Count > MaxCalendarEvents) {
        TrimCalendarEvents(calendar.CalendarEvents);
        eventsTruncated = true;
      }
      return BuildAttachments(id, type, result, eventsTruncated);
    }

    /// <summary>
    /// Builds one of two layouts. In table mode there is a header row with two or three localized
    /// column titles, depending on ShowAttachmentDates, then one row per item. In flowing mode an
    /// organizer divider line opens the block and file entries follow inline. Calendar events are
    /// listed newest first with their formatted time range, files carry CounterMarker-wrapped
    /// counters, and the footer repeats the final file count in table mode.
    /// </summary>
    private string BuildAttachments(Guid id, EntityKind type, Result<List<AttachmentInfo>> result, bool eventsTruncated) {
      StringBuilder builder = new StringBuilder();
      string divider;
      // cellStyle embeds the editor's SmallFontSize and is appended after each cell's content.
      string cellStyle = Unscramble("ª¿íÑÕßßüê©¹³\u0090Æ\u0081\u0090{m5", "±P(fAÂZ") + string.Format("{0}", _editor.SmallFontSize) + Unscramble("©±³\u009B", "4\u000B\u0086Æ=|\u0081!hÑÇµ");
      if (_editor.UseAttachmentTable) {
        divider = "";
        if (_editor.ShowAttachmentDates) {
          builder.Append(Unscramble("G", "ö\u0013|´7èÔ&\u009C") + Strings.Get(Unscramble("ïÇÛÓÎ\u0081¯»\u00AD\u008F\u0095À´\u0088pjqqMB@Ar\"'4", ""), 0, false) + Unscramble("%MJTU", "hÊÏVÆå\u0091zp8à\tcü\u0003\u001E") + Strings.Get(Unscramble("", "t\u008C<\u0017¥©©éP"), 0, false) + Unscramble("p>7\u001B\u0008", "ý½\u008FÀó\u0081Hp¸") + Strings.Get(Unscramble("", ""), 0, false) + Unscramble("C", "") + string.Format("{0}{1}", ParagraphBreak, '\uF403'));
        } else {
          builder.Append(Unscramble("\u0002", "") + Strings.Get(Unscramble("", ""), 0, false) + Unscramble("Y\u0001\u001E\0a", "") + Strings.Get(Unscramble("", ""), 0, false) + Unscramble("S", "\u000EÜ\\çæ\u0091º") + string.Format("{0}{1}", ParagraphBreak, '\uF403'));
        }
      } else {
        // Only flowing mode has a divider; in table mode it stays "" and is never used.
        divider = MarkdownUtils.ToLine(Organizer.GetSymbol(SymbolKind.Divider));
        builder.Append(divider + ParagraphBreak + cellStyle);
      }
      int itemCount = 0;
      int fileCount = 0;
      string footer;
      foreach (AttachmentInfo attachment in result.Item) {
        SectionReference reference;
        string icon = GetAttachmentIcon(attachment);
        if (attachment.Type == AttachmentType.CalendarEvents) {
          // OrderByDescending builds a new list, so the attachment's own event list keeps whatever
          // order it already had.
          List<CalendarEvent> events = attachment.CalendarEvents.OrderByDescending(e => e.StartDateTime).ToList();
          if (!_editor.UseAttachmentTable) {
            builder.Append(string.Format("{0}", '\uF403') + Unscramble("×", "") + divider + Unscramble("\u0097·\u008Fdf{6NQF_X2>2xqYJ5\u0019\u000Bã¢ÀòÏÌÌ", "Ød§\u0007þ\u0084Ø§") + string.Format("{0}{1}", ParagraphBreak, '\uF403'));
          }
          if (eventsTruncated) {
            // totalCount is fetched again from the brain because the attachment's list may already
            // have been trimmed; shownCount is that trimmed count.
            int totalCount = _brain.GetCalendarData(id).CalendarEvents.Count;
            int shownCount = attachment.CalendarEvents.Count;
            // The note's color is the organizer foreground blended with its background at 0.4.
            string noteStyle = Unscramble("ÓØ\u0084\u008A\u007Faq&\0J_[Q7v", "°M¤G«¤Sk") + string.Format("{0}", ColorUtils.Blend(Organizer.Colors.Foreground, Organizer.Colors.Background, 0.4)) + Unscramble("¶òôÌÝ\u009DÄ×¿©éâÑÍÍßÇ", "\u0017RTÏE");
            builder.Append(Unscramble("¢Ó", ">÷Å¬×R\u001BNýßø") + string.Format(Strings.Get(Unscramble("ó«¿·ª¥\u0083\u0087\u0081\u0093v%^pMNZpJ&$%+\u001B\u000F\u001E\u0004\u0017ãðõó×ËâÜÎ¤", "\u000C¹Ï(¼k\u007F"), 0, false), shownCount, totalCount) + noteStyle + Unscramble("§", "") + ParagraphBreak);
          }
          foreach (CalendarEvent calendarEvent in events) {
            string when = EventFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
            // The reference's string form, carrying the event id, is embedded in the entry markup.
            reference = new SectionReference(ReferenceKind.CalendarEvent, new object[] { calendarEvent.Id });
            string image = Unscramble("t\u0007>B", "À+G\"?ûÎF") + icon + Unscramble("FH\u0007\u001Fùü¢þøÍÌÚÍýöüå¬ÇÃ", "");
            // The summary is passed through MarkdownUtils.Escape so markdown characters in event
            // text are not interpreted.
            string entry = Unscramble("\u0085", "çÛ\u0088\u00925") + image + ThinSpace + MarkdownUtils.Escape(calendarEvent.Summary, true) + Unscramble("/Q", "fv+j\u0004¼*") + string.Format("{0}", reference) + Unscramble("s", "ð\u0084E\u009FÝ");
            builder.Append(Unscramble("\\!", "") + entry + cellStyle + Unscramble("¦", "`åe/&5þ²\u0084S\u0007") + when + cellStyle + Unscramble("\u0085", "") + ParagraphBreak);
            itemCount++;
          }
          if (!_editor.UseAttachmentTable) {
            builder.Append(Unscramble("\u0091", "ÎÚÍ$õMÈ\u009E") + divider + ParagraphBreak + cellStyle);
          }
        } else {
          reference = new SectionReference(ReferenceKind.Attachment, new object[] { attachment.AttachmentId });
          string name = MarkdownUtils.Escape(attachment.DisplayName, true);
          string extraAttributes = "";
          if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder) {
            extraAttributes = Unscramble("¤ÉÛÑÉ®¨©ê»\u009D\u0098\u0096\u0088lh|:xL@V", "á\u0092\u0082¨.ªÀ*");
          }
          string image = Unscramble("\u0097æ\u0099ã", "ï}\u0092¶4)") + icon + Unscramble("&(g\u007FY\\\u0002^X-,:-]V\\E\u000C", "Áë±¥ob\u009E") + extraAttributes + Unscramble("\u008F\u009B", "\u0093\u00AD$F\u0092");
          if (_editor.UseAttachmentTable) {
            string entry = Unscramble("ò", "üÕ\u0002Ô") + image + ThinSpace + name + Unscramble("\u0014x", "") + string.Format("{0}", reference) + Unscramble("s", "Á!\u008Bë\u0098");
            // Size is filled in only for external files, internal files and internal folders;
            // external folders, web links and other types get an empty size cell.
            string size = attachment.Entity.Type == AttachmentType.ExternalFile || attachment.Entity.Type == AttachmentType.InternalFile || attachment.Entity.Type == AttachmentType.InternalFolder ? _editor.FormatFileSize(attachment.Entity.DataLength) : "";
            if (_editor.ShowAttachmentDates) {
              DateTime? modified = null;
              // Only files get a modification date; folders and links leave the date cell empty.
              if (attachment.Entity.Type == AttachmentType.InternalFile || attachment.Entity.Type == AttachmentType.ExternalFile) {
                modified = attachment.Entity.FileModificationDateTime;
              }
              // Stored times are converted with ToLocalTime before formatting.
              string date = modified.HasValue ? BrainUtils.FormatDateTime(modified.Value.ToLocalTime(), false) : "";
              builder.Append(Unscramble(",Q", "&<Ìöö<") + string.Format("{0}{1}{2}{3}{4}", CounterMarker, fileCount, CounterMarker, entry, cellStyle) + Unscramble(")", " AÑ\"\u000E'äT²ú*'") + date + cellStyle + Unscramble("\u007F", "U(ÁÃ~çøè") + size + cellStyle + Unscramble("^", "\u0017¡@)þ5tÊ¬\u0084") + ParagraphBreak);
            } else {
              builder.Append(Unscramble(":K", "à~Ë\u0005\u0019Ë") + string.Format("{0}{1}{2}{3}{4}", CounterMarker, fileCount, CounterMarker, entry, cellStyle) + Unscramble("ö", "qß4\u0005ýG5") + size + cellStyle + Unscramble("Ê", "") + ParagraphBreak);
            }
          } else {
            // In flowing mode the counter 0 is written once before the first file, and each entry
            // is followed by fileCount + 1; three files give markers around 0, then 1, 2 and 3
            // after the entries.
            if (fileCount == 0) {
              builder.Append(string.Format("{0}{1}{2}", CounterMarker, fileCount, CounterMarker));
            }
            // Ordinary spaces become no-break spaces (U+00A0), so a name is not split across lines
            // when the inline list wraps.
            name = name.Replace(' ', '\u00A0');
            string entry = Unscramble("a", "") + image + ThinSpace + name + Unscramble("\u0011{", "®±ä\u0007\t\u001DÏÞ\u0010¤Q0]") + string.Format("{0}", reference) + Unscramble("X", ".é¬¬¼Ý¡\u0011ìD*");
            // The separator goes before every item except the first; itemCount also counts
            // calendar events, so a file listed after events still gets one.
            if (itemCount > 0) {
              builder.Append(Unscramble("Ú", "\u009EKÒ>ér\u0018Ä\u0095Ê|%þ"));
            }
            builder.Append(entry + Unscramble("É", "") + string.Format("{0}{1}{2}", CounterMarker, fileCount + 1, CounterMarker));
          }
          // itemCount counts every entry written, while fileCount counts only non-calendar
          // attachments and drives the counter markers.
          itemCount++;
          fileCount++;
        }
      }
      footer = Unscramble("N", "") + ParagraphBreak;
      if (_editor.UseAttachmentTable) {
        footer = Unscramble("\u0089", "ÑgYðe|_\\") + string.Format("{0}{1}{2}{3}", CounterMarker, fileCount, CounterMarker, ParagraphBreak);
      }
      // Trim removes trailing whitespace and breaks left by the last row before the footer is
      // appended.
      return builder.ToString().Trim() + footer;
    }

    /// <summary>
    /// Sorts newest start first and keeps the first MaxCalendarEvents. Callers invoke it only when
    /// Count exceeds that limit; with 73 events, excess is 23 and indexes 50..72 are removed. With
    /// fewer than 50, RemoveRange would get a negative count and throw.
    /// </summary>
    private void TrimCalendarEvents(List<CalendarEvent> events) {
      if (events == null) {
        return;
      }
      events.Sort((a, b) => a.StartDateTime < b.StartDateTime ? 1 : a.StartDateTime > b.StartDateTime ? -1 : 0);
      int excess = events.Count - MaxCalendarEvents;
      events.RemoveRange(MaxCalendarEvents, excess);
    }

    private string GetAttachmentIcon(AttachmentInfo attachment) {
      return _editor.GetAttachmentIconPath(attachment);
    }

    /// <summary>
    /// Resets only the displayed flag, which pauses ReadExpandedStates until the next load chain
    /// ends in AutoExpandSections.
    /// </summary>
    public void OnThoughtChanging(Guid id, EntityKind type) {
      _sectionsDisplayed = false;
    }

    /// <summary>
    /// Joins the four relation-type sections in display order with a one-character separator.
    /// </summary>
    public string GetSectionsText() {
      return string.Join(Unscramble("«", "\u00889\u0086Y\rÛ^"), new string[] { Document.GetSectionText(RelationsSectionId), Document.GetSectionText(NeighborsSectionId), Document.GetSectionText(BacklinksSectionId), Document.GetSectionText(MentionsSectionId) });
    }

    /// <summary>
    /// Neighbors are fetched only for thoughts, so links and other kinds, a failed lookup, or all
    /// three relation options turned off blank every relation-type section and the divider.
    /// Otherwise a header with the display name goes into the relations section, the neighbors
    /// listing is built if enabled, and the backlinks-then-mentions chain starts. The divider is
    /// written last.
    /// </summary>
    public async Task UpdateRelationsAsync(Guid id, EntityKind type, bool keepPrevious, bool runInBackground) {
      Graph.Neighborhood neighbors = null;
      NeighborsResult result = null;
      if (type == EntityKind.Thought) {
        result = _brain.GetNeighbors(id, _editor.RelationsFilter, false);
        if (result.IsSuccess()) {
          neighbors = result.Data;
        }
      }
      if (neighbors == null || !_editor.ShowRelations && !_editor.ShowBacklinks && !_editor.ShowMentions) {
        Document.SetSectionText(DividerSectionId, EmptyParagraph);
        Document.SetSectionText(RelationsSectionId, EmptyParagraph);
        Document.SetSectionText(NeighborsSectionId, EmptyParagraph);
        Document.SetSectionText(BacklinksSectionId, EmptyParagraph);
        Document.SetSectionText(MentionsSectionId, EmptyParagraph);
        return;
      }
      string header = ParagraphBreak + Unscramble("{[\\¥\u00AD", "\u001C\u00A0êÉD×o|") + MarkdownUtils.Escape(GetDisplayName(id, type), false) + ParagraphBreak;
      Document.SetSectionText(RelationsSectionId, header);
      if (_editor.ShowRelations) {
        StringBuilder relations = new StringBuilder();
        // The four lists are sorted in place on the Neighborhood object, so they keep this order
        // afterward.
        SortThoughts(neighbors.Parents, _editor.SortOrder);
        SortThoughts(neighbors.Siblings, _editor.SortOrder);
        SortThoughts(neighbors.Children, _editor.SortOrder);
        SortThoughts(neighbors.Jumps, _editor.SortOrder);
        // The count covers all four groups, for example 2 parents + 1 jump + 3 siblings + 4
        // children = 10; when it is 0 only the count line is written.
        int count = neighbors.Parents.Count + neighbors.Jumps.Count + neighbors.Siblings.Count + neighbors.Children.Count;
        relations.Append(Unscramble("_\u00A0©²¸", "") + count.ToString(Unscramble("¿È", "bÑ\u0082;v-\u0083")) + Unscramble("%", "?ßb\u0083Ã\u0085") + Strings.Get(Unscramble("", ""), 0, false) + ParagraphBreak);
        Task backlinksTask;
        if (count != 0) {
          bool needsHeader = true;
          // Each parent gets its own header line, because needsHeader is reset to true after every
          // parent.
          foreach (Thought parent in neighbors.Parents) {
            if (needsHeader) {
              relations.Append(Unscramble("íÃØÑ", "ÄókÃ\u0094\"\u00A0>\u009A") + ParagraphBreak);
              needsHeader = false;
            }
            relations.Append(Unscramble("", "»9ÈåÜ\u000E\u0013ÕD") + MarkdownUtils.Escape(parent.Name, true) + Unscramble("ó\u009D", "\u0087$\u00ADU\u0095¹Ã") + GetBelleRen(parent) + Unscramble("l", "\u009D>Q\u0018«;") + ParagraphBreak);
            IEnumerable<Guid> childIds = neighbors.Children.Select(t => t.Id);
            // Children are never listed on their own; a child appears only under a parent that has
            // a link from that parent (ThoughtIdA) to the child (ThoughtIdB).
            int linkedChildren = neighbors.Links.Count(l => l.ThoughtIdA == parent.Id && childIds.Contains(l.ThoughtIdB));
            if (linkedChildren > 0) {
              // Up to 20 linked children are listed by name; with more, say 25, a single line
              // carrying the number 25 is written instead.
              if (linkedChildren <= 20) {
                foreach (Thought child in neighbors.Children) {
                  if (neighbors.Links.Any(l => l.ThoughtIdA == parent.Id && l.ThoughtIdB == child.Id)) {
                    relations.Append(Unscramble("ð\u000B)0ↅ>~", "") + MarkdownUtils.Escape(child.Name, true) + Unscramble("!«", "\u008AXÝ»Hb{Ý") + GetBelleRen(child) + Unscramble("\u0005", "") + ParagraphBreak);
                  }
                }
              } else {
                relations.Append(Unscramble("°¿", "") + string.Format("{0}", linkedChildren) + Unscramble("£", "f´úm\u001Fµ") + Strings.Get(Unscramble("", "2°¶Æ\u00AD"), 0, false) + Unscramble("\u0014", ""));
              }
            }
            needsHeader = true;
          }
          if (neighbors.Jumps.Count > 0) {
            if (needsHeader) {
              relations.Append(Unscramble("?\u0011ng", "") + ParagraphBreak);
              needsHeader = false;
            }
            foreach (Thought jump in neighbors.Jumps) {
              relations.Append(Unscramble("üÝ%↜3A", "Aó\u008F2=\u0007-ãâ¨=") + MarkdownUtils.Escape(jump.Name, true) + Unscramble("t\u0018", "") + GetBelleRen(jump) + Unscramble("~", "þÉr\u001Cø¬ëu\u008B") + ParagraphBreak);
              needsHeader = true;
            }
          }
          if (neighbors.Siblings.Count > 0) {
            if (needsHeader) {
              relations.Append(Unscramble("", "l1Ä´ÄM\u0098") + ParagraphBreak);
              needsHeader = false;
            }
            foreach (Thought sibling in neighbors.Siblings) {
              relations.Append(Unscramble("±âéð⅄þÅ·", "\u009EpXT\u009B®Áù") + MarkdownUtils.Escape(sibling.Name, true) + Unscramble("Ð¼", "\u001A¯tO}@×pXÇ") + GetBelleRen(sibling) + Unscramble("±", "2sôýÀ\u0084Ýçõ_}J\\") + ParagraphBreak);
              needsHeader = true;
            }
          }
          // Every path through the groups above leaves needsHeader true, so this closing line is
          // written whenever count is nonzero.
          if (needsHeader) {
            relations.Append(Unscramble(">\u0016od", "") + ParagraphBreak);
          }
        }
        // In foreground mode the whole chain is awaited, so backlinks and mentions are written
        // before the neighbors text. In background mode, with keepPrevious false, both sections
        // are blanked at once, so the previous thought's results are not shown while the new ones
        // load.
        backlinksTask = LoadBacklinksAsync(id, type, neighbors, runInBackground);
        if (!runInBackground) {
          await backlinksTask;
        } else if (!keepPrevious) {
          Document.SetSectionText(BacklinksSectionId, EmptyParagraph);
          Document.SetSectionText(MentionsSectionId, EmptyParagraph);
        }
        Document.SetSectionText(NeighborsSectionId, relations.ToString());
      } else {
        // With relations hidden the backlink chain still runs, but the neighbors section is
        // blanked instead of filled.
        Task backlinksTask = LoadBacklinksAsync(id, type, neighbors, runInBackground);
        if (!runInBackground) {
          await backlinksTask;
        } else if (!keepPrevious) {
          Document.SetSectionText(BacklinksSectionId, EmptyParagraph);
          Document.SetSectionText(MentionsSectionId, EmptyParagraph);
        }
        Document.SetSectionText(NeighborsSectionId, EmptyParagraph);
      }
      Document.SetSectionText(DividerSectionId, ParagraphBreak + Unscramble("í", "TÝtAM") + ParagraphBreak);
    }

    /// <summary>
    /// The comparer is built with the editor's sort order and then given sortOrder; every caller
    /// passes _editor.SortOrder, so both are the same. The list is sorted in place.
    /// </summary>
    private void SortThoughts(List<Thought> thoughts, SortOrder sortOrder) {
      ThoughtComparer comparer = new ThoughtComparer(_editor.SortOrder, _brain.GetThoughts(), _brain.Storage.Links);
      comparer.SortOrder = sortOrder;
      thoughts.Sort(comparer.AsComparison());
    }

    /// <summary>
    /// Returns null when the section spans a single paragraph (start and end on the same index) or
    /// when start + offset is not a paragraph; otherwise it returns the organizer's expanded state
    /// for that paragraph.
    /// </summary>
    public bool? IsParagraphExpanded(Guid sectionId, int offset = 0) {
      TextPosition start, end;
      Document.GetSectionRange(sectionId, false, out start, out end);
      if (end.ParagraphIndex == start.ParagraphIndex) {
        return null;
      }
      int index = start.ParagraphIndex + offset;
      if (!Document.ParagraphExists(index)) {
        return null;
      }
      return Organizer.IsExpanded(index);
    }

    /// <summary>
    /// Toggles only when the paragraph is collapsed, so calling it on an already expanded paragraph
    /// changes nothing.
    /// </summary>
    public void ExpandParagraph(Guid sectionId, int offset = 0) {
      TextPosition start;
      int index;
      TextPosition end;
      Document.GetSectionRange(sectionId, true, out start, out end);
      index = start.ParagraphIndex + offset;
      if (!Organizer.IsExpanded(index)) {
        Organizer.ToggleExpanded(index, false);
      }
    }

    /// <summary>
    /// A link with an empty name falls back to the brain's link name; every other kind returns
    /// GetName unchanged, even if empty.
    /// </summary>
    public string GetDisplayName(Guid id, EntityKind type) {
      string name = _brain.GetName(id, type);
      if (type == EntityKind.Link && name.Length == 0) {
        name = _brain.GetLinkName(id);
      }
      return name;
    }

    /// <summary>
    /// When backlinks are hidden it blanks the section and still runs mentions with no excluded
    /// paragraphs, but only if the thought is still current. Otherwise it searches for notes
    /// containing this thought's path, lists every paragraph of each found thought that contains
    /// the path, and records those paragraphs so mentions skip them.
    /// </summary>
    private async Task LoadBacklinksAsync(Guid thoughtId, EntityKind type, Graph.Neighborhood neighbors, bool runInBackground) {
      if (!_editor.ShowBacklinks) {
        if (_editor.CurrentThoughtId == thoughtId) {
          Document.SetSectionText(BacklinksSectionId, EmptyParagraph);
          Task mentionsTask = LoadMentionsAsync(thoughtId, type, neighbors, new List<ParagraphRef>());
          if (!runInBackground) {
            await mentionsTask;
          }
        } else {
          Log.Info(LogMessage.Create(Unscramble("UDD^JV(*t)\u0007\u001A\u0005\u001B\nö¬õõÓ\u0088Í×Þ¯§»·\u008B\u0094ÎØÜwdgkCB\u000E]]0j20>\u0008\n\u0011\u001F", ""), Array.Empty<object>()), 700);
        }
        return;
      }
      string thoughtPath = ThoughtPaths.GetPath(thoughtId);
      string searchText = thoughtPath;
      // The search text is normalized by removing a substring or dropping a leading character,
      // while the paragraph test below still looks for the full thoughtPath.
      if (_editor.NormalizeBacklinkPaths) {
        searchText = searchText.Replace(Unscramble("Ô", "íæ$\u0001"), "");
      } else if (searchText.StartsWith(Unscramble("\u0096", ""))) {
        searchText = searchText.Substring(1);
      }
      StringBuilder backlinks = new StringBuilder();
      List<ParagraphRef> linkedParagraphs = new List<ParagraphRef>();
      await Task.Run(() => {
        try {
          List<SearchResult> results = _brain.Search(searchText, true, false).Where(r => r.MatchLocation == SearchMatchLocation.Notes && r.EntityId != thoughtId).ToList();
          List<SearchResult> cached = FindCachedNotes(thoughtPath);
          // Search hits and cache hits are merged by EntityId, so a thought found both ways is
          // read once.
          results.AddRange(cached.Where(c => !results.Any(r => r.EntityId == c.EntityId)));
          List<Thought> thoughts = new List<Thought>();
          int count;
          foreach (SearchResult result in results) {
            if (result.Entity.SearchableEntityType == SearchableEntityType.Thought) {
              Thought thought = _brain.GetThought(result.EntityId).Thought;
              if (!thoughts.Contains(thought)) {
                // Thoughts with ACType 1 are left out only while HidePrivateThoughts is set.
                if (thought.ACType != 1 || !_editor.HidePrivateThoughts) {
                  thoughts.Add(thought);
                }
              }
            }
          }
          SortThoughts(thoughts, _editor.SortOrder);
          count = 0;
          foreach (Thought thought in thoughts) {
            int found = 0;
            string notesFormat;
            DateTime modified;
            string notes = _brain.GetNotes(thought.Id, EntityKind.Thought, out notesFormat, out modified, false);
            // Each note is parsed into a throwaway markdown document so it can be split into
            // paragraphs in the same way as the editor's own text.
            TextDocument document = new TextDocument(DocumentMode.Markdown, false);
            document.SetSectionText(document.MainSectionId, notes);
            for (int i = 0; i < document.ParagraphCount; i++) {
              if (document.GetParagraphText(i).Contains(thoughtPath)) {
                if (found == 0) {
                  // The thought's title line is written once, before its first matching paragraph.
                  backlinks.Append(Unscramble("Xs@<", "2ycCn|\u0093\u0084#N") + MarkdownUtils.Escape(thought.Name, true) + Unscramble(".R", "D\"Ü06¿Q") + GetBelleRen(thought) + Unscramble("\u0080", "") + EntryBreak);
                }
                string paragraph = document.GetParagraphsMarkdown(i, 1, true, true);
                // Leading lines already in the builder are dropped, so shared heading context is
                // not repeated.
                paragraph = RemoveLeadingDuplicates(paragraph, backlinks);
                backlinks.Append(Unscramble("Ì", "[Ýó\u0099y§") + paragraph);
                // The index is counted from the temporary document's paragraph 0;
                // LoadMentionsAsync compares against it to avoid listing the same paragraph twice.
                linkedParagraphs.Add(new ParagraphRef(thought.Id, i));
                found++;
                count++;
              }
            }
          }
          // The count header is inserted at position 0 only after the scan, because the total is
          // not known until then; if an exception occurs first, the builder keeps only the entries
          // written before it, with no header.
          backlinks.Insert(0, Unscramble("ÃÄÍÖÜ", "") + count.ToString(Unscramble("ªÛ", "5Pº¤éÒÌaü")) + Unscramble("«", "") + Strings.Get(Unscramble("mEE]L\u0003)=/\r\u001B^5\u001FæçÿóÏÃÜ", "\u0005\u0095-["), 0, false) + ParagraphBreak);
        } catch (Exception ex) {
          ILogger logger = Log;
          string message = Unscramble("\\XDKEH*%?x,\u0003\u000C\u0006\u0018êàþð¾ÃÃÁ\u009A£©¬½±\u008D\u0085\u0099\u008A;(", "[Õ\u0001æ\u0085");
          logger.Error(LogMessage.Create(message + ex?.ToString(), Array.Empty<object>()), 784);
        }
      });
      // Results are written only if the editor still shows the same thought, so a slow scan cannot
      // overwrite the section of a thought the user has since opened; otherwise only a log line is
      // written.
      if (_editor.CurrentThoughtId == thoughtId) {
        Document.SetSectionText(BacklinksSectionId, backlinks.ToString());
        Task mentionsTask = LoadMentionsAsync(thoughtId, type, neighbors, linkedParagraphs);
        if (!runInBackground) {
          await mentionsTask;
        }
      } else {
        Log.Info(LogMessage.Create(Unscramble("r%'?%7\u000B\u000BS\u0008äûúúé×\u008BÔÖ²ç¬´¿\u0088\u0086\u0098\u0096kt.8<PEDJ\\#m<:\u0011I\u0013\u001F\u001Fëëöþ", "Kà%éÔÏµ?K¡\u008F1"), Array.Empty<object>()), 795);
      }
    }

    /// <summary>
    /// Builds the names to look for: the active thought's name, plus, when MatchCommaSeparatedNames
    /// is on, each comma-separated part that is not also one of the parents' parts. For example,
    /// "Paris, France" under a parent "France" searches for "Paris, France" and "Paris". Found
    /// notes are scanned paragraph by paragraph, and each match not already shown as a backlink
    /// becomes an entry, linked when it is not inside a link or code span.
    /// </summary>
    private async Task LoadMentionsAsync(Guid thoughtId, EntityKind type, Graph.Neighborhood neighbors, List<ParagraphRef> linkedParagraphs) {
      if (!_editor.ShowMentions) {
        if (_editor.CurrentThoughtId == thoughtId) {
          Document.SetSectionText(MentionsSectionId, EmptyParagraph);
          AutoExpandSections();
        } else {
          Log.Info(LogMessage.Create(Unscramble("", "\u0014eãg»å8sv\u001BÄ"), Array.Empty<object>()), 809);
        }
        return;
      }
      StringBuilder mentions = new StringBuilder();
      await Task.Run(() => {
        try {
          int count = 0;
          string name = neighbors.ActiveThought.Name;
          List<string> names = new List<string>();
          names.Add(name);
          if (_editor.MatchCommaSeparatedNames) {
            string[] parts = name.Split(new char[] { ',' });
            if (parts.Length > 1) {
              HashSet<string> parentNames = new HashSet<string>();
              foreach (Thought parent in neighbors.Parents) {
                foreach (string parentPart in parent.Name.Split(new char[] { ',' })) {
                  parentNames.Add(parentPart.Trim());
                }
              }
              foreach (string part in parts) {
                string trimmedPart = part.Trim();
                string strippedPart = BrainUtils.StripNamePrefix(trimmedPart, out _);
                // A part is dropped when either its trimmed form or its prefix-stripped form
                // equals a trimmed part of any parent's name.
                if (!parentNames.Contains(trimmedPart) && !parentNames.Contains(strippedPart)) {
                  names.Add(trimmedPart);
                }
              }
            }
          }
          StringBuilder pattern = new StringBuilder();
          pattern.Append(Unscramble("é", ""));
          foreach (string candidate in names) {
            string trimmed = candidate.Trim();
            string stripped = BrainUtils.StripNamePrefix(trimmed, out _);
            // The builder starts with one character, so Length > 1 means a name has already been
            // added and a separator goes before each name after the first.
            if (pattern.Length > 1) {
              pattern.Append(Unscramble("©", "Â>*ªÁñ"));
            }
            // Each name adds an alternative built from both its trimmed and prefix-stripped forms,
            // escaped with Regex.Escape so they match literally.
            pattern.Append(Unscramble("\u00152", "§Á\u0080_BîÀ") + Regex.Escape(trimmed) + Unscramble("MzczO", "òoaM>ñ") + Regex.Escape(stripped) + Unscramble("\u008E»", ""));
          }
          pattern.Append(Unscramble("ò", "EêRYCÉ\u001Fpô\\<"));
          Regex mentionRegex = new Regex(pattern.ToString(), RegexOptions.Compiled | RegexOptions.IgnoreCase);
          HashSet<Guid> visited = new HashSet<Guid>();
          List<Thought> thoughts = new List<Thought>();
          foreach (string candidate in names) {
            string trimmed = candidate.Trim();
            // Names shorter than two characters are still in the regex but are never used as a
            // search query.
            if (trimmed.Length >= 2) {
              string searchTerm;
              BrainUtils.StripNamePrefix(trimmed, out searchTerm);
              string query = Unscramble("U", "F8\"Ö·,") + searchTerm + Unscramble("\u0004", "");
              List<SearchResult> results = _brain.Search(query, true, false).Where(r => r.MatchLocation == SearchMatchLocation.Notes && r.EntityId != thoughtId).ToList();
              List<SearchResult> cached = FindCachedNotes(searchTerm).Where(r => r.EntityId != thoughtId).ToList();
              results.AddRange(cached.Where(c => !results.Any(r => r.EntityId == c.EntityId)));
              foreach (SearchResult result in results) {
                if (result.Entity.SearchableEntityType == SearchableEntityType.Thought) {
                  Thought thought = _brain.GetThought(result.EntityId).Thought;
                  if (!thoughts.Contains(thought)) {
                    if (thought.ACType != 1 || !_editor.HidePrivateThoughts) {
                      thoughts.Add(thought);
                    }
                  }
                }
              }
            }
          }
          SortThoughts(thoughts, _editor.SortOrder);
          foreach (Thought thought in thoughts) {
            // visited keeps a thought from being scanned twice; together with the Contains check
            // above, each thought's notes are read only once.
            if (!visited.Contains(thought.Id)) {
              visited.Add(thought.Id);
              int found = 0;
              string notesFormat;
              DateTime modified;
              string notes = _brain.GetNotes(thought.Id, EntityKind.Thought, out notesFormat, out modified, false);
              TextDocument document = new TextDocument(DocumentMode.Markdown, false);
              document.SetSectionText(document.MainSectionId, notes);
              TextPosition start, end;
              document.GetSectionRange(document.MainSectionId, false, out start, out end);
              int paragraphIndex = start.ParagraphIndex;
              // Scanning stops after MaxMentionsPerThought entries, or at the last paragraph of
              // the parsed note.
              while (paragraphIndex <= end.ParagraphIndex && found < MaxMentionsPerThought) {
                string paragraph = document.GetParagraphText(paragraphIndex);
                if (!paragraph.Contains(Unscramble("\u00A0-hrn@\u0012F[\\#.}", "éÏìWð®¡º¢\u0098\u0007Ü"))) {
                  // The paragraph is cut to MaxParagraphLength only for this first test; the
                  // markdown used for output comes from the document again below.
                  if (paragraph.Length > MaxParagraphLength) {
                    paragraph = paragraph.Remove(MaxParagraphLength);
                  }
                  Match match = mentionRegex.Match(paragraph);
                  if (match.Success) {
                    int matchIndex = match.Index;
                    // A paragraph already listed under backlinks is skipped, so it never appears
                    // in both sections.
                    if (!linkedParagraphs.Any(p => p.ThoughtId == thought.Id && p.ParagraphIndex == paragraphIndex)) {
                      string markdown = document.GetParagraphsMarkdown(paragraphIndex, 1, false, true);
                      markdown = RemoveLeadingDuplicates(markdown, mentions);
                      // contentStart is one past the last occurrence of a marker character, or 0
                      // when it is absent (-1 + 1), so text before it is kept when links and tags
                      // are stripped.
                      int contentStart = markdown.LastIndexOf(Unscramble("æ", "")) + 1;
                      string plain = markdown;
                      plain = LinkReplacer.Replace(plain, link => "", -1, contentStart);
                      plain = MarkdownUtils.LinkPattern.Replace(plain, "", -1, contentStart);
                      MatchCollection tags = InlineTagRegex.Matches(plain);
                      // With count -1 every match from contentStart onward is removed; the tag
                      // matches are kept so they can be put back later.
                      string withoutTags = InlineTagRegex.Replace(plain, "", -1, contentStart);
                      bool hadTags = withoutTags != plain;
                      plain = withoutTags;
                      // Matching again after links and tags are removed means a name that appears
                      // only inside a link or a tag does not count as a mention.
                      match = mentionRegex.Match(plain, contentStart);
                      if (match.Success) {
                        markdown = plain;
                        match = mentionRegex.Match(markdown, contentStart);
                        if (match.Success) {
                          if (found == 0) {
                            mentions.Append(Unscramble("G~{9", ">ip5U\u009ChÇ6") + MarkdownUtils.Escape(thought.Name, true) + Unscramble(":F", " Ëæ\u00947u") + GetBelleRen(thought) + Unscramble("\\", "") + EntryBreak);
                          }
                          bool canLink;
                          if (hadTags) {
                            // Tag matches come in ascending index order, so inserting each at its
                            // original index rebuilds the tags in their original positions.
                            foreach (Match tag in tags) {
                              markdown = markdown.Insert(tag.Index, tag.Value);
                            }
                          }
                          canLink = true;
                          // The match cannot be linked if it starts inside an existing link span
                          // (the span's end counts as inside) or inside a code span.
                          foreach (MarkdownLinks.Span link in LinkScanner.FindLinks(markdown)) {
                            if (link.Start <= match.Index && link.Start + link.Length >= match.Index) {
                              canLink = false;
                            }
                          }
                          if (MarkdownUtils.GetCodeSpans(markdown).Contains(match.Index)) {
                            canLink = false;
                          }
                          if (canLink) {
                            // The reference carries the viewed thought, the source thought, the
                            // paragraph offset from the section start, matchIndex from the first
                            // raw-text match, the match length and the note's modified ticks.
                            SectionReference reference = new SectionReference(ReferenceKind.Mention, new object[] { thoughtId, thought.Id, paragraphIndex - start.ParagraphIndex, matchIndex, match.Length, modified.Ticks });
                            // The closing part is inserted at the end of the match first, so the
                            // start index used on the next line is still valid.
                            string linked = markdown.Insert(match.Index + match.Length, Unscramble("q\u001B", "") + string.Format("{0}", reference) + Unscramble("î", "Øl¹È\u00ADD") + string.Format("{0}", '\uF404'));
                            linked = linked.Insert(match.Index, string.Format("{0}", '\uF404') + Unscramble("\u008D", "N\u0006i\u0019'¨"));
                            mentions.Append(Unscramble("\t", "{`<êw7\u0092.") + linked + EntryBreak);
                          } else {
                            mentions.Append(Unscramble("\u0010", "`r[ëÐ\u009F\u0088ûÜZã9") + markdown + EntryBreak);
                          }
                          count++;
                          found++;
                        }
                      }
                    }
                  }
                }
                paragraphIndex++;
              }
            }
          }
          // As in backlinks, the count header is inserted at the front only after all thoughts are
          // scanned.
          mentions.Insert(0, Unscramble("", "ÊÃÂXD\u0005B") + count.ToString(Unscramble("\u0007`", "")) + Unscramble("¾", "í\u0008EctNS") + Strings.Get(Unscramble("", "ü\u00AD³úæ"), 0, false) + ParagraphBreak);
        } catch (Exception ex) {
          ILogger logger = Log;
          string message = Unscramble("", "±8R\u0096\u0019");
          logger.Error(LogMessage.Create(message + ex?.ToString(), Array.Empty<object>()), 1034);
        }
      });
      // AutoExpandSections runs only when the results are actually written, so _sectionsDisplayed
      // becomes true only after the chain finishes for the current thought.
      if (_editor.CurrentThoughtId == thoughtId) {
        Document.SetSectionText(MentionsSectionId, mentions.ToString());
        AutoExpandSections();
      } else {
        Log.Info(LogMessage.Create(Unscramble("æÑÓ«¹»·\u0087Ç\u009C\u0090\u008Fqgfj\0AAG\u001C./?,6\t\u0003\u0007[¯©ãøë×ÏÖ\u009A©©¼ö¾\u008C\u008A\u009C\u009Edl", "\u008BJ6£Ï<ÐX\u0002b"), Array.Empty<object>()), 1045);
      }
    }

    /// <summary>
    /// Splits on '\n' and drops leading lines (never the last) that already occur in existing at or
    /// after the previous hit and are followed by a newline or by the end of the builder. The first
    /// line that fails ends the skipping. For example, with "# A\n" already in the builder, "# A\n#
    /// B\nbody" becomes "# B" and "body" joined by the separator. Empty text returns "" unchanged.
    /// </summary>
    public static string RemoveLeadingDuplicates(string text, StringBuilder existing) {
      string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.None);
      int searchStart = 0;
      bool skipping = true;
      List<string> kept = new List<string>();
      for (int i = 0; i < lines.Length - 1; i++) {
        if (skipping) {
          string line = lines[i];
          int index = StringBuilderExtensions.IndexOf(existing, line, searchStart, false);
          if (index != -1) {
            char next = '\0';
            if (existing.Length > index + line.Length) {
              next = existing[index + line.Length];
            }
            if (next == '\0' || next == '\n') {
              // searchStart moves to the hit's start, not its end, so each later line must be
              // found at or after the previous one.
              searchStart = index;
              continue;
            }
          }
          skipping = false;
        }
        kept.Add(lines[i]);
      }
      // The last line is always kept, even when it duplicates existing text.
      kept.Add(lines[lines.Length - 1]);
      return string.Join(Unscramble("=", ""), kept);
    }

    /// <summary>
    /// Forwards to the brain's GetBelleRen with null and false; its output goes into each listed
    /// thought's entry line.
    /// </summary>
    private string GetBelleRen(Thought thought) {
      return _brain.GetBelleRen(thought, null, false);
    }

    /// <summary>
    /// If RelationsExpanded is set, only the relations paragraph is expanded and the other three
    /// flags are not applied; otherwise each of the other three is applied on its own. Setting
    /// _sectionsDisplayed at the end allows ReadExpandedStates to run again.
    /// </summary>
    private void AutoExpandSections() {
      if (RelationsExpanded) {
        ExpandParagraph(RelationsSectionId, 1);
      } else {
        if (NeighborsExpanded) {
          ExpandParagraph(NeighborsSectionId, 0);
        }
        if (BacklinksExpanded) {
          ExpandParagraph(BacklinksSectionId, 0);
        }
        if (MentionsExpanded) {
          ExpandParagraph(MentionsSectionId, 0);
        }
      }
      _sectionsDisplayed = true;
    }

    /// <summary>
    /// Matches cached notes of this brain with a case-insensitive ordinal substring test; only
    /// Thought-kind entries become results. LastAccess is not touched here, so lookups do not
    /// affect eviction order.
    /// </summary>
    private List<SearchResult> FindCachedNotes(string text) {
      List<CachedNotes> entries = NotesCache.Values.Where(entry => entry.BrainId == _brain.Id && entry.Notes.IndexOf(text, StringComparison.OrdinalIgnoreCase) != -1).ToList();
      List<SearchResult> results = new List<SearchResult>();
      foreach (CachedNotes entry in entries) {
        if (entry.Kind == EntityKind.Thought) {
          results.Add(SearchResult.FromEntity(_brain.GetThought(entry.ThoughtId).Thought));
        }
      }
      return results;
    }

    internal string GetField(string text, int fieldIndex) {
      int start = 0;
      int current = 0;
      do {
        start = text.IndexOf('\uF400', start);
        if (start == -1) {
          throw new Exception(Unscramble("5íý°òðÊÙÔÒá®¦³±\u0080\u0098", ""));
        }
        int end = text.IndexOf('\uF400', start + 1);
        if (end == -1) {
          throw new Exception(Unscramble("", "LÍu\u001F\u0091Ó"));
        }
        if (current == fieldIndex) {
          return text.Substring(start + 1, end - (start + 1));
        }
        current++;
        start = end + 1;
      } while (start <= text.Length - 1);
      throw new Exception(Unscramble("#\u001B\u000F¢ìþøëÂÄ\u0093Ü¨\u00AD£²®ÄÃ\u0097\u0097e!", "~5\u0016£r\u001Aô"));
    }

    /// <summary>
    /// An existing entry only gets new text and a fresh LastAccess. A new entry is added, and once
    /// the count exceeds MaxCachedNotes the entry with the smallest LastAccess is removed; adding
    /// the 11th note removes the least recently passed one, leaving 10. Keys are thought ids alone,
    /// shared across every brain and instance.
    /// </summary>
    public static void CacheNotes(Guid brainId, Guid thoughtId, EntityKind kind, string notes) {
      if (NotesCache.ContainsKey(thoughtId)) {
        NotesCache[thoughtId].Update(notes);
        return;
      }
      CachedNotes entry = new CachedNotes(brainId, thoughtId, kind, notes);
      NotesCache.Add(thoughtId, entry);
      // oldest starts at the current time, and every stored LastAccess is no later than that, so
      // the scan settles on the least recently updated entry.
      DateTime oldest = DateTime.UtcNow;
      Guid oldestId = Guid.Empty;
      if (NotesCache.Count > MaxCachedNotes) {
        foreach (CachedNotes cached in NotesCache.Values) {
          if (cached.LastAccess < oldest) {
            oldest = cached.LastAccess;
            oldestId = cached.ThoughtId;
          }
        }
        NotesCache.Remove(oldestId);
      }
    }

    public string GetTitleText() {
      string text = Document.GetSectionText(TitleSectionId);
      // Text of length 0 or 1, such as a lone EmptyParagraph, returns "" without calling GetField,
      // which would throw because there are no delimiters.
      if (text.Length <= 1) {
        return "";
      }
      return GetField(text, 0);
    }

    public string GetHeadingText() {
      string text = Document.GetSectionText(HeadingSectionId);
      if (text.Length <= 1) {
        return "";
      }
      return GetField(text, 0);
    }

    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "¬løÇftötÀ½W\u00AD\u0095-"));
    /// <summary>
    /// Used in LoadMentionsAsync both to collect inline tags and to strip them before re-matching.
    /// </summary>
    private static readonly Regex InlineTagRegex = new Regex(Unscramble("\u008B\u0085ËÆÌ¦_U8ulDE]\0\u001Dg\u0013ysNT.P", "¾\u0007Ò?\r¶Æ"), RegexOptions.Compiled);
    /// <summary>
    /// Static, so it is shared by every NotesSections instance and persists for the life of the
    /// process; CacheNotes fills it and FindCachedNotes reads it.
    /// </summary>
    private static Dictionary<Guid, CachedNotes> NotesCache = new Dictionary<Guid, CachedNotes>();

    /// <summary>
    /// Identifies one paragraph of one thought's notes by its index in a freshly parsed document;
    /// backlinks record these and mentions skip them.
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
    /// One cached note with the brain and kind it belongs to; LastAccess is set only on creation
    /// and by Update, and is compared only when CacheNotes evicts.
    /// </summary>
    private class CachedNotes {
      public Guid ThoughtId {
        get;
        private set;
      }

      public Guid BrainId {
        get;
        private set;
      }

      public EntityKind Kind {
        get;
        private set;
      }

      public string Notes {
        get;
        private set;
      }

      public DateTime LastAccess {
        get;
        private set;
      }

      public CachedNotes(Guid brainId, Guid thoughtId, EntityKind kind, string notes) {
        BrainId = brainId;
        ThoughtId = thoughtId;
        Kind = kind;
        Notes = notes;
        LastAccess = DateTime.UtcNow;
      }

      public void Update(string notes) {
        Notes = notes;
        LastAccess = DateTime.UtcNow;
      }
    }
  }
}
