/*
 * Builds and maintains a to-do view: a document with one paragraph per note source, listing that
 * source's open and done checklist items under a heading, plus a root paragraph holding a status
 * line. Load searches thoughts on a background task and renders each through UpdateSource,
 * UpdateSourceCore and RenderSource until the open-item total reaches _maxItems. Edits in the view
 * are debounced and written back to one line of the source note, but only if the note was not
 * modified after it was rendered. Writes made by the controller set _isUpdatingDocument so they
 * are not treated as user edits. While an edit is queued in _pendingParagraphKeys, that source is
 * not re-rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Views;
using WelreLio;
using WelreLio.Client.NoteQuery;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Search;
using WelreLio.Utils;
using WelreLio.Utils.Logging;

namespace WelreLio.Client.ToDo;

public class ToDoListController
{
  /// <summary>
  /// Every access to the brain, the settings and the view goes through this control; SetControl
  /// replaces it.
  /// </summary>
  private IToDoListControl _control;
  /// <summary>
  /// Keyed by paragraph id plus index, so rapid edits to the same paragraph collapse into one
  /// ApplyParagraphChange call.
  /// </summary>
  private KeyedDebouncer<ParagraphChangedEventArgs> _paragraphChangeDebouncer;
  private const int ParagraphChangeDelay = 500;
  private KeyedDebouncer<string> _statusDebouncer;
  private const int StatusDelay = 250;
  /// <summary>
  /// Read by UpdateStatus to choose between the loading text and the idle text.
  /// </summary>
  private bool _isLoading;
  /// <summary>
  /// Sources whose note text matches OpenItemPattern; the order of its Items decides where new
  /// paragraphs are inserted and how Resort orders them.
  /// </summary>
  public NoteMatchCollection Collection;
  private ToDoSortMode _sortMode;
  /// <summary>
  /// OnMouseUp returns at once for clicks with X below this width.
  /// </summary>
  public const int CheckBoxAreaWidth = 15;
  /// <summary>
  /// True while the controller itself writes to the document, so OnParagraphChanged ignores the
  /// change events this raises.
  /// </summary>
  private bool _isUpdatingDocument;
  public Guid? TypeFilter;
  /// <summary>
  /// Keys of edits queued but not yet applied; RenderSource skips any source with a pending key so
  /// a render cannot overwrite the edited paragraph before it is saved.
  /// </summary>
  private HashSet<string> _pendingParagraphKeys = new HashSet<string>();
  /// <summary>
  /// UTC time each source was last rendered or written back; ApplyParagraphChange indexes it
  /// directly, so the source must have been rendered first.
  /// </summary>
  private Dictionary<Guid, DateTime> _lastRenderTimes = new Dictionary<Guid, DateTime>();
  /// <summary>
  /// Filter result from each source's last render; RefreshAll re-renders only the sources whose
  /// current filter result differs from it.
  /// </summary>
  private Dictionary<Guid, bool> _isShown = new Dictionary<Guid, bool>();
  /// <summary>
  /// Open-item count from each source's last render; OpenItemCount sums these values.
  /// </summary>
  private Dictionary<Guid, int> _openItemCounts = new Dictionary<Guid, int>();
  private readonly Regex _openItemRegex = new Regex(OpenItemPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
  private readonly Regex _doneItemRegex = new Regex(DoneItemPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
  /// <summary>
  /// Ids returned by Load that were not rendered because the cap was reached; while non-empty, the
  /// idle status adds a notice.
  /// </summary>
  private List<Guid> _remainingThoughtIds = new List<Guid>();
  private int _maxItems = 1000;
  /// <summary>
  /// Serializes Resort, ClearSourceParagraph and RenderSource; UpdateStatus writes the root
  /// paragraph without taking it.
  /// </summary>
  private object _documentLock = new object();
  /// <summary>
  /// Content given to a source paragraph that has nothing to show; BuildSourceContent also ends
  /// every content with this same character.
  /// </summary>
  private readonly string _emptyContentMarker = "\uF403";
  /// <summary>
  /// When non-empty, a thought passes PassesFilter only if at least one of these ids is among its
  /// parents.
  /// </summary>
  public List<Guid> ParentFilter = new List<Guid>();
  /// <summary>
  /// Throws ArgumentException unless the argument implements IToDoListControl, then runs
  /// Initialize, which reads Brain and Settings from that control.
  /// </summary>
  public ToDoListController(object? control)
  {
    IToDoListControl? toDoControl = control as IToDoListControl;
    if (toDoControl == null)
    {
      throw new ArgumentException(Unscramble("", "\u008BÌÔ¢·CWá"));
    }
    _control = toDoControl;
    Initialize();
  }

  /// <summary>
  /// Guid.Empty when there is no control or the control has no brain.
  /// </summary>
  public Guid BrainId
  {
    get
    {
      if (_control != null && _control.Brain != null)
      {
        return _control.Brain.Id;
      }
      return Guid.Empty;
    }
  }

  /// <summary>
  /// Swaps only the control; the Collection and debouncers created in Initialize are kept.
  /// </summary>
  public void SetControl(object? control)
  {
    IToDoListControl? toDoControl = control as IToDoListControl;
    if (toDoControl == null)
    {
      throw new ArgumentException(Unscramble("æÖ\u0084¨\u0082¼¯\u0097¢\u0094\u0094pb|5\u007FLDBLM3. 4\u0010SP\u0018\u001Cïéðî\u0081ÛÇÙÈ¨¯ò»\u0085Ç\u0081\u0093Üprb|\0nzZx,\u00068++%\u0002\u001A\u000Fðæü", "\u008BßØn(\u0099MWÅ"));
    }
    _control = toDoControl;
  }

  /// <summary>
  /// Applies a repeating XOR mask: seed is the sum of the key's first four characters, and
  /// character i is XORed with (seed + 7 * i) % 255. Because % binds tighter than ^, every mask
  /// value is in 0..254, and applying the method twice with the same key gives back the input.
  /// </summary>
  private static string Unscramble(string value, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = value.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }
    return new string(chars);
  }

  /// <summary>
  /// These properties resolve through the control on every read, so Document and Organizer are null
  /// whenever the control has no wrapper view or organizer.
  /// </summary>
  private IIxlerioWrapperView? WrapperView => _control.WrapperView;
  public IxlerioDocument? Document => WrapperView?.Organizer?.Document;
  private IIxlerioOrganizer? Organizer => WrapperView?.Organizer;
  private Brain Brain => _control.Brain;
  private UserSettings Settings => _control.Settings;
  /// <summary>
  /// The query filter and the collection both use OpenItemPattern, so only notes with at least one
  /// open item enter the collection. The sort mode starts from the saved settings.
  /// </summary>
  public void Initialize()
  {
    _paragraphChangeDebouncer = new KeyedDebouncer<ParagraphChangedEventArgs>(ParagraphChangeDelay, ApplyParagraphChange, false);
    _statusDebouncer = new KeyedDebouncer<string>(StatusDelay, UpdateStatus, false);
    NoteQueryFilter filter = new NoteQueryFilter(new NoteQueryCondition(NoteQueryField.NoteText, NoteQueryOperator.MatchesRegex, OpenItemPattern));
    Collection = new NoteMatchCollection(Brain, filter, NoteSortOrder.Default, OpenItemPattern);
    _sortMode = Settings.ToDoSortMode;
  }

  /// <summary>
  /// The setter does nothing when the value is unchanged. Otherwise it moves the selector to the
  /// enum value minus one, sets the collection order (any mode other than ByModificationDate gives
  /// ByName) and saves the mode. Existing paragraphs are not reordered here; Resort rebuilds them
  /// in collection order.
  /// </summary>
  public ToDoSortMode SortMode
  {
    get
    {
      return _sortMode;
    }
    set
    {
      if (_sortMode == value)
      {
        return;
      }
      _sortMode = value;
      _control.SelectSortModeIndex((int)_sortMode - 1);
      Collection.SortOrder = _sortMode == ToDoSortMode.ByModificationDate ? NoteSortOrder.ByModificationDate : NoteSortOrder.ByName;
      Settings.ToDoSortMode = _sortMode;
    }
  }

  public void Clear()
  {
    if (Document != null)
    {
      Document.Clear();
    }
    if (Organizer != null)
    {
      Organizer.Reset();
    }
  }

  /// <summary>
  /// Returns at once; the work runs on the thread pool. It requests up to 10000 to-do thoughts,
  /// newest modification first, and renders them one at a time until the open-item total reaches
  /// _maxItems.
  /// </summary>
  public void Load()
  {
    Task.Run(() =>
    {
      try
      {
        var sw = System.Diagnostics.Stopwatch.StartNew();
        _isLoading = true;
        _statusDebouncer.Trigger(StatusKey, StatusValue);
        SearchResult result = Brain.SearchThoughts(Guid.NewGuid(), SearchType.ToDo, "", 0, DateTime.MinValue, DateTime.MaxValue, SearchScope.All, 10000, ToDoSortMode.ByModificationDate, SortDirection.Descending, "");
        Log.Info(LogFormat.Format(string.Concat(Unscramble("ïª¦¥°¶\u0091\u009FÓ\u008Dk}x7pJXVIa:*\"/\r\u000E\u0004\u001Cä§çû¼", ""), $"{sw.ElapsedMilliseconds}")), 126);
        if (result.Succeeded())
        {
          // This is the result's own list, so the RemoveRange below trims it to the ids that were
          // not rendered.
          _remainingThoughtIds = result.ThoughtIds;
          int i = 0;
          foreach (var thoughtId in _remainingThoughtIds)
          {
            UpdateSource(thoughtId);
            i++;
            // The check follows the render, so i includes the source that reached the cap. For
            // example, with 5 ids and the cap reached on the third, i is 3 and 2 ids remain.
            if (OpenItemCount >= _maxItems)
            {
              break;
            }
          }
          _remainingThoughtIds.RemoveRange(0, i);
          Log.Info(LogFormat.Format(string.Concat(Unscramble("¿lnqrEC\u000E", "\u0001,\u000BÄìÄ\u0011rv"), $"{i}", Unscramble("íº´\u0096\u008C\u0083×\u0098i\u007F4oM\tTXMe%=z", ""), $"{sw.ElapsedMilliseconds}", Unscramble("¤±", "ï~ë0©8"), $"{_remainingThoughtIds.Count}", Unscramble("", "\u0003çw\u000Bà!½\u0004¸"))), 138);
        }
        else
        {
          Log.Error(LogFormat.Format(Unscramble("ÍóðÌÂÊ\u0095È¬ê£½«\u0094\u0084\u0091\u008Df*eppSJ\\O1i'>*\rL\u001D\u0015õíü¶ûËÙ\u0092Í¯çªºü\u008F\u0083\u0082\u008C n`|hJK]QE'9=4\u000C", "")), 140);
        }
      }
      catch (Exception ex)
        {
        Log.Error(LogFormat.Format(Unscramble("", "") + $"{ex}"), 143);
      }
      finally
      {
        // Runs on success, failure and exception alike, so the status always leaves the loading
        // state.
        _isLoading = false;
        _statusDebouncer.Trigger(StatusKey, StatusValue);
      }
    });
  }

  /// <summary>
  /// Assumes a document and organizer exist; walks every paragraph id the document reports.
  /// </summary>
  public void CollapseAll()
  {
    foreach (Guid paragraphId in Document!.ParagraphIds)
    {
      Organizer!.CollapseParagraph(paragraphId);
    }
  }

  public void ExpandAll()
  {
    foreach (Guid paragraphId in Document!.ParagraphIds)
    {
      Organizer!.ExpandParagraph(paragraphId);
    }
  }

  /// <summary>
  /// Dismisses popups on every click. In a read-only brain it only looks for a link and clears
  /// Handled when none is found. Otherwise it toggles a checkbox when the click lands on the two
  /// characters that end the list prefix.
  /// </summary>
  public void OnMouseUp(object? sender, IxlerioMouseEventArgs args)
  {
    _control.DismissPopups();
    if (args.X < CheckBoxAreaWidth) return;
    TextPosition position = Organizer!.HitTest(new SkiaSharp.SKPoint(args.X, args.Y), false);
    int paragraphIndex; string text, url, linkText; TextPosition linkStart, linkEnd; bool changed;
    if (!Brain.CanEdit())
    {
      Organizer!.GetLinkAt(position, out url, out linkText, out linkStart, out linkEnd, out changed); if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(linkText)) { args.Handled = false; }; return;
    }
    paragraphIndex = position.ParagraphIndex;
    text = Document!.GetParagraphText(paragraphIndex);
    if (text.Length > 0)
    {
      // Clamps the offset to the last character, so a click past the end of the text counts as a
      // click on that character.
      int offset = Math.Min(text.Length - 1, position.Offset);
      ListMarkerKind markerKind; string marker;
      int prefixLength = ListMarkers.ParseListPrefix(text, out markerKind, out marker);
      if (markerKind == ListMarkerKind.CheckBoxUnchecked || markerKind == ListMarkerKind.CheckBoxChecked)
      {
        // The checkbox is taken to be the last two characters of the prefix. For example, with a
        // prefix length of 6, offsets 4 and 5 hit it and the range from 4 to 6 is replaced.
        if (offset == prefixLength - 2 || offset == prefixLength - 1)
        {
          var start = new TextPosition(paragraphIndex, prefixLength - 2);
          var end = new TextPosition(paragraphIndex, prefixLength);
          // The replacement depends on the current marker kind, so the same click checks an
          // unchecked box and unchecks a checked one.
          string replacement = markerKind == ListMarkerKind.CheckBoxUnchecked ? Unscramble("99", "\n2Üø2ïç×") : Unscramble("¦²", "ü>eêõ_\u0016y\u000F");
          Organizer!.ReplaceText(replacement, start, end, out changed, true);
          args.Handled = true;
        }
      }
    }
  }

  /// <summary>
  /// Ignores changes the controller makes itself and changes to the root paragraph, which holds
  /// only the status text. The key joins the paragraph id and index, so repeated edits to one
  /// paragraph share a debounce slot and a pending entry.
  /// </summary>
  public void OnParagraphChanged(object? sender, ParagraphChangedEventArgs args)
  {
    if (_isUpdatingDocument) return;
    int paragraphIndex = args.Position.ParagraphIndex; Guid paragraphId = Document!.GetParagraphId(paragraphIndex);
    if (paragraphId == Document.RootId) return;
    string key = paragraphId.ToString() + Unscramble("o", "Q%ìñ:") + paragraphIndex.ToString();
    _paragraphChangeDebouncer.Trigger(key, args);
    _pendingParagraphKeys.Add(key);
  }

  /// <summary>
  /// Rebuilds the key from the id and index and removes it from the pending set. The note line
  /// index comes from the marker paragraph that follows the item. If the note changed after the
  /// last render, the edit is dropped, a warning is logged and the source is re-rendered from the
  /// note.
  /// </summary>
  private void ApplyParagraphChange(ParagraphChangedEventArgs args)
  {
    int paragraphIndex = args.Position.ParagraphIndex; Guid sourceId = Document!.GetParagraphId(paragraphIndex); int lineIndex = GetSourceLineIndex(paragraphIndex); string key = sourceId.ToString() + Unscramble("\u0005", "\u0017Ø=\u00124") + paragraphIndex.ToString(); _pendingParagraphKeys.Remove(key);
    if (TryUpdateNoteLine(sourceId, NoteStore.NoteKind.Thought, lineIndex, _lastRenderTimes[sourceId], noteLine =>
    {
      string shownLine = Document.GetParagraphText(paragraphIndex);
      int start = shownLine.IndexOf('\uF400');
      if (start == -1)
      {
        throw new Exception(Unscramble("ÌâÑõÔÆËÅî¡¨¦°\u008F\u0089º\u009A\u009BcgwZHF\\T_7/#x2\u000F\u001E\u0007\u0012ìî°öê\u0085ßÇÛ³¼", "Ð\u009BRÆäK¸4"));
      }
      start++;
      int end = shownLine.IndexOf('\uF400', start);
      if (end == -1)
      {
        throw new Exception(Unscramble("ÿÓ\u0086¤§·\u0084\u0094½\u0090\u009Fpb}wtHIRP&\t99-\u0007\u000E\0\u001Eð©ýþíÖÅÝÝá©»ö¸\u008A\u008F", ""));
      }
      // After the increment, start points at the first text character, so the two characters at
      // start - 3 and start - 2 sit just before the opening delimiter: the shown checkbox marker.
      string itemText = shownLine.Substring(start, end - start); string marker = shownLine.Substring(start - 3, 2); int prefixLength; string noteMarker; ListMarkerKind markerKind;
      prefixLength = ListMarkers.ParseListPrefix(noteLine, out markerKind, out noteMarker);
      // Keeps the note line's own prefix without its last two characters and puts the shown marker
      // and text after it. For example, a prefix length of 6 keeps 4 characters; a prefix length
      // of 2 or less keeps none.
      prefixLength -= 2;
      string prefix = "";
      if (prefixLength > 0)
      {
        prefix = noteLine.Substring(0, prefixLength);
      }
      return prefix + marker + itemText;
    }))
    {
      // Moves the render time past this write, so the note's own new modification time does not
      // block the next edit.
      _lastRenderTimes[sourceId] = DateTime.UtcNow;
    }
    else
    {
      Log.Warn(LogFormat.Format(Unscramble("ÎÉÍ\u008FØÒ°®ò®\u0081\u0094Î\u0098\u0093`btpEC\u000ETZ7/#x+\u000E\u0008T\u000Fí©ôø¾ÌØÖ×á¿®¥ý\u0091\u009B\u0096\u0098umk60\u0004^B]!3';;C\u0019\u0004\u0015\u0012çÿí·\u0082ÊØÖÐ¢©\u00A0ú\u008C\u0089\u008B\u0093Ýlb3nN\u0008KY\u001D3\">5@\u0005\u000BU\u0010ìùå¶", "")), 254);
      UpdateSource(sourceId);
    }
  }
  /// <summary>
  /// Returns false without writing when the note's modification time is later than renderedAt.
  /// Otherwise it splits the note on '\n', replaces line lineIndex with the callback's result,
  /// joins the lines and writes the note tagged as a to-do list change. lineIndex must be a valid
  /// index into those lines.
  /// </summary>
  private bool TryUpdateNoteLine(Guid sourceId, NoteStore.NoteKind noteKind, int lineIndex, DateTime renderedAt, Func<string, string> updateLine)
  {
    string noteText = Brain.ReadNote(sourceId, noteKind, out _, out DateTime modified, false);
    if (modified > renderedAt) return false;
    string[] lines = noteText.Split('\n'); lines[lineIndex] = updateLine(lines[lineIndex]); noteText = string.Join(Unscramble("\u0007", ""), lines); Brain.WriteNote(sourceId, noteKind, noteText, false, NoteChangeSource.ToDoList);
    return true;
  }

  private int GetSourceLineIndex(int paragraphIndex)
  {
    string text = Document!.GetParagraphText(paragraphIndex + 1);
    if (!text.EndsWith("\uF403")) return -1;
    text = text.Remove(text.Length - 1);
    int lineIndex = -1;
    int.TryParse(text, out lineIndex);
    return lineIndex;
  }
  /// <summary>
  /// Re-checks whether the source still belongs in the collection before rendering.
  /// </summary>
  public void UpdateSource(Guid sourceId)
  {
    UpdateSourceCore(sourceId, true);
  }

  /// <summary>
  /// Re-renders using the current collection membership without re-checking it.
  /// </summary>
  public void RefreshSource(Guid sourceId)
  {
    UpdateSourceCore(sourceId, false);
  }

  /// <summary>
  /// When the brain no longer has the source, its paragraph, if present, is blanked. Otherwise
  /// membership before the refresh (wasShown) and after it (isShown) are compared, and nothing
  /// happens when both are false. The anchor for insertion is the preceding item in collection
  /// order; it stays null when the source is first or no longer shown.
  /// </summary>
  private void UpdateSourceCore(Guid sourceId, bool recheck)
  {
    IAttachmentSource? source = Brain.GetAttachmentSource(sourceId);
    if (source == null)
    {
      if (Document!.ContainsParagraph(sourceId))
      {
        ClearSourceParagraph(sourceId);
      }
      return;
    }
    bool wasShown = Collection.Items.Any(item => item.Id == sourceId);
    bool isShown = recheck ? Collection.Refresh(source) : wasShown;
    if (wasShown || isShown)
    {
      Guid? previousId = default; if (isShown)
      {
        List<Guid> ids = Collection.Items.Select(item => item.Id).ToList();
        int index = ids.IndexOf(sourceId); if (index > 0) { previousId = ids[index - 1]; }
      }
      RenderSource(source, wasShown, isShown, previousId);
    }
  }

  /// <summary>
  /// Copies each paragraph's content by id, clears the document and re-appends, in collection
  /// order, only the sources that already had a paragraph. Collection items with no paragraph are
  /// not added. The status is then re-triggered so the root text is rewritten.
  /// </summary>
  public void Resort()
  {
    lock (_documentLock)
    {
      _isUpdatingDocument = true;
      List<IAttachmentSource> sources = Collection.Items.ToList();
      Dictionary<Guid, string> contents = new Dictionary<Guid, string>();
      foreach (Guid paragraphId in Document!.ParagraphIds)
      {
        contents[paragraphId] = Document.GetContent(paragraphId);
      }
      Document!.Clear();
      foreach (IAttachmentSource source in sources)
      {
        if (contents.ContainsKey(source.Id))
        {
          Document.Append(0, source.Id);
          Document.SetContent(source.Id, contents[source.Id]);
        }
      }
      _isUpdatingDocument = false;
      _statusDebouncer.Trigger(StatusKey, StatusValue);
    }
  }

  /// <summary>
  /// Takes a snapshot of the collection and re-renders each thought whose filter result changed
  /// since its last render. It passes wasShown and isShown as true so RenderSource takes its update
  /// branch, with the previous snapshot item as the anchor. Non-thought sources are skipped.
  /// </summary>
  public void RefreshAll()
  {
    _control.BeginUpdate();
    List<IAttachmentSource> sources = Collection.Items.ToList();
    for (int i = 0; i < sources.Count; i++)
    {
      IAttachmentSource source = sources[i];
      if (source is Thought)
      {
        var thought = (Thought)source; bool passes = PassesFilter(thought.Id); if (_isShown[thought.Id] != passes)
        {
          var target = thought;
          bool wasShown = true;
          bool isShown = true;
          Guid? previousId;
          if (i <= 0)
          {
            previousId = null;
          }
          else
          {
            previousId = sources[i - 1].Id;
          }
          RenderSource(target, wasShown, isShown, previousId);
        }
      }
    }
  }

  /// <summary>
  /// Returns false for a thought the brain cannot find, a forgotten thought, or a type other than
  /// TypeFilter. With a non-empty ParentFilter, one matching parent is enough to pass.
  /// </summary>
  private bool PassesFilter(Guid thoughtId)
  {
    Thought? thought = Brain.FindThought(thoughtId).Thought;
    if (thought == null)
    {
      return false;
    }
    if (thought.ForgottenDateTime.HasValue)
    {
      return false;
    }
    if (TypeFilter.HasValue && thought.TypeId != TypeFilter)
    {
      return false;
    }
    if (ParentFilter.Count > 0)
    {
      List<Guid> parentIds = Brain.GetNeighbors(thought.Id, false, true).Data.Parents.Select(parent => parent.Id).ToList(); foreach (Guid parentId in ParentFilter)
      {
        if (parentIds.Contains(parentId))
        {
          return true;
        }
      }
      return false;
    }
    return true;
  }

  /// <summary>
  /// Sets the empty marker rather than removing the paragraph, so the paragraph keeps its position
  /// for a later render.
  /// </summary>
  private void ClearSourceParagraph(Guid sourceId)
  {
    lock (_documentLock)
    {
      try
      {
        _isUpdatingDocument = true;
        Document!.SetContent(sourceId, _emptyContentMarker);
      }
      finally
      {
        _isUpdatingDocument = false;
      }
    }
  }

  /// <summary>
  /// Skips the source while an edit for it is pending or when there is no document. Under the lock
  /// it records the render time and filter result, then takes one of three branches. A source that
  /// left the collection is blanked. A newly shown source is inserted after previousId, or after
  /// the root, then filled. A source that stays shown gets new content only when the content
  /// differs. The neither-shown case throws.
  /// </summary>
  private void RenderSource(IAttachmentSource source, bool wasShown, bool isShown, Guid? previousId)
  {
    if (_pendingParagraphKeys.Any(key => key.StartsWith(source.Id.ToString() + Unscramble("\u0014", "]&w3õµì"))))
    {
      return;
    }
    if (Document == null)
    {
      return;
    }
    lock (_documentLock)
    {
      try
      {
        _isUpdatingDocument = true;
        _lastRenderTimes[source.Id] = DateTime.UtcNow;
        // A source that is shown but filtered out still keeps its paragraph, holding only the
        // empty marker.
        bool passes = isShown && PassesFilter(source.Id); _isShown[source.Id] = passes;
        int openCount = 0; int doneCount = 0;
        if (wasShown && !isShown)
        {
          Document.SetContent(source.Id, _emptyContentMarker);
        }
        else if (!wasShown & isShown)
        {
          if (!Document.ContainsParagraph(source.Id))
          {
            if (previousId.HasValue)
            {
              Document.InsertAfter(previousId.Value, 0, source.Id);
            }
            else
            {
              Document.InsertAfter(Document.RootId, 0, source.Id);
            }
          }
          string content = passes ? BuildSourceContent(source, out openCount, out doneCount) : _emptyContentMarker;
          Document.SetContent(source.Id, content);
        }
        else if (wasShown & isShown)
        {
          string content = passes ? BuildSourceContent(source, out openCount, out doneCount) : _emptyContentMarker;
          if (Document.GetContent(source.Id) != content)
          {
            Document.SetContent(source.Id, content);
          }
        }
        else
        {
          throw new Exception(Unscramble("µ\u008F#ftylR\r[U'i?1~\u0006\u0003\u001D\u000EàááåßÁÍÝË¥ç¡§ü\u0080\u0085\u009F\u008Can`f]E^TJ\u001F+8'/B\u000B\u0015W\n÷ùö", ""));
        }
        // A blanked or filtered source leaves openCount at 0, so its open items drop out of the
        // total.
        _openItemCounts[source.Id] = openCount;
        _statusDebouncer.Trigger(StatusKey, StatusValue);
      }
      finally
      {
        _isUpdatingDocument = false;
      }
    }
  }

  /// <summary>
  /// Recomputed on every read by summing the stored per-source counts.
  /// </summary>
  private int OpenItemCount
  {
    get
    {
      int total = 0;
      foreach (int count in _openItemCounts.Values)
      {
        total += count;
      }
      return total;
    }
  }

  /// <summary>
  /// The debounced value is ignored; the text is rebuilt from the current state. It holds the
  /// open-item count with a singular or plural label. While loading, it adds a loading note and an
  /// extra line when nothing has been found yet. When idle and the count is zero, the message
  /// depends on whether any filter is active, and a notice is added while ids remain beyond
  /// _maxItems. Write failures are logged, not thrown.
  /// </summary>
  private void UpdateStatus(string value)
  {
    int count = OpenItemCount; string prefix = Unscramble("ÈÑÚ\"(", "&Wµ¸z\u0092ªò\u0014G"); string countText = count.ToString(Unscramble("\u0006\u007F", "")); string suffix = Unscramble("0", ""); string text = prefix + countText + suffix + $"{(count == 1 ? Localizer.GetText(Unscramble("KIi[w+:$y\n\n(\u001C*äæëÿóÃ", ""), 0, false) : Localizer.GetText(Unscramble("\u0011#\u00175-\u0001\u001C\u0002SÐäÖöÓ÷ËÛØª¤¶", "\u000E÷ñM\u009CÚ=.d"), 0, false))}{'\uF401'}";
    if (_isLoading)
    {
      text += Unscramble("£", "³òW\u0085\u007F¿mRå") + Localizer.GetText(Unscramble("", "¸\u000C@>e8\nÍ\u0082"), 0, false); if (count == 0)
      {
        text += Unscramble("O", "ÍSCà>\u0004\u001D=|§f¹¨]\\") + Localizer.GetText(Unscramble("_}]OkGFHm\u0004>,7\u000F\u0003\u0013=íüþóÇÀØ", ""), 0, false) + "\uF401";
      }
    }
    else
    {
      if (count == 0)
      {
        if (!TypeFilter.HasValue && ParentFilter.Count == 0)
        {
          text += Unscramble("ñ", "]¢`\u009B(\u009B") + Localizer.GetText(Unscramble("", ""), 0, false) + "\uF401";
        }
        else
        {
          text += Unscramble("T", "ÂlnÀµdOÎ") + Localizer.GetText(Unscramble("", "ö»\u000Fs+àr"), 0, false) + "\uF401";
        }
      }
      if (_remainingThoughtIds.Count > 0) { text += Unscramble("3", "") + Localizer.GetText(Unscramble("", ""), new string[] { _maxItems.ToString(Unscramble("\u0081æ", "¸öc¼)")) }) + Unscramble("", "ýì\t>\u0005H") + $"{'\uF401'}"; }
    }
    try
    {
      Document!.SetContent(Document.RootId, text);
    }
    catch (Exception ex)
    {
      Log.Error(LogFormat.Format(Unscramble("hLX'9$>1\u000BL\u0006\nåéûÿóÃ\u008BæÖ\u0084¨\u0082¼¯\u0097Ðû", "ò§\u0016|«\"\u001A3ã") + $"{ex}"), 503);
    }
  }

  private string BuildSourceContent(IAttachmentSource source, out int openCount, out int doneCount)
  {
    openCount = doneCount = 0; string noteText = Brain.ReadNote(source.Id, source is Thought ? NoteStore.NoteKind.Thought : NoteStore.NoteKind.Attachment, out _, out _, false); var note = new IxlerioDocument(DocumentFormat.Markdown, false); note.SetContent(note.RootId, noteText); int itemCount = 0; var header = new StringBuilder(); var content = new StringBuilder();

    for (int i = 0; i < note.ParagraphCount; i++) { string line = note.GetParagraphText(i); bool isOpen = _openItemRegex.IsMatch(line) && !ListMarkers.IsCodeLine(line); bool isDone = !isOpen && _doneItemRegex.IsMatch(line) && !ListMarkers.IsCodeLine(line); if (isOpen) { openCount = openCount + 1; } if (isDone) { doneCount = doneCount + 1; }

      if (isOpen || isDone) { string markdown; if (itemCount == 0) {
          string url; if (source is Thought) { url = Brain.GetThoughtUrl((Thought)source, null, false); } else { url = ""; }
          header.Append(Unscramble("ÁÊÓ×¥", "") + ListMarkers.EscapeMarkdown(source.Name, true) + Unscramble("}\u000F", "ß@V©\u001F\rú?»¤\u0006\\*\u0001") + url + Unscramble("pj", "+<X\u0099t\u0007Lñ\u0017tûñ¿ø")); content.Append(string.Concat(new string[] { Unscramble("ÀÉÒØ[", "ô\u0098Zû{\u0081»@Ø\u000C "), ListMarkers.EscapeMarkdown(source.Name, true), Unscramble("\u009Aæ", "¡b²\u0011s"), url, Unscramble("Æ", ""), $"{'\uF401'}", Unscramble("Ò", "ï\u0084c\u0001l»1") })); }

        markdown = note.GetParagraphMarkdown(i, 0, false, false); markdown = NoteLinkResolver.Resolve(markdown, header); header.Append(markdown + Unscramble("J", "")); markdown = MarkListPrefix(markdown); content.Append(markdown + Unscramble("\u008A", "Ò\"\u009Fë}\u0017Kw")); content.Append($"{i - 1}{'\uF403'}" + Unscramble("Þ", "")); itemCount++; } }

    content.Append($"{'\uF403'}"); return content.ToString();
  }

  private string MarkListPrefix(string markdown)
  {
    markdown = markdown.Replace(Unscramble("7", "\u009B\u0015ÀË=G¯¹ì~ñ"), $"{'\uF401'}" + Unscramble("N", "ÈI@ñGñ")); string[] lines = markdown.Split('\n'); string lastLine = lines[lines.Length - 1]; int prefixLength = ListMarkers.ParseListPrefix(lastLine, out _, out _); if (lastLine.Length > prefixLength) { lastLine = lastLine.Remove(prefixLength) + "\uF400" + lastLine.Substring(prefixLength) + "\uF400"; } else { lastLine += "\uF400\uF400"; }

    lines[lines.Length - 1] = lastLine; return string.Join(Unscramble("u", "ð\u008B\u000FósÂ"), lines);
  }

  /// <summary>
  /// Keeps collection order and queries the brain once per item through PassesFilter.
  /// </summary>
  public List<Guid> GetVisibleThoughtIds()
  {
    return Collection.Items.Where(source => source is Thought && PassesFilter(source.Id)).Select(source => source.Id).ToList();
  }

  private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "à(dZºëß\"$X?îõ"));
  /// <summary>
  /// A single fixed key, so every status request in a burst collapses into one UpdateStatus call.
  /// </summary>
  private static readonly string StatusKey = Unscramble("ÒÔ\u00AD", "");
  private static readonly string StatusValue = Unscramble("8\0\u001A", "");
  /// <summary>
  /// Static initializers run before any instance is created, so the instance regexes and Initialize
  /// can use this pattern.
  /// </summary>
  private static readonly string OpenItemPattern = Unscramble("\u0015zf^YN\\V«µ¯°\u00A0\u0098\u0080\u0099\u0081âà¬ÿáÛÖÞÀ\" l?!\u001B\u0016\u001E\u0017aafi\u0001\u0010A_Y", "]yo\u0005/\u0092[ä¬w");
  private static readonly string DoneItemPattern = Unscramble("\u0007HXPK\\ª\u00A0¹§¡\u008E\u0092\u008A\u0096ïóðþ¢ÍÓÍÀ/30>b\r\u0013\r\0leo\u007Ft[7\u0006SÜ¬®", "<:ðñü\u000Eîâ");
}
