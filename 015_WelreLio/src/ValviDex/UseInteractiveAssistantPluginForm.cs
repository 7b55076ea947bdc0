/*
 * Builds a small popup of three toggle buttons anchored to an assistant button and routes each
 * click to an action on that button or on the thought view. The constructor stores the caller's
 * objects, publishes the brain view through the shared AppState, gives the button its own HashSet
 * copy of the thought ids, builds the widgets and hooks disposal. Each click handler marks an
 * action as chosen, and after doing its work it disposes the popup. Disposal clears the current
 * assistant session's request and the button's ids. Button labels, tooltips and the logger name
 * come from strings passed through an XOR routine before use.
 */
using System;
using System.Collections.Generic;
using WelreLioCore;
using Xwt;

namespace ValviDex
{
    // Popup shown when user clicks the assistant button.
    public partial class UseInteractiveAssistantPluginForm : PopupWindow
    {
        private readonly Screen _screen;
        private readonly ThoughtAssistantPlugin _assistantPlugin;
        private readonly ThoughtView _thoughtView;
        private readonly AssistantButton _assistantButton;
        /// <summary>
        /// Ids passed to RunAssistant by both the settings and create actions; the button receives
        /// a separate HashSet built from them rather than this list.
        /// </summary>
        private List<Guid> _assistantThoughtIds;
        private bool _disposed;
        /// <summary>
        /// Backs IsShowingBlockingForm; the settings and create handlers set it before their access
        /// check, so it stays true even when they return early.
        /// </summary>
        private bool _actionChosen;

        // Widgets
        private VBox _container;
        private HBox _buttonsRow;
        private IconToggleButton _selectBtn;
        private IconToggleButton _editBtn;
        private IconToggleButton _createBtn;
        private Canvas _canvas;

        public UseInteractiveAssistantPluginForm(Screen screen, ThoughtAssistantPlugin assistantPlugin, Widget sourceWidget, ThoughtView thoughtView, List<Guid> assistantThoughtIds, BrainView brainView)
            : base(sourceWidget)
        {
            _screen = screen;
            _assistantPlugin = assistantPlugin;
            _assistantButton = sourceWidget as AssistantButton;
            _thoughtView = thoughtView;
            _assistantThoughtIds = assistantThoughtIds;
            // Written to shared AppState before BuildUi and before any click, because the access
            // check and the settings form both read AppState.BrainView.
            AppState.BrainView = brainView;

            _assistantButton.SetAssistantThoughtIds(new HashSet<Guid>(assistantThoughtIds));
            this.BuildUi();
            // Hooked last, so the cleanup in OnDisposed runs whenever any handler disposes the
            // popup.
            this.SubscribeToDisposed();
        }

        private void OnTachThoughtClicked(object _, EventArgs __)
        {
            _actionChosen = true;
            // Runs without the Edit-access check that the other two handlers apply.
            _assistantButton.AttachThought();
            this.Dispose();
        }

        private void OnSettingsClicked(object _, EventArgs __)
        {
            _actionChosen = true;
            if (!AssistanceButtonIsEnabled)
            {
                return;
            }

            // The settings form is built, placed and shown before the assistant runs, and this
            // popup is disposed last, which triggers OnDisposed.
            var form = new UseAssistantPluginSettingsForm(_screen, _assistantPlugin, _assistantButton, _thoughtView, AppState.BrainView);
            form.SetSource(_assistantButton, _assistantPlugin);
            form.CenterOnScreen(_screen);
            form.Show();
            _thoughtView.RunAssistant(_assistantThoughtIds);
            this.Dispose();
        }
        /// <summary>
        /// Same XOR routine as DecodeText; here it only produces the logger name.
        /// </summary>
        private static string Decode1(string _, string meta)
        {
            char k = (char)(meta[0] + meta[1] + meta[2] + meta[3]);
            var c = _.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            return new string(c);
        }
        private void OnCreateClicked(object _, EventArgs __)
        {
            _actionChosen = true;
            if (!AssistanceButtonIsEnabled)
            {
                return;
            }
            _thoughtView.RunAssistant(_assistantThoughtIds);
            this.Dispose();
        }
        private void SubscribeToDisposed()
        {
            this.Disposed += OnDisposed;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            // Guarded because no assistant session may be current when the popup closes.
            if (AssistantSession.Current != null)
            {
                AssistantSession.Current.SetRequest(null);
            }
            // Passing null releases the ids handed to the button in the constructor.
            _assistantButton.SetAssistantThoughtIds(null);
        }

