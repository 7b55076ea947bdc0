/*
 * Builds the widgets of a search filter panel: a column of labelled setting rows, then a scrolling
 * results list and a footer with a result count. Each control's change handler copies its value
 * into a field (dateRange, itemKind, searchText, secondFilter, thirdFilter, matchMode, sortOrder),
 * and a search later reads those fields. Both the search button and Return in any of the three
 * text entries call OnSearch. Scrolling the results list loads more rows while fewer are loaded
 * than resultCount. When the account lacks the feature, the results and footer are hidden and an
 * upgrade link is shown.
 */
using Xwt;
using WelreLio.Common;


namespace WelreLio.Panels
{
  public partial class SearchFilterPanel : VBox
  {
    /// <summary>
    /// Creates every child widget and stores the rows and controls in fields rather than locals, so
    /// other members of the partial class can reach them. It calls UpdateControls only at the end,
    /// once all those fields are assigned.
    /// </summary>
    void BuildLayout()
    {
      this.BackgroundColor = Theme.PanelBackground;
      this.Spacing = 2;

      HBox outerRow;
      outerRow = new HBox();
      outerRow.MarginLeft = 5;
      outerRow.MarginRight = 5;
      // The outer row has no top or bottom margin on Mac and a margin of 5 elsewhere; the settings
      // column spacing below follows the same split.
      outerRow.MarginTop = (Platform.IsMac) ? 0 : 5;
      outerRow.MarginBottom = (Platform.IsMac) ? 0 : 5;
      this.PackStart(outerRow);

      VBox settingsBox;
      settingsBox = new VBox();
      settingsBox.Spacing = (Platform.IsMac) ? 0 : 5;
      outerRow.PackStart(settingsBox, true);

      //////// date range
      HBox rangeRow;
      rangeRow = new HBox();
      rangeRow.Spacing = 5;
      // Every row starts with a label whose WidthRequest is 64, so the controls after it line up
      // in one column. Each label's text is a localized string joined to a second Unscramble
      // result.
      rangeRow.PackStart(new TextLabel(Localization.GetText(Unscramble("", "¢\u0096ÀQ<Õá\u0017"), 0, false) + Unscramble("ù", "´\u0019\u0095`þèÞè")) {WidthRequest = 64});
      rangeCombo = new DropDown();
      if (Platform.IsMac) rangeCombo.MarginLeft = 8;
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("ZjfrV_\u001Ck%7!'(7\u0013\u0001\u001D\u000C", "1§Êd\u000F"), 0, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("OA[]K4i\u001C0,\u000C\u0018\u0005,\u0006öèç", ""), 1, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("yWI/5:{\u000E\u0006\u001A\u001E\n\u000BÒôäþÑ", "É\u00A0Zf\u008DÀ¾õÌ"), 2, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("", "âRû«ô_u\u008Ciì"), 3, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("", "\u0004\n_¡¨u"), 4, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("\0<\u0010\u0008\u001C\u0001RÑïá÷íÒùÍË§º", ""), 5, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("`\\0(<!r1\u000F\u0001\u0017\ròÙíëÇÚ", "\u001Bõ\u0003\u001E¬YTwðEä[\tZ"), 6, false));
      rangeCombo.Items.Add(
        Localization.GetText(Unscramble("QoawmR\u0003f^2&\"#\n\u001C\u001C\u0016\t", "jë@l]º\u001AK´\u0087D"), 7, false));
      rangeRow.PackStart(rangeCombo);
      // The index is set before the handler is attached, so this assignment cannot run the
      // handler, and dateRange keeps its current value until the user changes the selection.
      rangeCombo.SelectedIndex=0;
      rangeCombo.SelectionChanged += (sender, e) => {
        // The enum value is the list index plus one. For example, picking the third item (index 2)
        // stores DateRange value 3, so the eight items map to values 1 through 8.
        dateRange = (ReportOptions.DateRange)(rangeCombo.SelectedIndex+1);
      };

