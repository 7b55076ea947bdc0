/*
 * Lets the user pick one link for a given thought from a search popup, limited to the link ids
 * listed for that thought in the allowed-links map. The constructor builds a header, a label and a
 * LinkPickerField inside a canvas. Activating the picker opens a SearchPopup whose selection sets
 * SelectedLink and calls UpdateState, which copies the choice into the picker and enables the
 * accept button only while a link is set. Accepting sets Confirmed before closing, so callers read
 * Confirmed and SelectedLink after the dialog closes; any close also closes a popup that is still
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Preferences;

namespace WelreLio.Dialogs
{
    public class LinkChooserDialog : DialogBase
    {
        readonly LinkPickerField _linkPicker;
        readonly Thought _thought;
        readonly WelreLio.Engine.Brain _brain;
        readonly Xwt.Canvas _canvas;
        readonly Xwt.VBox _contentBox;
        /// <summary>
        /// Maps a thought id to the link ids that thought may be given; ShowSearchPopup indexes it
        /// by the current thought's id, so that id must be present as a key or the lookup throws.
        /// </summary>
        readonly Dictionary<Guid, List<Guid>> _allowedLinks;

        SearchPopup _searchPopup;

        public Link SelectedLink;
        /// <summary>
        /// Set only by Accept and stays false when the dialog is closed any other way, so a
        /// non-null SelectedLink alone does not mean the user confirmed.
        /// </summary>
        public bool Confirmed;

        public LinkChooserDialog(
                WelreLio.Engine.Brain brain,
                Guid thoughtId,
                Dictionary<Guid, List<Guid>> allowedLinks
        )
        {
            _brain = brain;
            _allowedLinks = allowedLinks;

            _contentBox = new Xwt.VBox();
            SelectedLink = null;

            // Resolved once here; every later popup filters by this thought's Id and the header
            // shows its Name.
            _thought =
                    _brain.GetThoughtRecord(thoughtId).Thought;

            ThemedLabel header = new(Localization.GetText(
                            Unscramble("^\u007FÍÙóÏÔÔ¶á۹Ù", "\u000ENÝE\u0086"),
                            new[] { _thought.Name }))
                            {
                                MarginTop = 10,
                                MarginLeft = 10,
                                WidthRequest = 460,
                                HeightRequest = Platform.IsMacOS ? 45 : 50,
                                Wrap = Xwt.WrapMode.Word
                            };

            Xwt.HBox headerRow = new();
            headerRow.PackStart(header);
            _contentBox.PackStart(headerRow);

            Xwt.HBox pickerRow = new()
            {
                MarginLeft = 10
            };

            Xwt.Label linkLabel = new ThemedLabel(
                Localization.GetText(
                        Unscramble("AervNO\u0001{X6,7\u0015\t\t\u0005!\u0005óïâÛðÈËØÒ¡½þ\u0087¬\u008C\u0081\u0092\u0088{EyyuqUC_", "·o:£Õ>õï\u009CÀ"),
                        0, false)
                + Unscramble("W", "sL&ى")
            );

            _linkPicker = new LinkPickerField(
                    _brain, null,
                    Localization.GetText(
                            Unscramble("T~\u007FICT\u0014\u000C-=18(\u0002\u001C\u0012ÔþþðïàÅßÞÓ¯®\u00A0õ±\u008C\u009C\u0092\u009DrA}uI}IG[", "\rXGcn¼Ñ\u0011\u0005nË"),
                            0, false))
            {
                WidthRequest = 180,
                HeightRequest = 30,
                MarginLeft = 10
            };

            pickerRow.PackStart(linkLabel);

            _linkPicker.Activated += OnPickerActivated;
            // Both events open the same popup; the guard in OnPickerActivated keeps a second one
            // from opening while one is showing.
            _linkPicker.SearchRequested += OnPickerActivated;

            pickerRow.PackStart(_linkPicker);

            _contentBox.PackStart(pickerRow);

            _canvas = new Xwt.Canvas();
            _canvas.AddChild(_contentBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 180;
            Width = 525;
            Content = _canvas;

            Title = Localization.GetText(
                    Unscramble("^\u007FÍÚ²ášøïÜñ²Òñ¤Æä¤Ð", ",\\.%³"), 0, false);

            AddAcceptButton(Localization.GetText(
                    Unscramble("C}{brJ\u0005}r", "\u0004´«\u009Cð\u001BÁeÚ\t"), 0, false), () => Accept());

            FinalizeButtons();
            // Runs after FinalizeButtons so AcceptButton exists; with SelectedLink still null, the
            // accept button starts disabled.
            UpdateState();
        }

        void OnPickerActivated(object sender, EventArgs e)
        {
            if (_searchPopup?.IsOpen == true) return;
            ShowSearchPopup();
        }

        void ShowSearchPopup()
        {
            var bounds = WidgetBounds.GetScreenBounds(_linkPicker);
            // Keeps the picker's screen position but makes the popup 300 wide, whatever the
            // picker's own 180 width.
            bounds.Width = 300;

            // An index entry is kept only if its Value.Id is in this thought's allowed list;
            // List.Contains scans that list once per entry.
            var options = _brain.GetLinkIndex().Root.Entries
                    .Where(entry => _allowedLinks[_thought.Id].Contains(entry.Value.Id))
                    .ToList();

            LinkSortMode sortMode = _brain.
                Settings.Search.
                Links.SortMode;

            // Passes the current SelectedLink so the popup can start from it; the order comes from
            // the user's link search sort setting.
            _searchPopup = new(
                    Content, bounds,
                    _linkPicker.ParentWindow,
                    _brain,
                    options,
                    SelectedLink,
                    WidgetUtil.ToSearchOrder(sortMode),
                    _linkPicker.Name,
                    false
            );

            _searchPopup.CloseRequested = () => _searchPopup.Close();
            _searchPopup.ItemSelected += (sender, e) =>
            {
                // Ignores a selection with no results or an empty Guid, leaving SelectedLink, the
                // popup and the button state unchanged.
                if (e.ResultCount > 0 &&
                    e.Selection.Entity.Id != Guid.Empty)
                {
                    SelectedLink = _brain.
                            GetLinkRecord(e.Selection.Entity.Id, true).Link;

                    // Checks disposal first because the popup may already be gone by the time a
                    // selection arrives.
                    if (_searchPopup is { IsDisposed: false })
                    {
                        _searchPopup.Close();
                    }

                    UpdateState();
                }
            };
        }

        /// <summary>
        /// Turns a stored string back into text. The seed is the sum of the key's first four chars
        /// cut to a char, so the key needs at least four chars and any later ones are ignored.
        /// Because % binds tighter than ^, char i is XORed with (seed + 7*i) % 255; for example a
        /// seed of 100 gives masks 100, 107 and 114 for the first three chars. The mask depends
        /// only on the position, so applying it twice with the same key returns the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void UpdateState()
        {
            _linkPicker.SelectedLink = SelectedLink;
            AcceptButton.Sensitive = SelectedLink is not null;
        }

        void Accept()
        {
            Confirmed = true;
            Close();
        }

        protected override void OnClosed()
        {
            // Closing the dialog by any route also closes a popup that is still open, so the popup
            // does not outlive the dialog.
            if (_searchPopup is { IsDisposed: false })
            {
                _searchPopup.Close();
            }

            base.OnClosed();
        }

        void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            // Re-fits the content box to the canvas each time the canvas bounds change.
            CanvasLayout.FitChild(
                    _canvas, _contentBox, _canvas.Bounds);
        }
    }
}
