/*
 * Builds and drives a report panel that lists thoughts as clickable rows and runs bulk actions
 * over the whole report. ShowThoughts swaps in one ThoughtRow per thought, loading each row's
 * small icon and wiring clicks to selection, opening an attachment or activating the thought in
 * the owning BrainView. The bulk actions (select, forget, delete forgotten) work on the cached
 * thought list, and each first calls LoadRemainingThoughts so that thoughts not yet paged in are
 * included. ListPopup is a borderless popup whose height comes from its content, sized and placed
 * against an anchor rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Queries;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Utilities;
using WelreLio.Maps;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.NOTEBOOK
{
    public partial class _x____x__x____x_xx_xx_x_ : VBox
    {
        /// <summary>
        /// Replaces every row currently shown with rows for the given thoughts, in list order,
        /// keyed by their position starting at 0.
        /// </summary>
        public void ShowThoughts(List<Thought> thoughts)
        {
            // Icons of the previous rows are disposed and cleared before the map is emptied, so no
            // image is held by rows that are no longer shown.
            foreach (ThoughtRow existingRow in _xxxx__x_x_xxxx_____.Values)
            {
                if (existingRow.Icon != null)
                {
                    existingRow.Icon.Dispose();
                    existingRow.Icon = null;
                }
            }
            _xxxx__x_x_xxxx_____.Clear();
            // The selected row belonged to the old set, so it is dropped; otherwise a later click
            // would try to unselect a discarded row.
            _selectedRow = null;

            int index = 0;
            foreach (Thought thought in thoughts)
            {
                ThoughtRow row = new ThoughtRow(ThoughtRowStyle.Report, true, ThoughtRowIconMode.Small, thought, false, 0, null, null, null)
                {
                    TextColor = _x_xx_xxxx____x_x___x_,
                    BackgroundColor = _x_x__xx_____xx__x__x_x,
                    LabelBackgroundColor = _x_____xxxx__x_xx_x__xxx,
                    TooltipText = thought.DisplayName,
                    HeightRequest = 20,
                    Index = index,
                    SelectedBackgroundColor = _x__x__x____xxxxxxxx_x__,
                    SelectedTextColor = __x_x___x__x__xx______x_
                };

                // A forgotten thought is drawn at half opacity; this is done before the custom
                // colours, so an explicit ForegroundColor below replaces the faded colour.
                if (thought.ForgottenDateTime.HasValue)
                {
                    Color fadedColor = row.TextColor;
                    fadedColor.Alpha = 0.5;
                    row.TextColor = fadedColor;
                }

                // Icon choice: an Image-kind icon loads from the Thought assembly when the path
                // starts with the prefix tested here, else from the path; other image files load
                // from disk; anything else gets the file-type icon. A load failure is logged and
                // leaves the row without an icon.
                string iconPath = thought.Icon.Path;
                if (!string.IsNullOrEmpty(iconPath))
                {
                    if (thought.Icon.Kind == IconKind.Image)
                    {
                        try
                        {
                            if (iconPath.StartsWith(DecryptString("8\u001B\u001FÃúîÿó\u008AèÝË¥é", "b]<p.l\u0084\u0088è?Ï§\u0012")))
                                row.Icon = App.Images.Load(typeof(Thought).Assembly, iconPath).WithBoxSize(12);
                            else
                                row.Icon = App.Images.Load(iconPath).WithBoxSize(12);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(LogFormat.Format(DecryptString("", ""), new object[] { thought.Id, thought.Name, iconPath, ex }), 1185);
                        }
                    }
                    else if (GraphicsUtil.IsImageFile(iconPath))
                    {
                        try
                        {
                            row.Icon = App.Images.LoadFile(iconPath, 200000L).WithBoxSize(12);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(LogFormat.Format(DecryptString("\u0018\u001C\u0008\u0017\tôîáû¼ÔÂØÔÚæ¹¦¢\u008B\u0087\u0097×\u008Ai-xtCM\u0010D[$>02A\u001A\n\u0005\u0008èÿ²íÈÈÛÒÔ·ê¸»°\u0088ÃÔ¯ked\u007FwR\r}\u007Fbtp,n\u0018@S.éçúñõÐ\u008BüØ\u00AD¢îèüÁ\u0091À\u0085\"+.\\\u007FLD\u0011h^2%tfBK\u000BE\u0003§¶\u0099á\u0092Õ", "²£®X÷t\u0090ý<óý"), new object[] { thought.Id, thought.Name, iconPath, ex }), 1191);
                        }
                    }
                    else
                    {
                        row.Icon = App.Images.LoadFileTypeIcon(iconPath, 12);
                    }
                }

                // Per-thought colours are applied after the defaults and the fading, so they take
                // precedence.
                if (thought.ForegroundColor.HasValue)
                    row.TextColor = GraphicsUtil.ToColor(thought.ForegroundColor.Value);
                if (thought.BackgroundColor.HasValue)
                    row.LabelBackgroundColor = GraphicsUtil.ToColor(thought.BackgroundColor.Value);

                // The handler reads the thought from sender rather than the loop variable, so each
                // row acts on its own thought.
                row.Clicked = (ThoughtRowBase sender, int rowIndex, bool iconClicked) =>
                {
                    // A click on the icon only opens the primary attachment and skips selection
                    // and activation.
                    if (iconClicked)
                    {
                        AttachmentLauncher.OpenPrimary(sender.Thought.Id);
                        return;
                    }

                    BrainView brain = (BrainView)___x_xxxx_xx_x__x__xx_xx;
                    // With Command or Control held, the click toggles the thought in the brain's
                    // selection and leaves the row highlight as it is.
                    if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                    {
                        brain.ToggleSelection(sender.Thought);
                        return;
                    }

                    // Single-selection highlight: the clicked row is marked and the previously
                    // selected row, if it is a different one, is cleared.
                    sender.IsSelected = true;
                    if (_selectedRow != null && !ReferenceEquals(_selectedRow, sender))
                        _selectedRow.IsSelected = false;
                    _selectedRow = (ThoughtRow)sender;

                    // Clicking a forgotten thought first shows the forgotten-thoughts panel and
                    // refreshes it when the panel exists.
                    if (((Thought)sender.Thought).ForgottenDateTime.HasValue)
                    {
                        brain.ShowForgottenThoughts(true);
                        if (brain.ForgottenThoughtsPanel != null)
                            brain.ForgottenThoughtsPanel.Refresh();
                    }

                    // Activation is only tried when the brain can find the thought; a not-found
                    // result, or a ThoughtNotFoundException thrown during activation, shows a
                    // warning notification instead.
                    if (!brain.FindThought(sender.Thought.Id).IsEmpty())
                    {
                        try
                        {
                            brain.ActivateThought(sender.Thought.Id, true, (ActivationRequest.CompletionHandler)null);
                        }
                        catch (ThoughtNotFoundException)
                        {
                            Notification notification = Notification.Create(Localizer.GetText(DecryptString("¡\u0096\u0089qhwr0qD\\O& ;\u001F.4\u0019\u001B\u000Fáóë", "õ\u0011÷íøU1Ò\u0096ë."), 0, false), brain.Window, Notification.Severity.Warning, NotificationOptions.None);
                            App.Notifications.Show(notification);
                        }
                    }
                    else
                    {
                        Notification notification = Notification.Create(Localizer.GetText(DecryptString("©fz~jk\u0008y\\T7.8#\u0010\n \u001C\u0014æíý×ëÅÂÞØ¢««", "ë\u0094±É\u001Dxö3"), 0, false), brain.Window, Notification.Severity.Warning, NotificationOptions.None);
                        App.Notifications.Show(notification);
                    }
                };

                _xxxx__x_x_xxxx_____.Add(index, row);
                ______xxx___xx_x__x___.PackStart(row);
                index++;
            }
        }

        /// <summary>
        /// Fetches, in one request, the thoughts between the cached count and the report total and
        /// appends them. For example, with 50 cached of 120 the page starts at offset 50 and asks
        /// for 70; when the cache is already complete nothing is fetched.
        /// </summary>
        private void LoadRemainingThoughts()
        {
            if (_x_x___x_____x___xx_xx.Count < _x___x__xx__x___x__x_x_x)
            {
                ThoughtPage page = ((BrainView)___x_xxxx_xx_x__x__xx_xx).GetReportThoughts(_xxx_____x_x____x_xxx___, _x_x___x_____x___xx_xx.Count, _x___x__xx__x___x__x_x_x - _x_x___x_____x___xx_xx.Count);
                _x_x___x_____x___xx_xx.AddRange(page.Thoughts);
            }
        }

        /// <summary>
        /// Does nothing when no thoughts are cached; otherwise the full report is loaded and all of
        /// its ids are handed to the selection with the inverted select flag.
        /// </summary>
        public void SelectAllThoughts(bool select)
        {
            if (_x_x___x_____x___xx_xx == null || _x_x___x_____x___xx_xx.Count == 0)
                return;

            LoadRemainingThoughts();
            List<Guid> ids = _x_x___x_____x___xx_xx.Select(thought => thought.Id).ToList();
            ((BrainView)___x_xxxx_xx_x__x__xx_xx).Selection.SetSelection(ids, !select, false);
        }

        /// <summary>
        /// Collects the ids of forgotten thoughts in the full report, asks for confirmation and
        /// deletes them, then refreshes the panel.
        /// </summary>
        public void DeleteForgottenThoughts()
        {
            if (_x_x___x_____x___xx_xx != null && _x_x___x_____x___xx_xx.Count > 0)
            {
                LoadRemainingThoughts();
                List<Guid> ids = _x_x___x_____x___xx_xx.Where(thought => thought.ForgottenDateTime.HasValue).Select(thought => thought.Id).ToList();

                BrainView brain = (BrainView)___x_xxxx_xx_x__x__xx_xx;
                // The cached list can be stale, so each thought is fetched again from the brain
                // and its id is dropped if it is no longer forgotten; the count shown in the
                // prompt then matches what will be deleted.
                foreach (Thought thought in brain.GetThoughts(ids, true).Thoughts)
                {
                    if (!thought.ForgottenDateTime.HasValue)
                        ids.Remove(thought.Id);
                }

                string title = Localizer.GetText(DecryptString("\u0082¤µ·\u008D\u008EÞ³\u009Bjh`~pL@XL1)7t6\t\u001D\u0018\u0014êì", "\"¤C¼\u0082\u000FR"), 0, false);
                string message = Localizer.GetText(DecryptString("½hicyz\noWU%3+\u00079\u0013\u0005\u0003\u000C\u001Aâ£×ôÌÏÙÅÓ¤¸ºµ\u008F¸\u009D\u0099\u0090ux", "\u009E\rº\u0093à`2ª"), new string[] { ids.Count.ToString(DecryptString("n\u0017", "!ÄÒgJ{4ØCÚw§E\"#")) });
                string[] buttons = new string[]
                {
                    Localizer.GetText(DecryptString("\t'-\u0014\u0008\0[3È", "c¡¾\u0087\u008A\"y"), 0, false),
                    Localizer.GetText(DecryptString("þ¶¾¥·±È®\u0095\u0095`o}", ""), 0, false)
                };

                // Deletion only happens when the returned button label equals the localized label
                // compared here; any other answer leaves the thoughts untouched.
                if (App.Notifications.Ask(title, message, buttons) == Localizer.GetText(DecryptString("", ""), 0, false))
                {
                    brain.DeleteThoughts(ids);
                    OnRefresh(null, null);
                }
            }
        }

        /// <summary>
        /// Forgets every thought in the report, including pages not yet loaded, in a single
        /// ForgetThoughts call.
        /// </summary>
        public void ForgetAllThoughts()
        {
            if (_x_x___x_____x___xx_xx != null && _x_x___x_____x___xx_xx.Count > 0)
            {
                LoadRemainingThoughts();
                List<Guid> ids = _x_x___x_____x___xx_xx.Select(thought => thought.Id).ToList();
                ((BrainView)___x_xxxx_xx_x__x__xx_xx).ForgetThoughts(ids);
            }
        }

        /// <summary>
        /// Sets the pickers to span the last given number of days; nothing happens when the picker
        /// control is absent.
        /// </summary>
        public void SetDateRange(int days)
        {
            if (____x_x____xx______x__x == null)
                return;

            UsageTracker.Instance.RecordActivity();
            DateTime start = DateTime.Now.AddDays(days * -1);
            DateTime now = DateTime.Now;
            ____x_x____xx______x__x.StartDatePicker.Value = start;
            // The end is rounded up to the next midnight unless now is exactly midnight. For
            // example, with days 7 at 14:30 the start is seven days earlier at 14:30 and the end
            // is the following midnight.
            ____x_x____xx______x__x.EndDatePicker.Value = now.Date == now ? now : (now + TimeSpan.FromDays(1)).Date;
        }

        private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("", "À\u0008¨j"));
        private static readonly int DefaultWidth = 252;

        /// <summary>
        /// Popup window with no decoration whose items are packed into ItemsBox by the caller
        /// before ShowAt is called.
        /// </summary>
        private class ListPopup : PopupWindow
        {
            public VBox ItemsBox;
            private const int BorderSize = 1;

            public ListPopup(Widget owner, bool scrollable) : base(owner)
            {
                ScreenBounds = new Rectangle(0, 0, 0, 0);
                ItemsBox = new VBox();

                // Vertical scrolling is only allowed when the popup is created as scrollable;
                // horizontal scrolling is always off.
                ScrollView scrollView = new ThemedScrollView();
                scrollView.VerticalScrollPolicy = scrollable ? ScrollPolicy.Automatic : ScrollPolicy.Never;
                scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
                scrollView.Content = ItemsBox;
                scrollView.Margin = 1;
                scrollView.BackgroundColor = StyleConstants.ScrollBackgroundColor;
                ShowInTaskbar = false;
                Decorated = false;
                Resizable = false;
                Padding = 0;
                // The outer box is painted in the border colour, and the 1-pixel margin of the
                // scroll view lets it show as a frame around the items.
                VBox content = new VBox();
                content.BackgroundColor = StyleConstants.PopupBorderColor;
                content.PackStart(scrollView, true);
                Content = content;
            }

            public void ShowAt(Rectangle anchorBounds, Screen screen)
            {
                // Resetting the height request to -1 lets the preferred size reflect the current
                // items rather than an earlier fixed height.
                ItemsBox.HeightRequest = -1;
                // The 2 extra units cover the 1-pixel margin on the top and bottom.
                double height = ItemsBox.Surface.GetPreferredSize(false).Height + 2;
                Rectangle bounds = CalculateBounds(anchorBounds, height, _x____x__x____x_xx_xx_x_.PopupWidth, screen, false);
                ScreenBounds = bounds;
                Show();
                // On Mac the bounds are assigned again after Show.
                if (PlatformInfo.IsMac)
                {
                    ScreenBounds = bounds;
                }
            }
        }

        private partial class _xx____xx_xxxxx_x__x____ : ListPopup
        {
            /// <summary>
            /// Selector widgets and type ids kept by this popup subclass.
            /// </summary>
            public SelectThoughtType ThoughtTypeSelector;
            public SelectLinkType LinkTypeSelector;
            private List<Guid> _typeIds;
        }
    }
}