      Button rangeButton = new FlatButton(
        Localization.GetText(Unscramble("", ""), 0, false));
      rangeRow.PackStart(rangeButton);
      rangeButton.Clicked += OnRangeButtonClicked;
      settingsBox.PackStart(rangeRow);

      //////// start from
      fromRow = new HBox();
      fromRow.PackStart(new TextLabel(Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("¨", "")) {WidthRequest = 64});

      fromButton = new FlatButton(
        Localization.GetText(Unscramble("Ù÷éÏÕÚ\u009Bý¯¦", "$#rÑ\u00106ëÛ\u009B\\"), 0, false)){WidthRequest=64};
      fromRow.PackStart(fromButton, true);
      fromButton.Clicked += OnFromClicked;
      settingsBox.PackStart(fromRow);

      //////// end at
      toRow = new HBox();
      toRow.PackStart(new TextLabel(Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("\u000B", "")) {WidthRequest = 64});

      toButton = new FlatButton(
        Localization.GetText(Unscramble("#\u001D\u000FéÿàµãÅÜ", "Äk`à\u0094'Éû\u0002°"), 0, false)){WidthRequest=64};
      toRow.PackStart(toButton, true);
      toButton.Clicked += OnToClicked;
      settingsBox.PackStart(toRow);

      //////// item kind
      kindRow = new HBox();
      kindRow.PackStart(new TextLabel(Localization.GetText(Unscramble("áß±§½¢ó¥\u009F\u0086\u0098b`bssPXf@0\"", "5°>\u008FQñý\u000C\u0094,y\u0015Ø"), 0, false) + Unscramble("\u0083", "Úe<=\u007F\u009D©:")) { WidthRequest = 64 });

