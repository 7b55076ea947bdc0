/*
 * Shows a small transient popover with one text entry where the user types a type name for a
 * thought. Return or keypad Enter commits: the trimmed text is looked up or created as a type
 * through BrainService and assigned to the thought. The popover is then disposed and TypeApplied
 * is raised. Escape disposes it without changes. Container widgets collected while the layout is
 * built get the current theme when the popover is shown.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Services;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Controls
{
    public class ThoughtTypePopover : PopoverBase
    {
        /// <summary>
        /// The logger name is produced by Decode when the class is initialised.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004rJZ'91\u0017\u000B\u0007\u001B#\u0007õé×óÀÄÀÑ", "?Ý°ëý/ÑC "));
        public override bool IsTransient => true;
        public EventHandler TypeApplied;
        private BrainService _brainService;
        private Thought _thought;
        private TextEntry _typeEntry;
        private List<Widget> _themedWidgets = new List<Widget>();
        public ThoughtTypePopover(Widget parent, BrainService brainService, Thought thought) : base(parent)
        {
            _brainService = brainService;
            _thought = thought;
            BuildLayout();
            AttachHandlers();
        }
        /// <summary>
        /// Each char is XORed with (seed + index * 7) % 255, where seed is the char sum of the
        /// key's first four chars, so the key needs at least four chars. For example, at index 3
        /// the mask is (seed + 21) % 255. Because the mask depends only on the key and the index,
        /// applying Decode twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + ((index * 7))) % 255));
            }
            return new string(chars);
        }
        private void AttachHandlers()
        {
            _typeEntry.KeyPressed += ((sender, args) =>
            {
                if (((args.Key == Key.Return || (args.Key == Key.NumPadEnter))))
                {
                    Commit();
                }
                else if (((args.Key == Key.Escape)))
                {
                    Cancel();
                }
            });
        }
        /// <summary>
        /// The order is apply, dispose, raise. TypeApplied is raised even when the entry was empty
        /// or a service call failed, so the event alone does not show whether a type was set.
        /// </summary>
        private void Commit()
        {
            ApplyType();
            Dispose();
            OnTypeApplied();
        }
        private void OnTypeApplied()
        {
            TypeApplied?.Invoke(this, EventArgs.Empty);
        }
        private void Cancel()
        {
            Dispose();
        }
        /// <summary>
        /// Empty text changes nothing. Whitespace-only text passes this check and reaches
        /// FindOrCreateType as an empty string after trimming. Failures are only logged with the
        /// first error of the result.
        /// </summary>
        private void ApplyType()
        {
            if ((string.IsNullOrEmpty(_typeEntry.Text)))
            {
                return;
            }
            OperationResult typeResult = _brainService.FindOrCreateType(_typeEntry.Text.Trim());
            if ((typeResult.Succeeded()))
            {
                // The in-memory thought takes the new type id before SetThoughtType runs, and
                // keeps it if that call fails.
                _thought.TypeId = ((Entity)typeResult.Link).Id;
                OperationResult assignResult = _brainService.SetThoughtType(_thought.Id, ((Entity)typeResult.Link).Id);
                if ((!assignResult.Succeeded()))
                {
                    _logger.Error(Strings.Format(Decode("°\u008Evd`9SBZ\u0015P*$:x+\u001F\u001D\u0011A¢", "@C½´Ç") + assignResult.Errors[0], Array.Empty<object>()), 82);
                    return;
                }
            }
            else
            {
                _logger.Error(Strings.Format(Decode("dZ]YOd\u0008 <\u0001\u0013\u0007\u001B\u001B£æøöô\u0086ÙÍË§óð", "í!6Û1ÀS1") + typeResult.Errors[0], Array.Empty<object>()), 85);
            }
        }
        private void BuildLayout()
        {
            Width = 320;
            Height = 38;
            HBox mainBox = new HBox();
            _themedWidgets.Add(mainBox);
            Content = mainBox;
            if ((Platform.IsMac))
            {
                mainBox.Spacing = 6;
            }
            else
            {
                mainBox.Spacing = 3;
            }
            _typeEntry = new ThemedTextEntry();
            _typeEntry.PlaceholderText = Localization.GetText(Decode("", "ÆFò¬\u0096a\u009D8;"), 0, false);
            _typeEntry.MarginLeft = 8;
            // The entry is 320 - 16 = 304 wide with an 8 left margin, leaving 8 on each side of
            // the popover.
            _typeEntry.WidthRequest = Width - 16;
            VBox entryBox = new VBox();
            _themedWidgets.Add(entryBox);
            entryBox.VerticalPlacement = WidgetPlacement.Center;
            mainBox.PackStart(entryBox);
            entryBox.PackStart(_typeEntry);
            // The theme is applied on Shown to each widget in _themedWidgets. The entry itself is
            // not in that list.
            Shown += OnShown;
        }
        private void OnShown(object sender, EventArgs e)
        {
            foreach (Widget widget in _themedWidgets)
            {
                Theme.Current.Apply(widget, true);
            }
        }
        /// <summary>
        /// Puts keyboard focus in the entry, where the Return and Escape handlers are attached.
        /// </summary>
        protected override void SetInitialFocus()
        {
            _typeEntry.SetFocus();
        }
    }
}
