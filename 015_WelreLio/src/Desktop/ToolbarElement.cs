/*
 * Wraps one toolbar item in a button and keeps that button in step with the item's command. The
 * constructor picks an icon, a tooltip key and click behaviour by item type, sets default margins,
 * applies the item's style string, then calls UpdateState. UpdateState sets sensitivity by type,
 * takes visibility and checked state from the command, and refreshes the tooltip, but only while
 * IsActive is set. The IsActive setter shows or hides the button and runs UpdateState again when
 * the element is turned back on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Controls;
using WelreLio.Localizations;
using Xwt;
using Xwt.Drawing;
using MainWindow = WelreLio.Desktop.Windows.MainWindow;

namespace WelreLio.Desktop
{
    public class ToolbarElement
    {
        /// <summary>
        /// Subclasses can override this to change the folder that GetIconPath puts into icon paths.
        /// </summary>
        protected virtual string IconFolder
        {
            get { return DecodeString("", ""); }
        }

        /// <summary>
        /// Set by CreateButton and read by UpdateTooltip each time the tooltip is rebuilt.
        /// </summary>
        private string _tooltipKey;

        /// <summary>
        /// Fills a format template with IconFolder and the given name, in that order.
        /// </summary>
        private string GetIconPath(string name)
        {
            return string.Format(DecodeString("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v$V\u0010Z\0³ô¾çðÂ", "³0}U'ÈØàtÙä"), IconFolder, name);
        }

        /// <summary>
        /// Takes a seed from the sum of the key's first four chars, wrapped to 16 bits by the char
        /// cast. Each char is XORed with (seed + i * 7) % 255, since % binds tighter than ^. For
        /// example, with seed 100 the char at index 2 is XORed with 114. Running the result through
        /// again gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public ToolbarItem Item { get; private set; }

        public ToolbarButton Button { get; private set; }

        private bool _isActive;

        /// <summary>
        /// The first set in the constructor runs before Item and Button exist, so the UpdateState
        /// call in this setter returns early at that point.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Setting the same value again does nothing, so UpdateState is not re-run.
                if (value == _isActive) {
                    return;
                }
                _isActive = value;
                if (_isActive) {
                    if (Button != null) {
                        Button.Visible = true;
                    }
                    UpdateState();
                }
                else {
                    if (Button != null) {
                        Button.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unknown style names are ignored. Margin values go through int.Parse, so a non-numeric
        /// value throws FormatException. For button-style, only the two recognised values set
        /// IsToggle or IsFlat, and any other value leaves the button as it is.
        /// </summary>
        private void ApplyStyle(string name, string value)
        {
            switch (name) {
                case "margin-left":
                {
                    Button.MarginLeft = int.Parse(value);
                    break;
                }
                case "margin-right":
                {
                    Button.MarginRight = int.Parse(value);
                    break;
                }
                case "button-style":
                {
                    if (value == DecodeString(">>?8\n\u0008", "|\\\u000Fb/W¼ô")) {
                        Button.IsToggle = true;
                    }
                    else if (value == DecodeString("CPR6", "")) {
                        Button.IsFlat = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Combines the localized text for the stored key with an optional prefix plus the item's
        /// shortcut, which is added only when the shortcut is non-empty.
        /// </summary>
        internal void UpdateTooltip()
        {
            if (Button == null) {
                return;
            }
            var shortcutText = "";
            var shortcut = Item.Shortcut;
            if (!string.IsNullOrEmpty(shortcut)) {
                shortcutText = DecodeString("7\u200D\u0005", "") + shortcut;
            }
            Button.TooltipText = Localizer.GetText(_tooltipKey, 0, false) + shortcutText;
        }

        /// <summary>
        /// Loads the icon and times the load. A load that takes over 20 ms is logged as a warning,
        /// but the button is still built.
        /// </summary>
        private ToolbarButton CreateButton(string iconPath, string tooltipKey)
        {
            _tooltipKey = tooltipKey;
            Image img = null;
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            try {
                img = ImageLoader.LoadImage(iconPath, true);
            }
            catch (InvalidOperationException) {
                throw new Exception(DecodeString("eKXTZ\"m 4B\u0005\u001F\u0016\u001A¥åþûÆÍ\u008FÐÒ¶ë", "\u0080p%\rñ\u008Fµ") + iconPath);
            }

            if (stopwatch.ElapsedMilliseconds > 20) {
                var message =
                    DecodeString("#\u0019\u001CàâüðÎÀ\u008EÇÙ°¥¤ª¼\u0083Í", "è\u008DNªý\u001F£|¾") + iconPath +
                    DecodeString("", "õ{p1ÄóèH»") + stopwatch.ElapsedMilliseconds +
                    DecodeString("\u009F«¾ú", "");
                Log.Warn(LogMessage.Format(message));
            }

            var button = new ToolbarButton(img);
            // Pads the requested size by 4 on each axis, so a 24-wide icon gives a width request
            // of 28.
            button.WidthRequest = img.Width + 4;
            button.HeightRequest = img.Height + 4;

            // For a matching suffix, the last four chars are cut off. Numbered frame resources are
            // then probed from 0 upward until one is missing.
            if (iconPath.EndsWith(DecodeString("\u0095²§·", "\u0090c[l"))) {
                var basePath = iconPath.Substring(0, iconPath.Length - 4);
                var frames = new List<string>();
                var frameIndex = 0;
                while (ImageLoader.ResourceExists(basePath + DecodeString("P", "xÎú;öy") + frameIndex +
                                                  DecodeString("\u0096Ï¨ª", "¡kÉázÄ"))) {
                    frames.Add(basePath + DecodeString("ô", "á\u0013Q\u0093,¥#") + frameIndex +
                               DecodeString("\u0087ÀÙÙ", "Vopsê\u009Erx"));
                    frameIndex++;
                }

                if (frames.Count > 0) {
                    // The duration grows with the frame count, so 10 frames give 10 * 0.033 =
                    // 0.33.
                    button.
                        SetAnimationFrames(frames.ToArray(), frameIndex * 0.033);
                }
            }

            return button;
        }

        /// <summary>
        /// The popup variable is captured by the click handler, so each button tracks its own
        /// popup. A click while that popup is still showing is ignored.
        /// </summary>
        private static void AttachZoomSlider(ToolbarButton button)
        {
            SliderPopup popup = null;
            button.Clicked += (sender, args) =>
            {
                if (popup != null && popup.IsShowing) {
                    return;
                }
                // The slider starts at the current view's zoom, or at the default zoom when there
                // is no view.
                var zoom = Ui.ViewSettings.DefaultZoom;
                if (MainWindow.CurrentView != null) {
                    zoom = MainWindow.CurrentView.Zoom;
                }
                var sliderValue = ZoomScale.ToSliderValue(zoom);
                popup = new SliderPopup(button, sliderValue,
                    value =>
                    {
                        // The view is looked up each time the slider changes, so the zoom goes to
                        // whatever view is current at that moment.
                        var view = MainWindow.CurrentView;
                        var newZoom =
                            ZoomScale.FromSliderValue(value);
                        if (view != null) {
                            view.SetZoom(newZoom);
                        }
                    });
                var location = Ui.WidgetHelper
                    .GetScreenLocation(button);
                // Adds the button's height to its screen position so the popup opens just below
                // the button.
                location.Y += button.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        /// <summary>
        /// Uses Button and Item.Command without null checks, so it only works for elements that
        /// built a button for a command item.
        /// </summary>
        public void UpdateSensitivity()
        {
            Button.Sensitive = Item.Command.CanExecute(
                new CommandContext(
                    CommandContextType.Toolbar));
        }

        public void UpdateState()
        {
            // Does nothing while the element is inactive or before Item is assigned.
            if (!IsActive || Item == null) {
                return;
            }

            var context = new CommandContext(CommandContextType.Toolbar);

            switch (Item.Type) {
                case ToolbarItemType.Command: {
                    Button.Sensitive = Item.Command.CanExecute(context);
                    break;
                }
                case ToolbarItemType.Menu: {
                    Button.Sensitive = Item.EnabledCondition != null ? Item.EnabledCondition.IsEnabled(Button.ParentWindow as MainWindow) : true;
                    break;
                }
                case ToolbarItemType.History:
                case ToolbarItemType.ZoomSlider:
                case ToolbarItemType.Settings:
                case ToolbarItemType.Help: {
                    Button.Sensitive = true;
                    break;
                }
                // Types not listed here, Dropdown among them, leave the button insensitive.
                default: {
                    Button.Sensitive = false;
                    break;
                }
            }

            // Visibility comes from the command whenever there is one, so it can override the
            // visibility the IsActive setter set.
            if (Item.Command != null) {
                Button.Visible =
                    Item.Command.IsVisible(context);
                if (Button.IsToggle) {
                    var isChecked = Item.Command.IsChecked(context);
                    // The checked state is written only when it differs, which avoids needless
                    // updates to the button.
                    if (isChecked != Button.IsChecked) {
                        Button.IsChecked = isChecked;
                    }
                }
            }

            UpdateTooltip();
        }

        /// <summary>
        /// A static readonly field, so it is set before any constructor runs and is ready for
        /// CreateButton's warning.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("ªnhViC@^\u0019z ?8.\u000E\u0018A\"\u0012ëçðøÒåÛÁÈ¬¤\u0098¶¹\u0089", ""));

        public ToolbarElement(ToolbarItem item)
        {
            // Goes first, before Button is assigned; see the note on the IsActive setter.
            IsActive = true;
            Item = item;
            // One context object is shared by the command click handler for the life of the
            // element.
            var context = new CommandContext(CommandContextType.Toolbar);
            switch (item.Type) {
                case ToolbarItemType.Command: {
                    try {
                        // The tooltip key is a fixed prefix plus the command name, and the same
                        // name picks the icon.
                        Button = CreateButton(
                            GetIconPath(
                                item.Command.Name),
                            DecodeString(".\u001B\u0016ïèþó°", "ªdC\u001BÝÕ") +
                            item.Command.Name);
                    }
                    catch (InvalidOperationException) {
                        throw new Exception(
                            DecodeString("\u0011?\u000C\0\u0016\u001E¡üà¶þÖÎÓÍ¥ç¬\u00A0¨\u0097\u0085\u009FØfh|5", "") +
                            item.Command.Name);
                    }
                    Button.Clicked += (sender,
                        args) =>
                    {
                        item
                            .Command.Execute(
                                context);
                    };
                    Button.Sensitive =
                        item.Command
                            .CanExecute(context);
                    break;
                }
                case ToolbarItemType.Menu: {
                    Button = CreateButton(
                        GetIconPath(item.Name),
                        DecodeString("êËÛÉí", "ßH:ERÖ\u001Bôó") +
                        item.Name);
                    Button.Clicked += (sender,
                        args) =>
                    {
                        // A new menu is built from SubItems on every click, so changes to the
                        // sub-items show up the next time it opens.
                        var menu = MenuBuilder.CreateMenu();
                        MenuBuilder.FillMenu(null,
                            menu,
                            item.SubItems,
                            Button.ParentWindow as MainWindow, true, true);
                        PopupHelper.ShowBelow(menu, Button);
                    };
                    break;
                }
                case ToolbarItemType.ZoomSlider: {
                    Button = CreateButton(
                        GetIconPath(item.Name),
                        DecodeString("tQ(!24\u0005F", "eyù^Ó^\u0092õ\u009Cý") +
                        item.Name);
                    AttachZoomSlider(Button);
                    break;
                }
                case ToolbarItemType.History: {
                    Button = CreateButton(
                        GetIconPath(item.Name),
                        DecodeString("ú¯ª£´²\u0087Ä", "") +
                        item.Name);
                    HistoryButton.Attach(Button);
                    break;
                }
                case ToolbarItemType.Dropdown: {
                    Button = CreateButton(
                        GetIconPath(item.Name),
                        DecodeString("àÅÜÕÞ¨©ú", "·\u008Fõf#\u0087®±") +
                        item.Name);
                    DropdownButton.Attach(Button,
                        item.SubItems);
                    break;
                }
                case ToolbarItemType.Settings:
                case ToolbarItemType.Help: {
                    Button = CreateButton(
                        GetIconPath(item.Name),
                        DecodeString("°\u0095odqyz\u000B", "") +
                        item.Name);
                    Button.Clicked += (sender,
                        args) =>
                    {
                        var mainWindow = MainWindow.Instance;
                        // Clicks are ignored while the main window already has a dialog showing.
                        if (mainWindow.ActiveDialog != null && mainWindow.ActiveDialog.IsShowing) {
                            return;
                        }
                        // Switches on the captured item type, so Settings and Help share one
                        // handler.
                        switch (item.Type) {
                            case ToolbarItemType.Settings: {
                                new Commands.ShowSettingsCommand()
                                    .Execute(new CommandContext(CommandContextType.Toolbar));
                                break;
                            }
                            default: {
                                new Commands.ShowHelpCommand().Execute(
                                    new CommandContext(CommandContextType.Toolbar));
                                break;
                            }
                        }
                    };
                    break;
                }
            }

            if (Button != null) {
                // Both margins default to 1, and style entries applied next can override them.
                Button.MarginLeft = Button.MarginRight = 1;

                if (item.Style != null) {
                    // A style string such as "margin-left: 3; button-style: x" splits on ';' and
                    // then on ':'. Each side is trimmed, and entries that don't split into exactly
                    // two parts are skipped.
                    foreach (var entry in
                        item.Style.Split(new[] { ';' })) {
                        var parts = entry.Split(new[] { ':' });
                        if (parts.Length == 2) {
                            var styleName = parts[0].Trim();
                            var styleValue = parts[1].Trim();
                            ApplyStyle(styleName, styleValue);
                        }
                    }
                }
                UpdateState();

                // Toggle buttons get an extra handler, subscribed after the type's own handler,
                // that re-reads the command state after each click so the checked look matches the
                // command.
                if (Button.IsToggle) {
                    Button.Clicked += (sender,
                        args) =>
                    {
                        UpdateState();
                    };
                }
            }
        }
    }
}