        private void BuildUi()
        {
            Width = 350;
            // The compact theme shrinks the height to 30, and the same choice drives the row
            // height, spacing, button width and canvas offset below.
            Height = Settings.IsCompactTheme ? 30 : 40;

            _container = new VBox();
            _buttonsRow = new HBox { Spacing = Settings.IsCompactTheme ? 40 : 20, HorizontalPlacement = WidgetPlacement.Center, VerticalPlacement = WidgetPlacement.Center, HeightRequest = Settings.IsCompactTheme ? 30 : 40 };

            double btnWidth = Settings.IsCompactTheme ? 80 : 100;

            _selectBtn = new IconToggleButton(Localization.GetText(DecodeText("rT%'=>N&\u0007!\u0014ìÿöðëáÈÚÞ°¨¤¾±\u008B¯\u009C\u0094d`bzZLM_U&f\u000E5>\u0001\u001B\u0006", "\u0005Þ2 1Ù¢"), 0, false)) { WidthRequest = btnWidth, TooltipText = Localization.GetText(DecodeText("¿jk}wx\u0008l]o*&%06\u0011+\u0016\u0014äúîâôËÅñÖ®¡§§±§\u0083\u0090\u0094o` T\u007F@OALk)\"8/\u000B\u0019", "IUïmÊ\u0090T"), 0, false) };
            _selectBtn.Clicked += OnTachThoughtClicked;
            _selectBtn.VerticalPlacement = WidgetPlacement.Center;
            _buttonsRow.PackStart(_selectBtn);

            _editBtn = new IconToggleButton(Localization.GetText(DecodeText("", "\u0094%1¿Q"), 0, false)) { WidthRequest = btnWidth, TooltipText = Localization.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚºj^ywjAE@|''5%?\u0011\u0005\u001C\u0014ÂçáðôÖÆöÐ¡«¡²ò±\u008F\u0095\u0097ThayhJZ", ""), 0, false) };
            // The edit button opens settings rather than editing directly.
            _editBtn.Clicked += OnSettingsClicked;
            _editBtn.VerticalPlacement = WidgetPlacement.Center;
            _buttonsRow.PackStart(_editBtn);

            _createBtn = new IconToggleButton(Localization.GetText(DecodeText("4\u001E\u001Féãô´àÁûÞÒ±¬º\u00AD§\u0082\u0080\u0090\u008Ee\u007F{vNdA[Z*8<\u001C6\u0007\u0001\u001B\u001C¬ÍùäýÄÞ×", "Ö÷/r@v"), 0, false)) { WidthRequest = btnWidth, TooltipText = Localization.GetText(DecodeText("\u00AD\u0099\u0096\u0092ij:ZK}XXK\"$'\u001D\u0004\u0006\n\u0004\u001Cðâý÷ãÈÀÓÕ±§\u0095±¾\u008A\u0082\u0093ÕGcb{~TI`T-%$>.", ""), 0, false) };
            _createBtn.Clicked += OnCreateClicked;
            _createBtn.VerticalPlacement = WidgetPlacement.Center;
            _buttonsRow.PackStart(_createBtn);

            _container.PackStart(_buttonsRow);

            _canvas = new Canvas();
            double dy = Settings.IsCompactTheme ? 10 : 19;
            // The vertical offset is 40/2 - 19 = 1 for the normal theme and 30/2 - 10 = 5 for the
            // compact one, so the row sits near the top of the canvas.
            _canvas.AddChild(_container, new Rectangle(0, Height / 2 - dy, Width, Height));
            Content = _canvas;
        }
        private static string DecodeText(string _, string meta)
        {
            // The key is the sum of the first four meta chars, wrapped to a char. Each char at
            // index i is XORed with (k + 7*i) % 255, since % binds tighter than ^. For k = 100,
            // index 2 uses the mask (100 + 14) % 255 = 114. Because it is XOR, applying the
            // routine twice with the same meta returns the input.
            char k = (char)(meta[0] + meta[1] + meta[2] + meta[3]);
            var c = _.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            return new string(c);
        }

        public void SetLocationFrom(AssistantButton button)
        {
            // Converts the button position to screen coordinates through the front window, then
            // adds the 5 and 5 offsets below.
            var p = AppState.FrontWindow.ConvertToScreen(button.Position);

            // Offset slightly so popup appears near the caller point
            const double dx = 5;
            const double dy = 5;

            Location = new Point(p.X + dx, p.Y + dy);
        }

        /// <summary>
        /// Static, so the logger name is decoded once, when the type is initialized.
        /// </summary>
        private static readonly ILogger _log = LogManager.GetLogger(Decode1("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡×ôðÃÝÌ§¯º\u0092¹\u008D\u008F\u0083\u0099tna{XJK]WX", "óU0¥Ð"));
    }
}
