/*
 * Builds a modal dialog in which the user picks one thought from a supplied list, with a message
 * that names which properties (type, reference kind, colors) occur among those thoughts. The
 * constructor lays out the message row and a picker row, then starts with no selection so OK is
 * disabled. Clicking the picker opens a search popup over the same list. A pick there is resolved
 * through the brain view, stored in SelectedThought and pushed back to the picker and the OK
 * button by UpdateSelection. Closing the dialog also closes any popup still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

using WelreLio.Desktop;
using WelreLio.Desktop.Model;
using WelreLio.Views;

namespace WelreLio.Dialogs
{
    public class ThoughtSourceDialog :
        DialogBase
    {
        private readonly List<ThoughtItem> thoughts;
        private readonly BrainView brainView;

        private readonly Canvas canvas;
        private readonly VBox mainBox;
        private readonly ThoughtPickerButton
            thoughtPicker;

        /// <summary>
        /// Holds the most recently opened popup, so later clicks and OnClosed can check whether it
        /// is still showing or disposed.
        /// </summary>
        private ThoughtSearchPopup
            searchPopup;

        /// <summary>
        /// Stays null until the popup reports a pick with a non-empty id; callers read it after the
        /// dialog closes.
        /// </summary>
        public ThoughtItem
            SelectedThought { get; set; }

        public ThoughtSourceDialog(
            BrainView brainView,
            List<ThoughtItem> thoughts
            )
        {
            this.brainView =
                brainView;
            this.thoughts =
                thoughts;

            mainBox =
                new VBox();

            SelectedThought = null;

            var properties =
                new List<string>();

            var typeText =
                Localizer.GetText(
                    DecodeString("÷Ó\u00A0¤\u00A0±ó©\u008E\u0080\u009Ed[jzxG_[V.\u0004!;:\u000F\u0003\u0012\u000CQÒôäþ", "wßÜ\u007F§_Ùç"),
                    0, false);

            var referenceText =
                Localizer.GetText(
                   DecodeString("½hicyz\nfWK'\"\u001D00\u0006\t\u0005\u0011\u0010èÎûõÄÅÙÔÊë\u0085°µ\u008F", ""),
                   0, false);

            var colorText =
                Localizer.GetText(
                    DecodeString("", "Eó(\u00AD\u0004w0ïhûï¥Í\u0090>³QÁ"),
                    0, false);


            // Properties are added in a fixed order (type, reference, color), and the message
            // chosen below reads them by position in that order.
            if (
                this.thoughts
                .Any(
                x =>
                    x.TypeId != null)
                )
                properties
                    .Add(typeText);

            if (this.thoughts
                .Any(
                x => x.Record.Kind ==
                    ThoughtKind.Reference
                ))
                properties
                    .Add(referenceText);

            if (this.thoughts
                .Any(
                x =>
                    x.BackgroundColorInt != null ||
                    x.ForegroundColorInt != null
                ))
                properties
                    .Add(
                    colorText);


            string id;

            // With two properties, both names are passed into the message in list order. With all
            // three, a fixed message is used. Any other count takes the one-argument message,
            // which uses the first entry.
            if (properties.Count == 2)
            {
                id =
                    Localizer.GetText(
                        DecodeString("lFWQ+,|\u0014\u0005\u0015\t\u0010/ææôûëÏÂÚø\u00AD§¶»·\u0086\u0098Ý®ufSxpC@ZY5\t;\"/\r\t\u0007\råôÃðïÐËÖÝ", ""),
                        new[] {
                        properties.ElementAt(0),
                        properties.ElementAt(1) }
                        );
            }
            else if (properties.Count == 3)
            {
                id =
                    Localizer.GetText(
                        DecodeString("", "2\nR\u009C\u000C\u0085§vÂjÕ¼\u0090¤"),
                        0, false);
            }
            else
                id =
                    Localizer.GetText(
                        DecodeString(" \u0002\u0013\u0015ïà\u00A0ØùÑÍÔëÚª¨·¯\u008B\u0086\u009E´\u0091hkxrA]\u001Ez[6?2=\u0004", "h(²!êÎûóQ!F"),
                        new[] { properties.ElementAt(0) });

            var messageLabel =
                new DialogLabel(
                    id)
                {
                    MarginTop = 10,
                    MarginLeft = 10,
                    WidthRequest = 460,
                    HeightRequest = Platform.IsCompactLayout ? 45 : 50,
                    Wrap = WrapMode.Word
                };
            var messageRow =
                new HBox();
            messageRow.PackStart(messageLabel);
            mainBox.PackStart(messageRow);


            var pickerRow =
                new HBox() { MarginLeft = 10 };
            var pickerLabel =
                new DialogLabel(
                    Localizer.GetText(
                        DecodeString("", "¾ëXDÊæ\u0091dª"),
                        0, false) +
                    DecodeString("4", "\u0007ÄJ÷UºtiiÞ")
                    );
            thoughtPicker =
                new ThoughtPickerButton(
                    this.brainView,
                    null,
                    Localizer.GetText(
                        DecodeString("ÙÍÊÞÖ§é\u0083°®\u0084\u008F¢\u009DlbmauLDrWQ !=8\u0016G#\u0012\u0012àïçÎÉÇÚÑÕ°", "\u0096\u001FÅ\"îTÏ"),
                        0, false))
                {
                    WidthRequest = 180,
                    HeightRequest = 30,
                    MarginLeft = 10
                };
            pickerRow.PackStart(pickerLabel);
            // Both the button body and its arrow open the same popup.
            thoughtPicker.Clicked +=
                OnPickerClicked;
            thoughtPicker.ArrowClicked +=
                OnPickerClicked;
            pickerRow.PackStart(
                thoughtPicker);
            mainBox.PackStart(pickerRow);


            canvas =
                new Canvas();
            canvas.AddChild(
                mainBox);
            // Refits mainBox to the canvas whenever its bounds change, so the layout follows
            // dialog resizes.
            canvas.BoundsChanged +=
                (sender, e) =>
                    CanvasLayout.FitChild(
                        canvas,
                        mainBox,
                        canvas.Bounds);

            Height = 180;
            Width = 525;
            Content = canvas;
            Title = Localizer.GetText(
                DecodeString("", "¤\u0090eñYt\u0019"),
                0, false);

            SetOkButton(
                Localizer.GetText(DecodeString("", ""), 0, false),
                () => OnOk());

            BuildButtons();
            // Runs after the OK button is set up, so that with SelectedThought still null the
            // button starts disabled.
            UpdateSelection();
        }

        private void OnPickerClicked(
            object sender,
            EventArgs e)
        {
            // Returns early while a popup is already showing, so repeated clicks don't stack
            // popups. A closed popup lets a new one open.
            if (searchPopup != null &&
                searchPopup
                .IsShowing)
                return;

            ShowSearchPopup();
        }

        private void ShowSearchPopup()
        {
            var area =
                WidgetBounds.GetScreenBounds(
                    thoughtPicker);
            // Anchors the popup at the picker's screen position but widens it to 300, more than
            // the picker's 180 request.
            area.Width = 300;

            searchPopup =
                new ThoughtSearchPopup(
                    Content,
                    area,
                    thoughtPicker.ParentWindow,
                    brainView,
                    thoughts);

            // Cancelling only closes the popup; SelectedThought and the picker keep their previous
            // values.
            searchPopup
                .CancelAction =
                () => searchPopup.Close();

            searchPopup
                .ThoughtSelected +=
                (sender, args) =>
                {
                    // Ignores events with no selection or an empty id, so the dialog keeps its
                    // current choice in those cases.
                    if (args
                        .SelectionCount > 0 &&
                        args
                        .Result
                        .Entry
                        .Id != Guid.Empty)
                    {
                        // Uses the brain view's own thought for the id, not the search entry, so
                        // the dialog returns the same object the view holds.
                        SelectedThought =
                            brainView
                            .FindThought(
                            args
                            .Result
                            .Entry.Id)
                            .Thought;

                        // Closes the popup only if it still exists and isn't disposed, then
                        // refreshes the picker and OK button with the new choice.
                        if (searchPopup != null &&
                            !searchPopup
                            .IsDisposed)
                            searchPopup.Close();

                        UpdateSelection();
                    }
                }
                ;
        }

        /// <summary>
        /// Syncs the picker's displayed thought and the OK button with SelectedThought. It is
        /// called at construction and after each accepted pick.
        /// </summary>
        private void UpdateSelection()
        {
            thoughtPicker
                .Thought =
                SelectedThought;

            OkButton.Sensitive =
                SelectedThought != null;
        }

        /// <summary>
        /// OK only closes the dialog. The result is whatever SelectedThought holds at that moment.
        /// </summary>
        private void OnOk() =>
            Close();

        /// <summary>
        /// Closes a popup still open before the base close, so it doesn't stay on screen after the
        /// dialog is gone.
        /// </summary>
        protected override void OnClosed()
        {
            if (searchPopup != null &&
                !searchPopup.IsDisposed)
                searchPopup.Close();

            base.OnClosed();
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, which wraps modulo 65536. It then
        /// XORs character i of text with (seed + 7·i) % 255, since % binds tighter than ^. For
        /// example, with seed 250, index 1 is XORed with 257 % 255 = 2. Because XOR undoes itself,
        /// applying the same key twice returns the input. An empty text yields an empty string.
        /// </summary>
        private static string DecodeString(
            string text,
            string key)
        {
            var seed =
                (char)(key[0] + key[1] + key[2] + key[3]);
            var chars =
                text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }
    }
}
