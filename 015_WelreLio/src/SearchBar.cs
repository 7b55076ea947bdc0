/*
 * Lays out a toolbar of search-related widgets and recomputes which ones are shown each time the
 * bar is resized. The constructors fill the zone lists, then CreateButtons makes one
 * SearchBarButton or SearchBarSeparator per item and records it in widgetsByItem, and also adds
 * the pool combo and, in complete mode, the entity search view. LayoutButtons centres the search
 * view, fills the right side from the edge inwards with trailing items, the pool combo and result
 * items, and fills the left side with the widest zone list that fits. It then hides every widget
 * it did not place. FindButton and FindPluginButton read IsShown, so their answers reflect the
 * most recent layout. OnDraw paints an optional background and a one-pixel bottom rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Model;
using WelreLio.Desktop.Search;
using WelreLio.Desktop.Plugins;

namespace WelreLio
{
  namespace Desktop
  {
    public class SearchBar : Canvas
    {
      /// <summary>
      /// Created only by the complete-mode constructor and stays null in search-only mode; layout
      /// treats a non-null value as a reason to split the bar in half.
      /// </summary>
      EntitySearchView searchView;
      PoolComboView poolCombo;
      /// <summary>
      /// The combo view control shown at the right of the search bar to switch the pool of search results
      /// </summary>
      public PoolComboView PoolCombo
      {
        get
        {
          return poolCombo;
        }
      }
      /// <summary>
      /// Returns a shown button for the role, or null when no button is shown. The first shown
      /// button is kept as a fallback, and any later shown button matching the role replaces it.
      /// Because the loop never stops early, the last match wins. Example: with a shown Action
      /// button and a shown NextResult button, Next returns the NextResult button; if layout hid
      /// NextResult, Next returns the Action button instead.
      /// </summary>
      internal SearchBarButton FindButton(SearchBarButtonRole role)
      {
        SearchBarButton found = null;
        foreach (SearchBarButton button in buttons)
        {
          if (button.IsShown)
          {
            if (found == null)
            {
              found = button;
            }
            if (button.Item.Kind == SearchBarItemKind.NextResult
              && role == SearchBarButtonRole.Next)
            {

              found = button;
            }
            else if (button.Item.Kind == SearchBarItemKind.PreviousResult
              && role == SearchBarButtonRole.Previous)
            {
              found = button;
            }
            else if (button.Item.Plugin != null
                  && button.Item.Plugin.GetType() == typeof(ExternalSearchPlugin)
                  && role == SearchBarButtonRole.ExternalSearch)

            {
              found = button;
            }
          }
        }
        return found;
      }
      /// <summary>
      /// Gives the first shown button whose plugin Id equals pluginId. It returns null when that
      /// plugin's button exists but the last layout hid it.
      /// </summary>
      internal SearchBarButton FindPluginButton(string pluginId)
      {
        foreach (SearchBarButton button in buttons)
        {
          if (button.IsShown
            && button.Item != null
            && button.Item.Plugin != null
            && button.Item.Plugin.Id == pluginId)
          {
            return button;
          }
        }
        return null;
      }
      /// <summary>
      /// Only SearchBarButton widgets are in buttons, so separators are never refreshed or reset
      /// here.
      /// </summary>
      internal void RefreshButtons()
      {
        foreach (SearchBarButton button in buttons)
        {
          button.Refresh();
        }
      }
      internal void ResetButtons()
      {
        foreach (SearchBarButton button in buttons)
        {
          button.Reset();
        }
      }
      /// <summary>
      /// List of buttons visible in the right portion of the bar (pool display and search results navigation up and down buttons)
      /// </summary>
      /// <remarks>It's a dictionary only because getting <see cref="SearchBarItem"/> is not obvious through reflection</remarks>
      protected Dictionary<ReservedZones, IReadOnlyCollection<SearchBarItem>> buttonsByZone = new Dictionary<ReservedZones, IReadOnlyCollection<SearchBarItem>>();
      /// <summary>
      /// Right-side group placed inward from the pool combo; it is shown only when the whole group
      /// fits.
      /// </summary>
      IReadOnlyCollection<SearchBarItem> resultItems;
      /// <summary>
      /// Right-most group. It stays null with the search-only constructor, and like resultItems it
      /// is shown all-or-nothing.
      /// </summary>
      IReadOnlyCollection<SearchBarItem> trailingItems;
      /// <summary>
      /// Gap added on each side of a separator during layout. GetButtonsWidth counts the same pair
      /// as a literal 4.
      /// </summary>
      private const double SeparatorMargin = 2.0;
      /// <summary>
      /// List of all the visible buttons in the bar
      /// </summary>
      /// <remarks><see cref="SearchBarItem"/> is not an indexing object so we need to do research in there to show/hide some controls</remarks>
      List<SearchBarButton> buttons = new List<SearchBarButton>();
      /// <summary>
      /// Zone of the <see cref="SearchBar"/> where <see cref="SearchBarItem"/> go
      /// </summary>
      protected enum ReservedZones
      {
        Full,
        Reduced,
        Minimal,
      }
      /// <summary>
      /// Dictionarry linking all the visible buttons with their source element
      /// </summary>
      protected Dictionary<SearchBarItem, object> widgetsByItem = new Dictionary<SearchBarItem, object>();
      /// <summary>
      /// Constructor used to show the search widget in search only mode
      /// </summary>
      /// <param name="items"></param>
      /// <param name="resultItems"></param>
      /// <param name="height">Desired height for the search view</param>
      public SearchBar(
        IReadOnlyCollection<SearchBarItem> items,
        IReadOnlyCollection<SearchBarItem> resultItems,
        double height
        )
      {
        // Both values are set so the bar keeps the requested height and is never shrunk below it.
        HeightRequest = MinHeight = height;
        buttonsByZone[ReservedZones.Full] = items;
        // In search-only mode there is no fallback list. When the full items are wider than the
        // available width, layout selects Reduced, finds it null and places nothing on the left.
        buttonsByZone[ReservedZones.Reduced] = null;
        buttonsByZone[ReservedZones.Minimal] = null;
        this.resultItems = resultItems;
        // Passing false leaves searchView null, so the empty Guid and null entity are never used.
        CreateButtons(false, Guid.Empty, null);
      }
      /// <summary>
      /// Constructor used to show the search widget in complete mode
      /// </summary>
      /// <param name="entryId"></param>
      /// <param name="entry"></param>
      /// <param name="items"></param>
      /// <param name="reducedItems"></param>
      /// <param name="minimalItems"></param>
      /// <param name="resultItems"></param>
      /// <param name="trailingItems"></param>
      /// <param name="poolCombo"></param>
      /// <param name="height">Desired height for the search view</param>
      public SearchBar(
        Guid entryId,
        Entity entry,
        IReadOnlyCollection<SearchBarItem> items,
        IReadOnlyCollection<SearchBarItem> reducedItems,
        IReadOnlyCollection<SearchBarItem> minimalItems,
        IReadOnlyCollection<SearchBarItem> resultItems,
        IReadOnlyCollection<SearchBarItem> trailingItems,
        PoolComboView poolCombo,
        double height
        )
      {
        HeightRequest = MinHeight = height;
        buttonsByZone[ReservedZones.Full] = items;
        buttonsByZone[ReservedZones.Reduced] = reducedItems;
        buttonsByZone[ReservedZones.Minimal] = minimalItems;
        this.resultItems = resultItems;
        this.trailingItems = trailingItems;
        this.poolCombo = poolCombo;
        // The search view is created here from the entry, after poolCombo is assigned, so
        // CreateButtons also adds the combo as a child.
        CreateButtons(true, entryId, entry);
      }
      protected override void OnBoundsChanged()
      {
        // The out values are discarded; the call is made only for its side effect of re-placing
        // and re-hiding widgets at the new size.
        LayoutButtons(out var searchbarWidth, out var isNarrowBar, out var p);
      }
      /// <summary>
      /// Indicate if a <see cref="SearchBarItem"/> should be visible or not
      /// </summary>
      /// <param name="item">The <see cref="SearchBarItem"/> we need to know the visibility</param>
      /// <returns><code lang="cs">true</code> for visible <see cref="SearchBarItem"/>, <code lang="cs">false</code> for an hidden <see cref="SearchBarItem"/></returns>
      /// <remarks>Retro compat</remarks>
      protected bool IsItemVisible(SearchBarItem item)
      {
        var kvp = item;

        // Items without a plugin are always visible. Otherwise the plugin decides, given a
        // SearchBar display context.
        if (kvp.Plugin == null) return true;
        return kvp.Plugin.IsVisible(new PluginDisplayContext(PluginLocation.SearchBar));
      }
      /// <summary>
      /// Get all specified buttons width
      /// </summary>
      /// <param name="items">List of buttons we want to get total width</param>
      /// <returns>Total width</returns>
      protected double GetButtonsWidth(IReadOnlyCollection<SearchBarItem> items)
      {
        // A null list counts as zero width, which layout relies on for absent zones.
        if (items == null)
        {
          return 0.0;
        }
        var aggregatedWidth = 0.0;
        foreach (var button in items)
        {
          // Every visible item must have an entry in widgetsByItem, or the indexer throws. Items
          // whose Kind CreateButtons does not handle get no widget. The sum covers all visible
          // items, whether or not they end up placed.
          if (IsItemVisible(button))
          {
            if (widgetsByItem[button] is SearchBarButton)
            {
              var resultButton = widgetsByItem[button] as SearchBarButton;
              aggregatedWidth += resultButton.View.WidthRequest;
            }
            else if (widgetsByItem[button] is SearchBarSeparator)
            {
              var spacer = widgetsByItem[button] as SearchBarSeparator;
              aggregatedWidth += spacer.WidthRequest + 4;
            }
          }
        }
        return aggregatedWidth;
      }
      public void LayoutButtons()
      {
        LayoutButtons(out var searchbarWidth, out var isNarrowBar, out var p);
      }
      protected virtual void LayoutButtons(out double barWidth, out bool isSplit, out double leftEdge)
      {
        // Below 100 wide or 1 high, layout returns with zeroed outputs and changes nothing, so
        // widgets keep their previous positions and visibility.
        var w = Bounds.Width;
        var h = Bounds.Height;
        barWidth = leftEdge = 0.0;
        isSplit = false;
        if (w < 100 || h < 1)
        {
          return;
        }


        var buttonsShown = new List<SearchBarItem>();

        // Used as the height of every button rectangle. buttonTop centres that height vertically,
        // e.g. h = 40 gives a top of 6.
        double buttonWidth = 28;
        double buttonTop = h / 2 - buttonWidth / 2;
        const double searchbarHeightCoef = 275d;
        barWidth = w;
        // The bar is split when a search view exists, or when there are both result items and full
        // items. Each side then gets half the width.
        isSplit = searchView != null || (resultItems != null && buttonsByZone[ReservedZones.Full] != null);

        if (searchView != null)
        {
          // Clamps w - 550 into the range 200 to 300. For example, w = 800 gives 250, w = 1000
          // gives 300 and w = 600 gives 200. The view is centred horizontally with a 3-pixel inset
          // top and bottom.
          searchView.WidthRequest = Math.Max(Math.Min(w - searchbarHeightCoef * 2, 300), 200);
          WidgetLayout.PlaceChild(this, searchView, new Rectangle(
            barWidth / 2 - searchView.WidthRequest / 2,
            3,
            searchView.WidthRequest,
            h - 6
          ));
        }

        if (resultItems != null)
        {
          var maxWidth = barWidth;
          if (isSplit)
          {
            maxWidth /= 2;
          }

          var poolsWidth = 0.0;
          if (poolCombo != null)
          {
            // Clamps the half width less 10 into 5 to 200; e.g. maxWidth 400 gives 200 and
            // maxWidth 100 gives 90.
            poolsWidth = Math.Max(Math.Min(maxWidth - 10, 200), 5);
          }

          var aggregatedWidth = 0.0;

          // aggregatedWidth measures leftwards from the right edge; this is the right padding.
          aggregatedWidth += 5.0;

          // Trailing items are placed only if the whole group fits beside the pool width. The list
          // is reversed so its last item lands right-most, and each widget is placed at w minus
          // the running total.
          if (trailingItems != null && maxWidth - poolsWidth >= GetButtonsWidth(trailingItems))
          {
            var buttonListCopy = new List<SearchBarItem>();
            buttonListCopy.AddRange(trailingItems);
            buttonListCopy.Reverse();
            foreach (var item in buttonListCopy)
            {
              if (IsItemVisible(item))
              {
                if (widgetsByItem[item] is SearchBarButton)
                {
                  var resultButton = widgetsByItem[item] as SearchBarButton;
                  resultButton.IsShown = true;
                  aggregatedWidth += resultButton.View.WidthRequest;
                  WidgetLayout.PlaceChild(this, resultButton.View, new Rectangle(
                    w - aggregatedWidth,
                    buttonTop,
                    resultButton.View.WidthRequest,
                    buttonWidth
                  ));
                }
                else if (widgetsByItem[item] is SearchBarSeparator)
                {
                  var spacer = widgetsByItem[item] as SearchBarSeparator;
                  spacer.Visible = true;
                  // The margin is added before placement and again after, leaving a 2-pixel gap on
                  // both sides of the separator.
                  aggregatedWidth += spacer.WidthRequest + SeparatorMargin;
                  WidgetLayout.PlaceChild(this, spacer, new Rectangle(
                    w - aggregatedWidth,
                    buttonTop,
                    spacer.WidthRequest,
                    buttonWidth
                  ));
                  aggregatedWidth += SeparatorMargin;
                }
                buttonsShown.Add(item);
              }
            }
          }

          if (poolCombo != null)
          {
            poolCombo.WidthRequest = poolsWidth;
            // The combo has a fixed height of 22, centred vertically; it sits left of any trailing
            // items, or at the right edge when they did not fit.
            poolCombo.HeightRequest = 22;
            aggregatedWidth += poolCombo.WidthRequest;
            WidgetLayout.PlaceChild(this, poolCombo, new Rectangle(
              w - aggregatedWidth,
              h / 2 - poolCombo.HeightRequest / 2,
              poolCombo.WidthRequest,
              poolCombo.HeightRequest
            ));
            // 5-pixel gap between the combo and the result items.
            aggregatedWidth += 5.0;
          }

          // And finally show optional results count and buttons
          if (resultItems != null && maxWidth - aggregatedWidth > GetButtonsWidth(resultItems))
          {
            var buttonListCopy = new List<SearchBarItem>();
            buttonListCopy.AddRange(resultItems);
            buttonListCopy.Reverse();
            foreach (var item in buttonListCopy)
            {
              if (IsItemVisible(item))
              {
                if (widgetsByItem[item] is SearchBarButton)
                {
                  var button = widgetsByItem[item] as SearchBarButton;
                  button.IsShown = true;
                  aggregatedWidth += button.View.WidthRequest;
                  WidgetLayout.PlaceChild(this, button.View, new Rectangle(
                    w - aggregatedWidth,
                    buttonTop,
                    button.View.WidthRequest,
                    buttonWidth
                  ));
                }
                else if (widgetsByItem[item] is SearchBarSeparator)
                {
                  var help = widgetsByItem[item] as SearchBarSeparator;
                  help.Visible = true;
                  aggregatedWidth += help.WidthRequest + SeparatorMargin;
                  WidgetLayout.PlaceChild(this, help, new Rectangle(
                    w - aggregatedWidth,
                    buttonTop,
                    help.WidthRequest,
                    buttonWidth
                  ));
                  aggregatedWidth += SeparatorMargin;
                }
                buttonsShown.Add(item);
              }
            }
          }
        }

        if (buttonsByZone[ReservedZones.Full] != null)
        {
          // Picks Minimal when the width is below the Reduced total, else Reduced when it is below
          // the Full total, else Full. Example: maxWidth 300, Reduced 250, Full 350 selects
          // Reduced.
          ReservedZones zone = ReservedZones.Full;
          var maxWidth = barWidth;
          if (isSplit)
          {
            maxWidth /= 2;
          }

          // Also the out value reporting where the left group ends.
          leftEdge = 5.0;

          var limitedList = new List<SearchBarItem>();
          if (maxWidth < GetButtonsWidth(buttonsByZone[ReservedZones.Reduced]))
          {
            zone = ReservedZones.Minimal;
          }
          else if (maxWidth < GetButtonsWidth(buttonsByZone[ReservedZones.Full]))
          {
            zone = ReservedZones.Reduced;
          }

          if (buttonsByZone[zone] != null)
          {
            limitedList.AddRange(buttonsByZone[zone]);
            SearchBarItem previousItem = null;
            foreach (var item in limitedList)
            {
              if (IsItemVisible(item))
              {
                if (widgetsByItem[item] is SearchBarButton)
                {
                  var resultButton = widgetsByItem[item] as SearchBarButton;

                  // A button is placed only if its right edge stays under the half width. The
                  // first one that does not fit stops the loop, and every later item is left out
                  // of buttonsShown.
                  var branchLastSibling = leftEdge + resultButton.View.WidthRequest;
                  if (branchLastSibling < maxWidth)
                  {
                    resultButton.IsShown = true;
                    WidgetLayout.PlaceChild(this, resultButton.View, new Rectangle(
                      leftEdge,
                      buttonTop,
                      resultButton.View.WidthRequest,
                      buttonWidth
                    ));
                    leftEdge = branchLastSibling;
                  }
                  else
                  {
                    // A separator immediately before the button that did not fit is dropped from
                    // buttonsShown, so the final pass hides it rather than leaving it dangling.
                    if (previousItem != null
                      && widgetsByItem[previousItem] is SearchBarSeparator)
                    {
                      buttonsShown.Remove(previousItem);
                    }
                    break;
                  }
                }
                else if (widgetsByItem[item] is SearchBarSeparator)
                {
                  // Separators are not checked against maxWidth; only buttons can stop the loop.
                  var spacer = widgetsByItem[item] as SearchBarSeparator;
                  spacer.Visible = true;
                  leftEdge += SeparatorMargin;
                  WidgetLayout.PlaceChild(this, spacer, new Rectangle(
                    leftEdge,
                    buttonTop,
                    spacer.WidthRequest,
                    buttonWidth
                  ));
                  leftEdge += (spacer.WidthRequest + SeparatorMargin);
                }

                buttonsShown.Add(item);
                previousItem = item;
              }

            }

          }
        }

        // Hide all buttons not displayed and not hidden by retro compat in IsItemVisible method
        foreach (var button in widgetsByItem.Keys)
        {
          if (!buttonsShown.Contains(button))
          {
            if (widgetsByItem[button] is SearchBarButton)
            {
              (widgetsByItem[button] as SearchBarButton).IsShown = false;
            }
            else if (widgetsByItem[button] is SearchBarSeparator)
            {
              (widgetsByItem[button] as SearchBarSeparator).Visible = false;
            }
          }

        }
      }

      /// <summary>
      /// Add buttons to the bar according to the filled lists of buttons
      /// </summary>
      /// <param name="withSearchView">Indicate if the <see cref="searchView"/> has to be created and displayed</param>
      /// <param name="selectedId">Indicate the <see cref="searchView"/>'s selected item <see cref="Guid"/></param>
      /// <param name="selectedEntry">Indicate the <see cref="searchView"/>'s selected item <see cref="Entity"/></param>
      private void CreateButtons(bool withSearchView, Guid selectedId, Entity selectedEntry)
      {
        // Action, ResultCount, Help, NextResult and PreviousResult items become buttons tracked in
        // both buttons and widgetsByItem. Separator items are tracked only in widgetsByItem. Items
        // of any other kind get no widget.
        foreach (var item in GetAllItems())
        {
          if (item.Kind == SearchBarItemKind.Action
            || item.Kind == SearchBarItemKind.ResultCount
            || item.Kind == SearchBarItemKind.Help
            || item.Kind == SearchBarItemKind.NextResult
            || item.Kind == SearchBarItemKind.PreviousResult)
          {
            var resultButton = new SearchBarButton(item);
            buttons.Add(resultButton);
            // Dictionary.Add throws if an item appears twice. GetAllItems removes repeats only
            // within the zone lists, not among result and trailing items.
            widgetsByItem.Add(item, resultButton);
            if (AppState.IsMainWindow)
            {
              // In the main window, clicking any button moves focus to the pool combo when one
              // exists.
              resultButton.View.Clicked += (sender, e) =>
              {
                PoolCombo?.SetFocus();
              };
            }
            AddChild(resultButton.View);
          }
          else if (item.Kind == SearchBarItemKind.Separator)
          {
            SearchBarSeparator separator = new SearchBarSeparator();
            widgetsByItem.Add(item, separator);
            AddChild(separator);
          }
        }

        if (poolCombo != null)
        {
          AddChild(poolCombo);
        }

        if (withSearchView)
        {
          searchView = new WelreLio.Desktop.Search.EntitySearchView(
          selectedId,
          selectedEntry,
          true,
          true,
          2,
          default)
          {
            BorderVisible = false,
            CornerRadius = 5
          };
          AddChild(searchView);
        }
      }

      /// <summary>
      /// Get the complete list of buttons created based on informations we fed the class with
      /// </summary>
      /// <returns>Complete list of buttons</returns>
      protected List<SearchBarItem> GetAllItems()
      {
        List<SearchBarItem> allItems = new List<SearchBarItem>();
        // Full comes first and must be non-null, since AddRange throws on null. Reduced and
        // Minimal add only items not already present, so an item shared between zones gets a
        // single widget.
        allItems.AddRange(buttonsByZone[ReservedZones.Full]);
        if (buttonsByZone[ReservedZones.Reduced] != null)
        {
          allItems.AddRange(buttonsByZone[ReservedZones.Reduced].Where(item => !allItems.Contains(item)));
        }
        if (buttonsByZone[ReservedZones.Minimal] != null)
        {
          allItems.AddRange(buttonsByZone[ReservedZones.Minimal].Where(item => !allItems.Contains(item)));
        }
        if (resultItems != null)
        {
          // Result and trailing items are appended without a duplicate check.
          allItems.AddRange(resultItems);
        }
        if (trailingItems != null)
        {
          allItems.AddRange(trailingItems);
        }
        return allItems;
      }

      protected override void OnDraw(Context ctx, Rectangle dirtyRect)
      {
        // The background is filled only when its colour is not fully transparent and the parent is
        // a BrainWindow that paints its toolbar background.
        if (BackgroundColor.Alpha != 0.0)
        {
          if (ParentWindow is BrainWindow window && window.PaintsToolbarBackground)
          {
            ctx.Rectangle(Bounds);
            ctx.SetColor(BackgroundColor);
            ctx.Fill();
          }
        }

        ctx.SetColor(ThemeColors.BarSeparator);
        ctx.SetLineWidth(1);
        // The bottom rule is offset by half a pixel so the 1-pixel stroke covers exactly one row
        // of pixels.
        ctx.MoveTo(Bounds.Left, Bounds.Bottom - 0.5);
        ctx.LineTo(Bounds.Right, Bounds.Bottom - 0.5);
        ctx.Stroke();
      }
    }
  }
}
