/*
 * Wraps a toolbar button model in an image-button control. The constructor loads the button image
 * by name and wires a click behaviour chosen by the model's kind: running a command, opening a
 * menu, a zoom slider, a filter popup or a dropdown, or starting one of two assistant commands. It
 * then applies default margins and any inline style string. RefreshState later re-derives
 * enablement, visibility, toggle check state and tooltip from the model and its command, and both
 * the Visible setter and toggle clicks call it. A static Decode routine turns encoded string
 * constants into the texts used for paths, messages and labels.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.WelreLioData;
using WelreLio.WelreLioData.Helpers;
using WelreLio.WelreLioCore.OpenAI;
using Newtonsoft.Json;
using Xwt.Formats;
using Xwt.Backends;
using WelreLio.Utility;
using System.Net.Http;
using SkiaSharp;

namespace WelreLio.Desktop.Toolbar
{
    public class ToolbarButton
    {
        /// <summary>
        /// Set by CreateControl and used by UpdateTooltip as the key passed to the translation
        /// lookup.
        /// </summary>
        private string _title;
        /// <summary>
        /// Starts false, so the constructor's first assignment of true actually runs the setter.
        /// </summary>
        private bool _visible;
        public ToolbarButtonModel ButtonModel { get; private set; }
        public ToolbarImageButton Control { get; private set; }

        public bool Visible
        {
            get => _visible;
            set
            {
                // Re-assigning the same value is a no-op, so RefreshState is not triggered
                // repeatedly.
                if (value == _visible)
                    return;
                _visible = value;
                if (_visible)
                {
                    if (Control != null)
                        Control.Visible = true;
                    // During construction, Visible is set before ButtonModel and Control exist, so
                    // this call returns early through RefreshState's null-model guard.
                    RefreshState();
                }
                else
                {
                    if (Control != null)
                        Control.Visible = false;
                }
            }
        }

        /// <summary>
        /// Applies one parsed style pair. Margin values go through int.Parse, so a non-numeric
        /// value throws a FormatException out of the constructor. Unknown style names are ignored.
        /// </summary>
        private void ApplyStyle(string styleName, string value)
        {
            switch (styleName)
            {
                case "margin-left":
                    Control.MarginLeft = int.Parse(value);
                    return;
                case "margin-right":
                    Control.MarginRight = int.Parse(value);
                    return;
                case "button-style":
                    // A match on the first constant makes the control a toggle and returns at
                    // once, so a value can never set both toggle and flat.
                    if (value == Decode("\u0007\u0015æïãó", "J4\u0090daQÓ×"))
                    {
                        Control.IsToggle = true;
                        return;
                    }

                    if (value == Decode("", "³v \u008FN*IHj"))
                    {
                        Control.IsFlat = true;
                    }
                    break;
            }
        }

        internal void UpdateTooltip()
        {
            if (Control == null)
                return;

            // Stays empty when there is no shortcut, so the tooltip is then only the translated
            // title.
            var LinkStyle = "";
            var shortcutText = ButtonModel.ShortcutText;

            if (!string.IsNullOrEmpty(shortcutText))
            {
                LinkStyle = Decode("\u009E⃖ì", "èÎÖ0yð\u001A") + shortcutText;
            }

            Control.TooltipText = WelreLio.Localizations.Strings.Translate(_title, 0, false) + LinkStyle;
        }

        private ToolbarImageButton CreateControl(string imagePath, string title)
        {
            _title = title;

            Image backgroundImage = null;

            // Times only the image load, so slow disk or decode work can be reported below.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            try
            {
                backgroundImage = ImageLoader.LoadImage(imagePath, true);
            }
            catch (InvalidOperationException)
            {
                throw new Exception(Decode(")\u0017\u0014èîö¹ÔÈ\u008EÙÓ¢®ñ±²\u0087\u008A\u0091Ûeec8", "n´\u00148º'jÖt_ÎùÁóx\u00AD\u009B") + imagePath);
            }

            // Loads over 20 ms produce a warning carrying the path and the elapsed milliseconds,
            // and construction then continues normally.
            if (sw.ElapsedMilliseconds > 20)
            {
                string notificationMessage = Decode("Äà÷ùÍÅÛ×§ç¼°¯\u008C\u009F\u0083\u009Be'", "U\u0082ÓÜX>ô4r") + imagePath + Decode("", "\u0082¹qs|éR\u0005") + sw.ElapsedMilliseconds.ToString() + Decode("^èÿ½", "");

                Logger.Warn(WelreLio.Sys.Logging.LogFormatter.Format(notificationMessage));
            }

            var c = new ToolbarImageButton(backgroundImage);

            // Adds 4 units of padding in each direction around the image. For example, a 16×16
            // image gets a 20×20 request.
            c.WidthRequest = backgroundImage.Width + 4;
            c.HeightRequest = backgroundImage.Height + 4;


            // For paths with this 4-character ending, the ending is cut off and numbered sibling
            // images are probed as animation frames.
            if (imagePath.EndsWith(Decode("n7 2", "")))
            {
                var uri2 = imagePath.Substring(0, imagePath.Length - 4);

                var imageStrs = new List<string>();

                int i = 0;
                // Probes index 0, 1, 2, … and stops at the first index whose image does not exist,
                // so numbering must be contiguous from 0. A gap at 1 hides every later frame.
                for (; ImageLoader.ImageExists(uri2 + Decode("h", "\u0098«i\u00976>\\") + i.ToString() + Decode("\u0094±¦¨", "P` é\u000Cí\u0083"));
                 i++)
                {
                    imageStrs.Add(uri2 + Decode("ç", "È¡9'°\u0008'\u008CçyL6") + i.ToString() + Decode("¹îËË", "\u0018ÆôÃE\u0015"));
                }

                if (imageStrs.Count > 0)
                {
                    // After the loop, i equals the frame count, so the duration scales with it.
                    // For example, 3 frames give 3 × 0.033 = 0.099.
                    c.SetAnimationFrames(imageStrs.ToArray(), i * 0.033);
                }
            }

            return c;
        }

        /// <summary>
        /// Virtual so a derived class can change the folder that GetImagePath combines with the
        /// image name.
        /// </summary>
        protected virtual string ImageFolder
        {
            get
            {
                return Decode("", "À\u009Cüó\u0017\n");
            }
        }

        private string GetImagePath(string imageName)
        {
            // Formats ImageFolder and the image name into a single path through a decoded format
            // string.
            return string.Format(Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl2`*p\u001E]\u000ETñæè", "Rî\u0010O?×Û\u0098"), ImageFolder, imageName);
        }

        private static void AttachZoomSlider(ToolbarImageButton button)
        {
            // Captured by the click handler, so one popup reference persists across clicks of this
            // button.
            ZoomPopup zoomPopup = null;
            button.ButtonClicked += (sender, args) =>
            {
                // A click while the popup is still open is ignored rather than opening a second
                // one.
                if (zoomPopup != null && zoomPopup.IsOpen)
                    return;

                // Uses the default zoom when no plex view is active, otherwise the active view's
                // current zoom, mapped into slider units below.
                var zoom = UiSupport.ZoomDefaults.InitialZoom;
                if (BrainWindow.ActivePlexView != null)
                {
                    zoom = BrainWindow.ActivePlexView.Zoom;
                }

                var sliderValue = ZoomScale.ToSlider(zoom);
                zoomPopup = new ZoomPopup(button, sliderValue, value =>
                {
                    // Looks up the active view on each slider change, so the zoom goes to
                    // whichever view is active at that moment, and nothing happens if none is.
                    var plexView = BrainWindow.ActivePlexView;
                    var newZoom = ZoomScale.FromSlider(value);
                    if (plexView != null)
                    {
                        plexView.SetZoom(newZoom);
                    }
                });

                var p = UiSupport.WidgetPosition.GetScreenLocation(button);
                // Moves the anchor down by the button's height so the popup opens directly below
                // the button.
                p.Y += button.ScreenBounds.Height;

                zoomPopup.Location = p;
                zoomPopup.Show();
            };
        }

        /// <summary>
        /// Sums the first four key characters into a seed, then XORs each text character with (seed
        /// + 7 × index) mod 255. For example, with a seed of 100 the character at index 2 is XORed
        /// with 114. Applying it twice with the same key restores the text, and only the first four
        /// key characters matter.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0;
            index < chars.Length;
             index++)
            {
                chars[index] = (char)(chars[index] ^ ((int)seed + index * 7) % 255);
            }

            return new string(chars);
        }

        public ToolbarButton(ToolbarButtonModel buttonModel)
        {
            {
                // Must come before ButtonModel is assigned; see the guard in RefreshState.
                Visible = true;
                ButtonModel = buttonModel;
                // Created once and shared by every click of a Command button.
                var context = new CommandContext(CommandOrigin.Toolbar);

                switch (buttonModel.Kind)
                {
                    case ToolbarButtonKind.Command:
                        try
                        {
                            Control = CreateControl(GetImagePath(buttonModel.Command.ImageName), Decode("", "") + buttonModel.Command.ImageName);
                        }
                        catch (InvalidOperationException)
                        {
                            throw new Exception(Decode("", "¿&\nÕ\"") + buttonModel.Command.ImageName);
                        }

                        Control.ButtonClicked += (sender, args) =>
                        {
                            buttonModel.Command.Execute(context);
                        };
                        // Sets the initial enablement. Later changes depend on RefreshState or
                        // RefreshSensitivity being called.
                        Control.Sensitive = buttonModel.Command.CanExecute(context);
                        break;

                    case ToolbarButtonKind.Menu:
                        Control = CreateControl(GetImagePath(buttonModel.ImageName), Decode("9\u001Eìü¾", "") + buttonModel.ImageName);
                        Control.ButtonClicked += (sender, args) =>
                        {
                            // Builds a fresh menu on every click, so menu contents reflect the
                            // current source. The parent window is passed as null when it is not a
                            // BrainWindow.
                            var subMenu = MenuBuilder.CreateMenu();
                            MenuBuilder.Populate(null, subMenu, buttonModel.MenuSource, Control.ParentWindow as BrainWindow, true, true);
                            PopupHelper.ShowMenuBelow(subMenu, Control);
                        };
                        break;

                    case ToolbarButtonKind.Zoom:
                        Control = CreateControl(GetImagePath(buttonModel.ImageName), Decode("", "\u0090^¯D÷/ù-ù?¨\u0004\u008Cæ¨") + buttonModel.ImageName);
                        AttachZoomSlider(Control);
                        break;

                    case ToolbarButtonKind.Filter:
                        Control = CreateControl(GetImagePath(buttonModel.ImageName), Decode("O|wLIAR\u0013", "Wm\u008D¹.P÷\u0007") + buttonModel.ImageName);
                        FilterPopup.Attach(Control);
                        break;

                    case ToolbarButtonKind.Dropdown:
                        Control = CreateControl(GetImagePath(buttonModel.ImageName), Decode("<éàùúÌÍ\u009E", "") + buttonModel.ImageName);
                        DropdownHelper.Attach(Control, buttonModel.MenuSource);
                        break;

                    case ToolbarButtonKind.Learning:
                    case ToolbarButtonKind.ChainOfThought:

                        Control = CreateControl(GetImagePath(buttonModel.ImageName), Decode("[pK@UU&g", "") +
                            buttonModel.ImageName);

                        Control.ButtonClicked += (sender, args) =>
                        {
                            // Clicks are ignored while the window's active tooltip is open.
                            if (BrainWindow.Current.ActiveTooltip != null
                            && BrainWindow.Current.ActiveTooltip.IsOpen)
                                return;

                            // The kind captured here decides, on each click, which assistant
                            // command runs, each with a new toolbar context.
                            if (buttonModel.Kind == ToolbarButtonKind.Learning)
                            {
                                new AssistantCommands.LearningCommand().Execute(
                                    new CommandContext(CommandOrigin.Toolbar));
                            }
                            else
                            {
                                new AssistantCommands.ChainOfThoughtCommand().Execute(
                                    new CommandContext(CommandOrigin.Toolbar));
                            }
                        };
                        break;

                    default:
                        break;
                }

                if (Control != null)
                {
                    // Default margins of 1 are set before styles are parsed, so margin styles
                    // override them.
                    Control.MarginLeft = Control.MarginRight = 1;

                    if (buttonModel.StyleRaw != null)
                    {
                        // StyleRaw is split on ';' and each part on ':'. Only parts yielding
                        // exactly two pieces are applied. For example, "margin-left:
                        // 3;margin-right:2;" applies both margins, and the empty trailing part is
                        // skipped.
                        var allStyles = buttonModel.StyleRaw.Split(new char[] { ';' });

                        foreach (var styleAssignment in allStyles)
                        {
                            var items = styleAssignment.Split(new char[] { ':' });

                            if (items.Length == 2)
                            {
                                var nm = items[0].Trim();
                                var value = items[1].Trim();

                                ApplyStyle(nm, value);
                            }
                        }
                    }

                    // Runs after styling because RefreshState reads IsToggle, which a button-style
                    // value may have set.
                    RefreshState();

                    if (Control.IsToggle)
                    {
                        // Toggle buttons refresh after each click so their check state follows the
                        // command's IsChecked.
                        Control.ButtonClicked += (sender, args) =>
                        {
                            RefreshState();
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes only enablement from the command. Unlike RefreshState, it does not update
        /// visibility, check state or tooltip.
        /// </summary>
        public void RefreshSensitivity()
        {
            Control.Sensitive = ButtonModel.Command.CanExecute(new CommandContext(CommandOrigin.Toolbar));
        }

        public void RefreshState()
        {
            // Returns early while hidden or before the model is assigned, so hidden buttons keep
            // their last state until Visible is set to true again.
            if (!Visible || ButtonModel == null)
                return;

            var context = new CommandContext(CommandOrigin.Toolbar);

            switch (ButtonModel.Kind)
            {
                case ToolbarButtonKind.Command:

                    Control.Sensitive = ButtonModel.Command.CanExecute(context);
                    break;

                case ToolbarButtonKind.Menu:

                    // Without a menu provider, a Menu button stays enabled.
                    Control.Sensitive = ButtonModel.MenuProvider != null ?
                        ButtonModel.MenuProvider.HasEntries(Control.ParentWindow as BrainWindow) : true;
                    break;

                case ToolbarButtonKind.Filter:
                case ToolbarButtonKind.Zoom:

                    Control.Sensitive = true;

                    break;

                case ToolbarButtonKind.Learning:
                case ToolbarButtonKind.ChainOfThought:

                    Control.Sensitive = true;

                    break;

                // Kinds not listed, including Dropdown, end up disabled here.
                default:
                    Control.Sensitive = false;
                    break;
            }

            // Visibility and toggle state come only from a command, so buttons without one keep
            // their current control visibility.
            if (ButtonModel.Command != null)
            {
                Control.Visible = ButtonModel.Command.IsVisible(context);

                if (Control.IsToggle)
                {
                    var isChecked = ButtonModel.Command.IsChecked(context);
                    // Writes only on change, avoiding redundant updates to the control.
                    if (isChecked != Control.IsChecked)
                    {
                        Control.IsChecked = isChecked;
                    }
                }
            }

            UpdateTooltip();
        }

        /// <summary>
        /// Static logger used for slow image-load warnings. Its name comes from Decode, which is
        /// static, so it is available during field initialization.
        /// </summary>
        static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("¦\u0091dJ}wtJ\u0005v\\3,::,M>\u001E\u0017\u0013äìæÙ×ÝÄØÐ\u008C¢µµ", "@Q3.\u00A0ª\u0005û3¨s4\u001B\u000CvK"));
    }
}