      kindCombo = new DropDown();
      if (Platform.IsMac) kindCombo.MarginLeft=4;
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("Ûõçñ×Ø\u009Dûµ¼®µµ\u0089\u008E\u009C\u008Dr&FxiAY\\X,", "\u0094t[%°ÝÖ"), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("", "½\u0098ï\r×d\u0090=ù"), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("", "qAs³¡\u0093"), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("±\u008F\u0081\u0097rs ThWKRPR## (L'\u001F\u0003\u001Bö", "ÂpÝÒä\u001F"), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("", ""), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("\u001E6*\u000E\u001A\u001BX<ðÿóúÈÊËÛÈ°ä\u0094\u00A0«\u0083\u009F\u009A\u009AoL~t{C_G", "ëã[!-y\u000F<ÇKÌkhæ"), 0, false));
      kindCombo.Items.Add(
        Localization.GetText(Unscramble("", "(½u<Ø©\u00894«"), 0, false));

      // Unlike the date range list, this handler is attached before SelectedIndex is set. If that
      // assignment raises SelectionChanged, searchText is cleared and itemKind becomes 1. Any
      // later change of kind also empties searchText.
      kindCombo.SelectionChanged += (sender, e) => {
        searchText = "";
        itemKind = (ReportOptions.ItemKind)(kindCombo.SelectedIndex+1);
      };
      kindCombo.SelectedIndex = 0;
      kindRow.PackStart(kindCombo, true);
      settingsBox.PackStart(kindRow);


      //////// note
      noteRow = new HBox();
      // The note text is formatted with 150 as its argument. A left margin of 79 and word wrapping
      // at a width of 220 keep the note indented and wrapped inside the settings column.
      Label noteLabel = new TextLabel(Localization.GetText(Unscramble("", ""), 0, new string[] { 150.ToString() }))
        {MarginLeft = 79, Wrap = WrapMode.Word, WidthRequest = 220, MarginBottom = 2};
      noteRow.PackStart(noteLabel);
      settingsBox.PackStart(noteRow);


      //////// text filter
      textRow = new HBox();
      textRow.PackStart(new TextLabel(Localization.GetText(Unscramble("uKES1>\u007F\u0019+\u0012\u000C\u0017\u0013ïìþãíëÍÞß", ""), 0, false) + Unscramble("²", "S$;Õ\u001Fê")) {WidthRequest = 64});
      textEntry = new SearchEntry() {PlaceholderText = Localization.GetText(Unscramble("í£½»©\u0096Ç±\u0083\u008Agn|vGGDy_()\u00124\u0005'\u001D0\u0014èîÆàÐÂ", ""), 0, false)};
      textEntry.Changed += (sender, e) => {
        searchText = textEntry.Text;
      };
      if (Platform.IsMac)
      {
        textEntry.MarginLeft = 7;
        textEntry.MarginRight = 7;
      }
      // Return and numpad Enter both set searchByKey to true before calling OnSearch. The search
      // button's Activated path leaves searchByKey unchanged, so the flag marks the search as
      // started from the keyboard.
      textEntry.KeyPressed += (sender, e) => {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
          searchByKey = true;
          OnSearch(sender, e);
        }
      };
      textRow.PackStart(textEntry, true);
      settingsBox.PackStart(textRow);

      //////// second filter
      secondRow = new HBox();
      secondRow.PackStart(new TextLabel(Localization.GetText(Unscramble("\u0094¨¤´\u0090\u009DÞ¶\u008ArlwsOL^CM\u0016%)?", "öW%SÚ\u0082ñ\u0016"), 0, false) + Unscramble("È", "")) {WidthRequest = 64});
      secondEntry = new SearchEntry() {PlaceholderText = Localization.GetText(Unscramble("", ""), 0, false)};
      secondEntry.Changed += (sender, e) => {
        secondFilter = secondEntry.Text;
      };
      if (Platform.IsMac)
      {
        secondEntry.MarginLeft = 7;
        secondEntry.MarginRight = 7;
      }
      // Only the second entry gets an extra top margin of 5. It applies on every platform, on top
      // of the Mac side margins.
      secondEntry.MarginTop = 5;
      secondEntry.KeyPressed += (sender, e) => {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
          // Same Enter handling as the first text entry: set the flag, then search.
          searchByKey = true;
          OnSearch(sender, e);
        }
      };
      secondRow.PackStart(secondEntry, true);
      settingsBox.PackStart(secondRow);

      //////// pick
      pickRow = new HBox();
      pickRow.PackStart(new TextLabel(Localization.GetText(Unscramble("[ugqWX\u001Dn(%*", "\u0084®´!Ãq¤T\u0013UïÝîÐ"), 0, false) + Unscramble("\u008D", "Vð,DèÙ@»\u001Dù\r\u0081¦")) {WidthRequest = 64});
      pickButton = new FlatButton(
        Localization.GetText(Unscramble("ÜðìÌØÅ\u0096þª¡", "Ï\u0098}¨Ëã"), 0, false)){WidthRequest=64};
      pickRow.PackStart(pickButton, true);
      pickButton.Clicked += OnPickClicked;
      settingsBox.PackStart(pickRow);

      //////// third filter
      thirdRow = new HBox();
      thirdRow.PackStart(new TextLabel(Localization.GetText(Unscramble("C}oI_@\u0015\u0011,1%=\r", ""), 0, false) + Unscramble("c", "ûw)¼N\r")) {WidthRequest = 64});
      thirdEntry = new SearchEntry() {PlaceholderText = Localization.GetText(Unscramble("", "e?yt\u0082»Øùú:}"), 0, false)};
      thirdEntry.Changed += (sender, e) => {
        thirdFilter = thirdEntry.Text;
      };
      if (Platform.IsMac)
      {
        thirdEntry.MarginLeft = 7;
        thirdEntry.MarginRight = 7;
      }
      thirdEntry.KeyPressed += (sender, e) => {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
          // Same Enter handling as the other two entries.
          searchByKey = true;
          OnSearch(sender, e);
        }
      };
      thirdRow.PackStart(thirdEntry, true);
      settingsBox.PackStart(thirdRow);

      //////// match mode
      matchRow = new HBox() {MarginTop = 4};
      matchRow.PackStart(new TextLabel(Localization.GetText(Unscramble("", "d¸öÎ;\u0016"), 0, false) + Unscramble("þ", "lXM²¸¤Á\u001AIû")) {WidthRequest = 64});
      matchCombo = new DropDown() {WidthRequest = 64};
      if (Platform.IsMac)
      {
        matchCombo.MarginLeft = 4;
        matchCombo.MarginRight = 4;
      }
      matchCombo.Items.Add(
        Localization.GetText(Unscramble("VnbvRS\0gY3%#,\u001E\u0005\u000E\u0011\u0008ñÝéçû", ""), 0, false));
      matchCombo.Items.Add(
        Localization.GetText(Unscramble("", ""), 1, false));
      matchCombo.Items.Add(
        Localization.GetText(Unscramble("í£½»©\u0096Ç¢\u0092\u008Ei\u007F`ZAJUDM\u00115#?", "¯üAÑ¡4Ñ«§"), 2, false));
      matchRow.PackStart(matchCombo, true);
      // As with the date range, the index is set before the handler is attached, so matchMode is
      // not written here. Later picks store index plus one, so the three items give values 1 to 3.
      matchCombo.SelectedIndex = 0;
      settingsBox.PackStart(matchRow);
      matchCombo.SelectionChanged += (sender, e) => {
        matchMode = (ReportOptions.MatchMode)(matchCombo.SelectedIndex+1);
      };

      //////// sort and actions
      HBox actionRow;
      actionRow = new HBox();
      sortCombo = new DropDown();
      if (Platform.IsMac) sortCombo.MarginLeft = 4;
      sortCombo.Items.Add(
        Localization.GetText(Unscramble("A\u007FQG]B\u0013\n*?<", ""), 0, false));
      sortCombo.Items.Add(
        Localization.GetText(Unscramble("", ""), 0, false));
      sortCombo.Items.Add(
        Localization.GetText(Unscramble("¦\u009Esecl1gY@Z!!=20\u0011\u001F \u0013ûíÜùïÐ", "¹\u0006*\u000B´¹ö\u0086e`{¼"), 0, false));
      sortCombo.WidthRequest = 145;
      // This is the inverse of the plus-one mapping the handlers use. A defaultSortOrder of 2
      // selects the second of the three items, so the value has to lie between 1 and 3 to name an
      // existing item. sortOrder itself is not set here, because the handler is attached
      // afterwards.
      sortCombo.SelectedIndex = (int)defaultSortOrder - 1;
      sortCombo.SelectionChanged += (sender, e) => {
        sortOrder = (ReportOptions.SortOrder)(sortCombo.SelectedIndex+1);
      };
      actionRow.PackStart(new TextLabel(Localization.GetText(Unscramble("", "Ê\u0091w\u0085æB2@pet/xWÂ"), 0, false) + Unscramble("ä", "\u0012ö¹\u001C9¸\u000CR")) {WidthRequest = 64});
      actionRow.PackStart(sortCombo);

      IconButton searchButton = new IconButton(
        Unscramble("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÖËÌÓÞ±ç\u0092¥±\u0092\u009F\u0096\u0088Vf\u007F{|D^\u001Dh$$ 79J\u001B\u001C\u001E", ""), null)
      {IsPressed=false, MarginLeft = 5, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24};
      if (Platform.IsMac)
      {
        searchButton.MarginTop = 4;
        searchButton.MarginBottom = 4;
      }
      // The button calls OnSearch directly without setting searchByKey.
      searchButton.Activated += OnSearch;
      actionRow.PackStart(searchButton);

      //////// options
      optionsButton = new IconButton(
        Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AèÝÔ\u00AD¦\u00A0±\u009E\u0096\u009E\u0085\u0097n)ovhJE_K\u00116#3", "mïºê\u0093"), null)
      {IsPressed=false, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24, HasMenu = true};

      if (Platform.IsMac)
      {
        optionsButton.MarginTop = 4;
        optionsButton.MarginBottom = 4;
      }
      // ContextMenus.ShowOptionsMenu returns the menu it opens. Only on Windows is the button then
      // held pressed, and it is released when that menu's Closed event fires. Other platforms
      // leave IsPressed unchanged.
      optionsButton.Activated += (sender, e) => {
        Menu menu = ContextMenus.ShowOptionsMenu(optionsButton);
        if (Platform.IsWindows)
        {
          optionsButton.IsPressed = true;
          menu.Closed += (menuSender, menuArgs) => {
            optionsButton.IsPressed = false;
          };
        }
      };
      actionRow.PackStart(optionsButton);

      settingsBox.PackStart(actionRow);

      //////// results
      resultsBox = new VBox();
      resultsBox.Spacing = 0;
      resultsBox.BackgroundColor = ResultsBackground;

      // Horizontal scrolling is disabled, so rows must fit the panel's width. Only the vertical
      // position drives lazy loading.
      resultsScroll = new ListScrollView(){HorizontalScrollPolicy=ScrollPolicy.Never, Content=resultsBox};
      resultsScroll.VisibleRectChanged += (sender, e) => {
        Rectangle visibleRect = resultsScroll.VisibleRect;
        // The Height check skips loading while the view has no visible area. The count check stops
        // loading once every result row is loaded.
        if (visibleRect.Height > 0 && resultCount > loadedCount) {
          // Top is cast to int before an integer division by RowHeight, so the index is truncated.
          // For example, with RowHeight 25, a Top of 260.0 gives 260 / 25 = 10.
          firstVisibleIndex = (int)visibleRect.Top / RowHeight;
          LoadVisibleRows();
        }
      };
      PackStart(resultsScroll,true);

      ////// footer
      HBox footer = new HBox();
      PackStart(footer, false);
      footer.MarginLeft = 4;
      footer.MarginRight = 4;

      // The count text is built from resultCount as it stands at construction, joined to an
      // Unscramble separator and a localized word.
      countLabel = new TextLabel(
        resultCount.ToString() + Unscramble("×", "MºÊ%FëU ") +
        Localization.GetText(Unscramble("", "¦«\u0097»æïà*u\t\u001EÀ"), 0, false));
      footer.PackStart(countLabel);

      // The results list and footer are still created before this check, so their fields are
      // assigned either way and are only hidden when the feature is unavailable.
      if (!Account.IsFeatureAvailable) {
        // not available - no results, show upgrade prompt
        resultsScroll.Visible = false;
        footer.Visible = false;

        HBox upgradeRow = new HBox();
        upgradeRow.MarginLeft = 5;
        upgradeRow.MarginTop = 40;
        // The upgrade row is packed after the hidden footer, so it takes the space below the
        // settings rows. Its top margin of 40 sets it apart from them.
        PackStart(upgradeRow);

        Label upgradeLabel = new TextLabel(Localization.GetText(Unscramble("", "r²^Ä Í\u0082F"), 0, false)){MarginBottom=2};
        upgradeRow.PackStart(upgradeLabel);

        // The link caption comes from Account.Messages.Format applied to an Unscramble result, not
        // from Localization.GetText like the other captions.
        LinkButton upgradeButton = new LinkButton(
          Account.Messages.Format(Unscramble("ÙüþàÛÑÞÐë\u0088¶©\u008A\u009C\u0080\u0086ÓLar}D[\u0001fO+e\"7\u0007", "'Ìú\u009E?È:öº\u0010")), ButtonStyle.Flat)
          {ExpandVertical=false};
        upgradeButton.Activated += (sender, e) => {
          // Clicking the link passes null and false to Account.ShowUpgrade.
          Account.ShowUpgrade(null, false);
        };
        upgradeRow.PackStart(upgradeButton);
      }

      // This runs last because it may read any of the fields assigned above.
      UpdateControls();
    }
  }
}
