/*
 * Shows a small focusable window with one text entry for typing a command. Enter sends the trimmed
 * text to the window service's parser; on success it stores the parsed link id on the highlighting
 * service and asks the window service to run an action with the highlighting service's id and that
 * link id. Parse or action failures are only logged. After Enter the window disposes itself and
 * raises Closed, while Escape disposes it without raising Closed.
 */
using System;
using Xwt;
using System.Collections.Generic;
using WelreLio;
using WelreLio.UI;
using WelreLio.Tabs;
using WelreLio.Extensions;
using WelreLio.Services;
using WelreLio.Data;
using WelreLio.Logging;
using WelreLio.Api.Client;
using WelreLio.Api.Client.Services;
using WelreLioCore.Data;

namespace WelreLio.Projects.TextAssistant
{
    public class AiTextAssistant : CustomWindow
    {
        private static readonly ILogger Logger = LogManager.GetLogger(nameof(AiTextAssistant));

        /// <summary>
        /// Raised only on the Enter path and after Dispose, so handlers get an already disposed
        /// sender.
        /// </summary>
        public EventHandler Closed;

        private WindowService _windowService;
        private TextHighlightingService _highlightingService;
        
        private TextEntry _textEntry;
        private List<Widget> _widgetChildren = new List<Widget>();

        public override bool CanBeFocused => true;

        public AiTextAssistant(Widget parentWindow, WindowService windowService, TextHighlightingService highlightingService)
            : base(parentWindow)
        {
            _windowService = windowService;
            _highlightingService = highlightingService;

            InitializeControls();
            // Events are wired after the controls are built because the handler attaches to
            // _textEntry.
            InitializeEvents();
        }

        private void InitializeEvents()
        {
            _textEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    HandleEnterPressed();
                }
                else if (e.Key == Key.Escape)
                {
                    Close();
                }
            };
        }

        private void HandleEnterPressed()
        {
            // Input is read before Dispose so the entry's text is still available.
            ProcessInput();
            Dispose();
            OnClosed();
        }

        private void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void Close()
        {
            Dispose();
        }

        private void ProcessInput()
        {
            // Empty text skips parsing, but the Enter path still disposes the window and raises
            // Closed.
            if (string.IsNullOrEmpty(_textEntry.Text))
            {
                return;
            }

            var parser = _windowService.ParseCommand(_textEntry.Text.Trim());

            if (parser.IsSuccess())
            {
                // TypeId is set before the action runs and stays set even if the action fails.
                _highlightingService.TypeId = parser.Link.Id;

                var result = _windowService.ExecuteAction(_highlightingService.Id, parser.Link.Id);

                if (!result.IsSuccess())
                {
                    // Only the first error is appended to the logged message.
                    Logger.Log(LogFormatter.Format(Resources.Attach_failure + result.Errors[0]), 73);
                    return;
                }
            }
            else
            {
                Logger.Log(LogFormatter.Format(Resources.Unable_to_find_the_page + parser.Errors[0]), 76);
            }
        }

        void InitializeControls()
        {
            Width = 320;
            Height = 38;

            var hbox = new HBox();
            _widgetChildren.Add(hbox);
            Content = hbox;

            if (Settings.IsDarkModeEnabled)
            {
                hbox.Spacing = 6;
            }
            else
            {
                hbox.Spacing = 3;
            }

            _textEntry = new ComplementEntry();
            _textEntry.PlaceholderText = Resources.help_text_use_the_command.Sanitize(0, false);
            _textEntry.MarginLeft = 8;
            // With Width 320 the entry requests 304 pixels, leaving 8 pixels on each side next to
            // the 8-pixel left margin.
            _textEntry.WidthRequest = Width - 16;

            var vbox = new VBox();
            _widgetChildren.Add(vbox);
            vbox.VerticalPlacement = WidgetPlacement.Center;

            hbox.PackStart(vbox);
            vbox.PackStart(_textEntry);

            // Styling runs each time the window is shown and covers the two boxes in
            // _widgetChildren, not the entry itself.
            Shown += delegate (object sender, EventArgs e)
            {
                foreach (Widget widget in _widgetChildren)
                {
                    widget.SetDefaultVisualStyle(true);
                }
            };
        }

        protected override void OnShown()
        {
            // Focus goes to the entry on show so typing starts without a click.
            _textEntry.SetFocus();
        }
    }
}
