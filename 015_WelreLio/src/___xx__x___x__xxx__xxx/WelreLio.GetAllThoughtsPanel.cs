/*
 * Part of a panel that acts as an Xwt.VBox and notes editor, turning editor text locations into
 * screen points and letting the user pick or change the thought a link points to.
 * ChooseLinkedThought finds a link's thought, searches for other thoughts with the same name, and
 * either passes the id straight to a callback or shows a popup to choose among them.
 * EditLinkAtCursor uses that callback to rewrite the link text at the cursor.
 * ShowLinkThoughtPicker opens a picker under the cursor and links to, creates or inserts whatever
 * it returns, and restores the earlier selection on its other event. Every screen position here
 * comes from LocationToScreenPoint.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{

  public partial class _______x_xxx__xx_xxxx_x : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor
  {

    /// <summary>
    /// Adds the location's bounds in the control to that control's screen bounds, then subtracts a
    /// fixed offset from Y; useTop picks the top or bottom edge. For example, bounds left 10 and
    /// bottom 40 with screen bounds at (100, 200) give X 110 and Y 240 minus that offset.
    /// </summary>
    private Xwt.Point LocationToScreenPoint(Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx location, bool useTop)
    {
      SkiaSharp.SKRect bounds = __xxx_____xx__x_x___x.______xxx_x_xx__xx_xxxxx(location);
      Xwt.Rectangle screenBounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(this.__x__x_x__x_____x___x__x);
      return new Xwt.Point(bounds.Left + screenBounds.Left, (useTop ? bounds.Top : bounds.Bottom) + screenBounds.Top - _x_xxxxx_xx_x_x_x__xxx._x_x__x________x_x_x_xx);
    }

    /// <summary>
    /// The callback receives the final thought id, either at once or later when a popup item is
    /// picked. If the linked thought cannot be found, the callback is never called.
    /// </summary>
    internal void ChooseLinkedThought(System.Action<System.Guid> onThoughtChosen)
    {
      System.Guid thoughtId;
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx linkLocation;
      // With no stored link, the link at the position held in a field is used. Otherwise the
      // stored link supplies both the id and the location where the popup is placed.
      if ((object) this.__xxx_x____x_x__xx__xxx_ == null)
      {
        Ixlerio._x____x_x_xx_xxxx__xxxx.____xx_x___x_x__xxxx_xx link = this.__xxx_____xx__x_x___x.__xx_x___x_xxxxxxx_x__x(this.____xx_x_x___xxxxxx__x_x);
        thoughtId = (System.Guid) link.___xxxx__x__x______xx__x;
        linkLocation = link._x__xx___xx___x_xx____x_;
      }
      else
      {
        thoughtId = (System.Guid) this.__xxx_x____x_x__xx__xxx_.___xxxx__x__x______xx__x;
        linkLocation = this.__xxx_x____x_x__xx__xxx_._x__xx___xx___x_xx____x_;
      }
      WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xxxx___xx__xxx___xxx_x(thoughtId).Thought;
      // Lower bound for the popup width, in the same units as the text lengths measured below.
      int minWidth = 250;
      if (thought != null)
      {
        // Searches thoughts by the linked thought's name, with at most 100 results, and waits
        // synchronously for the task's Result.
        System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> searchResults = this.___xx_______xx___xx_x_.__x__x___x___x_x__xx_xx(thought.__x_xx_x__x_x_xx__x___x, 100, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__.Thoughts, (System.Action<System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>>) null, (System.Threading.CancellationTokenSource) null).Result;
        // Keeps only the matches whose NameForSearch is exactly equal to the thought's name.
        System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> sameName = System.Linq.Enumerable.ToList<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>(System.Linq.Enumerable.Where<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>((System.Collections.Generic.IEnumerable<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>) searchResults, new System.Func<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__, bool>((WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__ match) =>
        {
          return match.__xxx__xxxx_x___x___x_x_.NameForSearch == thought.__x_xx_x__x_x_xx__x___x;
        })));
        // A choice is needed only when more than one thought shares the name. Otherwise the
        // original id goes straight to the callback.
        if (sameName.Count > 1)
        {
          Xwt.Rectangle popupBounds = default(Xwt.Rectangle);
          // Uses the bottom edge of the link so the popup appears below the link text.
          popupBounds.Location = this.LocationToScreenPoint(linkLocation, false);
          // Finds the first match whose text length equals the largest length, then takes that
          // length; lengths 12, 30 and 30 give 30. The maximum is recomputed for each element
          // tested.
          int longest = sameName.Find((System.Predicate<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>) ((WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__ match) =>
          {
            return match._x__x_xxxxx__xx__xx_x.Length == System.Linq.Enumerable.Max<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>((System.Collections.Generic.IEnumerable<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>) sameName, (System.Func<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__, int>) ((WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__ candidate) =>
            {
              return candidate._x__x_xxxxx__xx__xx_x.Length;
            }));
          }))._x__x_xxxxx__xx__xx_x.Length;
          // The width is clamped between minWidth and that object's Width. A longest value of 200
          // keeps 250; 400 against a Width of 300 gives 300; 280 gives 280.
          popupBounds.Width = (double) minWidth;
          if (longest > minWidth)
            popupBounds.Width = longest <= _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx.Width ? (double) longest : _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx.Width;
          // The popup is kept in a field. The Disposed handler below sets that field back to null,
          // so it is non-null only while a popup exists.
          this.__x_x_xx_x___xxx__x___ = new __xx______xx__xxxxx____x(this, (_______x_xxx__xx_xxxx_x) this, false, popupBounds, this.ParentWindow, (WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__) this.___xx_______xx___xx_x_, (WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_) null, true);
          this.__x_x_xx_x___xxx__x___.___x_xxx__xx__xx_xxx_x(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx.Screen);
          System.Collections.Generic.List<_x_xx_xx_____xx_xx__x__x> items = new System.Collections.Generic.List<_x_xx_xx_____xx_xx__x__x>();
          items.AddRange((System.Collections.Generic.IEnumerable<_x_xx_xx_____xx_xx__x__x>) _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____.__x__xxx_xx__x__xx_x____._x___xxx__x__xxx_x_x____(sameName, false));
          this.__x_x_xx_x___xxx__x___._xx__x_xx_xx_x_xxxxxx_x(items);
          // Records the picked item. Only a thought item with a positive value in the event args
          // triggers the callback, and the popup is then disposed, which clears the field.
          this.__x_x_xx_x___xxx__x___._xx__x_xx_x_x_xx______x_ += (System.EventHandler<__x_xxx_xx__x_x_xx__x__x>) ((sender, e) =>
          {
            this._xx_xx__x__xx_xx___x___ = e.____x_xx___x_x_x__x_xx__;
            if (e.____x_xx___x_x_x__x_xx__._xxxxxx_x_xxx_x___x___x is WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ && e._xx_xxx_x___x____x____x > 0)
            {
              System.Guid chosenId = ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) e.____x_xx___x_x_x__x_xx__._xxxxxx_x_xxx_x___x___x).Id;
              onThoughtChosen(chosenId);
              this.__x_x_xx_x___xxx__x___.Dispose();
            }
          });
          this.__x_x_xx_x___xxx__x___.Disposed += (System.EventHandler) ((sender, e) => this.__x_x_xx_x___xxx__x___ = (__xx______xx__xxxxx____x) null);
        }
        else
          onThoughtChosen(thoughtId);
      }
    }

    /// <summary>
    /// Returns null when either flag is off or the thought id text is not found in the range.
    /// Otherwise it returns the top edge of the found text, moved back to the nearest earlier
    /// marker when one exists.
    /// </summary>
    internal System.Nullable<Xwt.Point> GetBelleRenScreenPoint(System.Guid thoughtId)
    {
      if (!_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x_x__xx_xx___x__ || !this._x__x____xx_x__x_xxxx_xx.___x__x__x_x_______xxx_x)
        return new System.Nullable<Xwt.Point>();
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx rangeStart;
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx rangeEnd;
      // Fills rangeStart and rangeEnd, the bounds within which the id string is searched next.
      _x_x_xxx___x_x__._xx_____xxx__xx_x_xxxx(_xxx_x__x___xxxx_x_xxxx_, false, out rangeStart, out rangeEnd);
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx location = _x_x_xxx___x_x__.__x_x_xx_x_x___x_x__x_xx(thoughtId.ToString(), rangeStart, rangeEnd);
      if (location == Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx.None)
        return new System.Nullable<Xwt.Point>();
      // Searches backwards from the location's offset in the text returned for the location's
      // first component. On a hit, the location keeps that component and moves to the marker's
      // index.
      int index = _x_x_xxx___x_x__._____x_x___x_xx_xxxxxx__(location.___x____x__x__x_x_xx__x_).LastIndexOf(____xx_x____xx__x_x____("-\\ßÖº", "_ã\u0004/n+}"), location._x_x__x__xx__xxxxx__xx__);
      // When no marker is found, the id is reported through this call and the original location is
      // used.
      if (index == -1)
        ___xxx_xx__xxx_xx_x__x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(____xx_x____xx__x_x____("", "") + $"{thoughtId}"), 2349);
      else
        location = new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(location.___x____x__x__x_x_xx__x_, index);
      // Uses the top edge so the point lies above the located text.
      return new System.Nullable<Xwt.Point>(this.LocationToScreenPoint(location, true));
    }

    /// <summary>
    /// Handles three cases. With no link at the cursor, a stored object of kind Link is passed on.
    /// A link whose range fails the check shows a message. Otherwise the user picks a thought and
    /// the link's range is rewritten to point at it.
    /// </summary>
    internal void EditLinkAtCursor()
    {
      Ixlerio._x____x_x_xx_xxxx__xxxx.____xx_x___x_x__xxxx_xx link = this.__xxx_____xx__x_x___x.__xx_x___x_xxxxxxx_x__x(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
      if (link == null)
      {
        if (this.___xx__xxxx__xxx__x_xx_x != null && this.___xx__xxxx__xxx__x_xx_x._xxxx____x__x__x_x_x___x == WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx_x_x_xxx__x__x_.__xxx_xx_x__xxxxx_x___x_.Link)
          this.__xx_xx__xx_x___xx___x_(this.___xx__xxxx__xxx__x_xx_x);
      }
      else if (!this.__xxx_____xx__x_x___x._x_x__x_xxxx_x_x__xxx_(link._x__xx___xx___x_xx____x_, link._xxx___________xxxx__xxx))
      {
        string title = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx_x____xx__x_x____("¤\u009E\u008CetKquWEC\u0016v(;57\u000B\r#\u0012\u0012àïçóÎÆéÙÏ\u0088¢¼²", ""), 0, false);
        string message = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx_x____xx__x_x____("", "ôCËÝ(¹OeHÉ\u0014ù"), 1, false);
        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(title, message);
      }
      else
        this.ChooseLinkedThought((System.Action<System.Guid>) (chosenId =>
        {
          // The path is computed inside the callback, so it reflects the link range captured from
          // the outer scope at the moment a thought is chosen.
          string path = _x_x_xxx___x_x__.____xxx___x____x______xx(link._x__xx___xx___x_xx____x_, link._xxx___________xxxx__xxx, false);
          WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xxxx___xx__xxx___xxx_x(chosenId).Thought;
          string linkText = this._x___xxxxx__x____x___xx_(thought);
          bool replaced;
          // Replaces the text between the link's start and end with the fixed strings wrapped
          // around the path and the chosen thought's link text; the replaced flag is not used.
          __xxx_____xx__x_x___x._xx_xx_x_x___xxx__xxxx(____xx_x____xx__x_x____("\u00A0", "^MÅ\u008A") + path + ____xx_x____xx__x_x____("*V", "ðo<Úú\u0088L\u001F") + linkText + ____xx_x____xx__x_x____("\u0095", "\u00ADY¢\u0013\u0091_O÷1"), link._x__xx___xx___x_xx____x_, link._xxx___________xxxx__xxx, out replaced, false);
        }));
    }

    internal void ShowLinkThoughtPicker()
    {
      // Works only when the value for the cursor location's component matches the field. Otherwise
      // nothing happens.
      if (_x_x_xxx___x_x__._x_xx_xxx_x____xx___(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_) != this._x_xx__x_xx__x_xx_xx_)
        return;
      string linkTarget;
      string linkText;
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx linkStart;
      Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx linkEnd;
      bool isExternal;
      this.__xxx_____xx__x_x___x._xxxx_x__x_x__x_xx_x__x_(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, out linkText, out linkTarget, out linkStart, out linkEnd, out isExternal);
      // When the cursor is on a link that already has a target, that case is handed to another
      // method and no picker opens.
      if (linkTarget != null)
      {
        this._x___xx___xxxx__x__xx_x(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
      }
      else
      {
        Ixlerio._x____x_x_xx_xxxx__xxxx.____xx_x___x_x__xxxx_xx linkAtCursor = (Ixlerio._x____x_x_xx_xxxx__xxxx.____xx_x___x_x__xxxx_xx) null;
        // With no selection and this setting on, the link under the cursor is used, but only while
        // its thought still exists. Its range is then passed to the editor call.
        bool linkSelection = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________xxx__x_x_x_xx;
        if (!this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx & linkSelection)
        {
          linkAtCursor = this.__xxx_____xx__x_x___x.__xx_x___x_xxxxxxx_x__x(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
          if (linkAtCursor != null)
          {
            if (((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xxxx___xx__xxx___xxx_x((System.Guid) linkAtCursor.___xxxx__x__x______xx__x).Thought == null)
            {
              linkAtCursor = (Ixlerio._x____x_x_xx_xxxx__xxxx.____xx_x___x_x__xxxx_xx) null;
            }
            else
            {
              __xxx_____xx__x_x___x._xx_x_x___xxx_xx____x__(linkAtCursor._x__xx___xx___x_xx____x_, linkAtCursor._xxx___________xxxx__xxx, false);
            }
          }
        }
        // These empty starting values are always overwritten before they are read.
        string selectedText = "";
        string selectionPath = "";
        // Captured before the selection changes below, so the picker's second event can restore
        // the user's original selection.
        Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ savedSelection = this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;
        bool hadSelection = this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx;
        // hadSelection keeps the state from before this call. Later decisions use it even though
        // the selection may change here.
        if (!hadSelection & linkSelection)
        {
          this.__xxx_____xx__x_x___x._xx_x_x_x_xx_x_x_xxx__x_(true, true);
        }
        this.__xxx_____xx__x_x___x.__x__xx____xxx_______xx();
        selectedText = this.__xxx_____xx__x_x___x.__xxxx___x__xx_x____x__._x_xx__xxx_x__xx_x_____(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x, false);
        selectionPath = _x_x_xxx___x_x__.____xxx___x____x______xx(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, false);
        // If the selection range fails the check, a message is shown and no picker opens.
        if (!this.__xxx_____xx__x_x___x._x_x__x_xxxx_x_x__xxx_(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_))
        {
          string title = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx_x____xx__x_x____("àÚÈ¦¹\u0094¼¶\u0092\u0082\u0086ÕJdgysOIg^.,3#7\n\u00025\u0015óÄæøö", ""), 0, false);
          string message = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx_x____xx__x_x____("âÜÎ¤»\u008A²´\u0090\u0084\u0080×HfywqMOa\\,\"-!5\u000C\u00047\u0017\rÊäúð", "o=Ø'ñLÑÚºq"), 1, false);
          _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(title, message);
        }
        else
        {
          // The picker is placed at the bottom edge of the cursor location.
          _x_xx____xxx_x_xxx______ picker = new _x_xx____xxx_x_xxx______(_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____, true, true, true);
          picker._x_xx_xxx___xxx_x_xxxxx_(this.LocationToScreenPoint(this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, false));
          // When the selection path passes this check, the selected text is not used as the search
          // text and the selection is not replaced.
          bool pathIsLink = Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.___x__xxx_xxxx___xx___x_(selectionPath);
          // The name of an existing link's thought takes priority; that thought was checked as
          // non-null when linkAtCursor was kept. Otherwise non-empty selected text is used.
          // Without an earlier selection, the field gets a SelectAll command.
          if (linkAtCursor != null)
          {
            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ linkedThought = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xxxx___xx__xxx___xxx_x((System.Guid) linkAtCursor.___xxxx__x__x______xx__x).Thought;
            picker.___x_x_xx_x_xx_x___xx._xxx_x_xx_xx____xx____x = linkedThought.__x_xx_x__x_x_xx__x___x;
            picker.___x_x_xx_x_xx_x___xx.__x___x_xxxxx_____x_x_x();
          }
          else if (selectedText != "" && !pathIsLink)
          {
            picker.___x_x_xx_x_xx_x___xx._xxx_x_xx_xx____xx____x = selectedText;
            if (hadSelection)
              picker.___x_x_xx_x_xx_x___xx.__x___x_xxxxx_____x_x_x();
            else
              picker.___x_x_xx_x_xx_x___xx.___xxx_xxx_x____x_xxx___._x_xx_x_xx_________xxx_(Ixlerio._x_xx__xxxx__x____xxx.SelectAll, false, true);
          }
          // Outcomes are tried in order. Exactly one chosen item links to that thought. Otherwise
          // a non-null value creates a Child thought under the current one and links to the first
          // result, if any. Otherwise non-null text is inserted.
          picker._xx_xxx_____x_x_xx____ += (System.EventHandler) ((sender, args) =>
          {
            // The selection is replaced only when the user had none at the start and the path is
            // not a link.
            bool replaceSelection = !hadSelection && !pathIsLink;
            if (picker._xxx_xx_x_xx_x__xxx_xxx_.Count == 1)
            {
              WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ chosenThought = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xxxx___xx__xxx___xxx_x(picker._xxx_xx_x_xx_x__xxx_xxx_[0]._xxxxxx_x___x_x__x_x_x_x).Thought;
              this.__xxx__x_x_xxxx_x_x_xx_x(chosenThought, replaceSelection);
            }
            else if (picker.___xxx___xxxxxxx_xx__x_x != null)
            {
              WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_ result = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_)._xxx_x_xx__xxx_x_xx_____(((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx) this.___xx_______xx___xx_x_).__xx_x____x_x_xxx__x__).Id, WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.__xxxxxx_xxx____xx___x_._____x__x_xx_xxxxxx___x_(), picker.___xxx___xxxxxxx_xx__x_x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Child, new System.Nullable<System.Guid>(), _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_xxx_x_x_xx_x_x_xxx, false, _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx__x__x__xxxx_x_x_);
              if (result.Thoughts.Count > 0)
              {
                this.__xxx__x_x_xxxx_x_x_xx_x(result.Thoughts[0], replaceSelection);
              }
            }
            else if (picker._x_xx____x__xxxx_xx_____ != null)
            {
              // Checks the selection as it is now, not hadSelection. With a selection, the text is
              // wrapped with the path and fixed strings; without one, it is inserted plainly.
              if (this.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
              {
                bool replaced;
                this.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(____xx_x____xx__x_x____("þ", "7Þ©å\u0080ÊÄ\\") + selectionPath + ____xx_x____xx__x_x____("\u0095ç", "û«\u000C\u0015\u0097") + picker._x_xx____x__xxxx_xx_____ + ____xx_x____xx__x_x____("5", "´\u0083\u0007Ü(ú"), out replaced, false);
              }
              else
                this.__xxx_____xx__x_x___x._x_xxxxxx_x__x__x_x__xxx(picker._x_xx____x__xxxx_xx_____, false);
            }
          });
          // The picker's other event puts back the selection saved before any changes.
          picker._xx____xxx__x__x______ += (System.EventHandler) ((sender, args) => this.__xxx_____xx__x_x___x._x_xx_xxx__xx__xx_xx___x(savedSelection, true));
          picker.Show();
        }
      }
    }
  }
}
