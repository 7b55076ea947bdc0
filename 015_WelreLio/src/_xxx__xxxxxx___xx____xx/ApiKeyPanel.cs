/*
 * Shows a panel where the user types a key for one service and saves it, plus a plain data class
 * describing an AI model. SetService must run first: it stores the service id that SaveKey later
 * uses for both the config path and the save call, and it fills the framed info text. Pressing
 * Enter in the entry or clicking the button runs SaveKey, which empties the entry right after the
 * save call and reports the outcome through the entry's placeholder. It raises KeySaved only when
 * the save succeeds. ArrangeChildren stacks the frame, entry, button and note in a centred column,
 * and it runs again whenever the panel's bounds or the info view's height change.
 */
using System;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using static WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x__xxxx__xxx__xxxx__x;
using WelreLio.WelreLioCore._x____xx_xx______xx_;
using Xwt;
using Xwt.Drawing;
using System.IO;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx._x_x_x__x_xx_xx_;
using WelreLio._x____xxx_x_xx_x_x_x_x_xxx._xxxx__xxx_x___x__xx_xx;
using WelreLio._x____xxx_x_xx_x_x_x_x_xxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using WelreLio.WelreLioCore;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx;
using WelreLio._x__xx_x_x_xx_xx_x_x___;
using WelreLio.WelreLioCore.GraphicElements.Layers;
using Newtonsoft.Json;
using Ixlerio._xxx__xxxxxxx_x__x___xx_x_;
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using OpenAI._xx_____x_x_xx._x___xxxxxx_xx_x_;
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    using System;
    using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx.__xx_x__xxxxxxx_;
    /// <summary>
    /// Panel for entering and saving the API key of an AI service.
    /// </summary>
    public class ApiKeyPanel : Canvas
    {
        private _xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ _infoView;
        private _xxxxx_xxx_xx___xxxx___x _keyEntry;
        private Button _saveButton;
        private Label _noteLabel;
        private FrameBox _infoFrame;
        private string _serviceId;
        private double _contentWidth;

        /// <summary>
        /// Raised only after a successful save, with the panel as sender and empty event args.
        /// </summary>
        public System.EventHandler KeySaved;

        private double _infoHeight = 100;
        /// <summary>
        /// Upper limit for _contentWidth, applied in OnBoundsChanged; the button keeps the fixed
        /// width below.
        /// </summary>
        private double _maxContentWidth = 600;
        private double _buttonWidth = 100;

        public ApiKeyPanel()
        {
            _infoView = new _xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.Value, false, true, false);
            _infoView._xxx__x___x___x___x___x._x_xxx__x_x_x__x___x(20, 20, 20, 20);
            // Height changes of the info view update _infoHeight and run the layout again through
            // OnInfoHeightChanged.
            _infoView._xx_x_x_x__x__x__x____x_._x__x_x_x___xxx_x__xx__x += OnInfoHeightChanged;

            // Replaces the default of 100 with the view's current height, so the first layout uses
            // the real value.
            _infoHeight = _infoView._xx_x_x_x__x__x__x____x_.Height;

            _infoFrame = new FrameBox(_infoView)
            {
                BorderWidth = 1,
                BorderColor = _x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx
            };

            base.AddChild(_infoFrame);
            _keyEntry = new _xxxxx_xxx_xx___xxxx___x
            {
                PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("àÂÓÕ¯\u00A0à\u0090²\u0080\u0098\u0088\u0088t)^toP]^J[", "`\u0013\u0087©æ5Ø"), 0, false)
            };
            _keyEntry.KeyReleased += OnEntryKeyReleased;
            base.AddChild(_keyEntry);

            _saveButton = new _x_x___x__xx___xx___x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "\u007Fäb\u0008Ð>e"), 0, false));
            _saveButton.Clicked += OnSaveClicked;
            base.AddChild(_saveButton);

            _noteLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("ÈúûÍÇÈ\u0098øª¨\u00A0\u00A0\u0090\u0093À±\u0099gykiTpOGR*$6", "ÆZ¼®°\u00A0¥;"), 0, false))
            {
                TextAlignment = Alignment.Start,
                TextColor = _x_xxx_x_xxx_xx_xx__x_x_._xxxxxxx____xxx_xx_
            };
            base.AddChild(_noteLabel);

            // _contentWidth is still 0 here, so this first pass gives the frame, entry and note
            // zero width; OnBoundsChanged sets the width and arranges the children again.
            ArrangeChildren();
        }

        private void OnSaveClicked(Object? sender, EventArgs args)
        {
            SaveKey();
        }

        private void OnEntryKeyReleased(Object? sender, KeyEventArgs args)
        {
            if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
            {
                SaveKey();
                return;
            }

            if (args.Key == Key.Escape)
            {
                // Escape only clears the typed text; nothing is saved.
                _keyEntry.Password = "";
            }
        }

        private void SaveKey()
        {
            var configPath = _xxxxx__xx_______xx_xxx.__x___xx__x_x__xx__xx___(_serviceId);

            // Creates the config file's parent folder first; CreateDirectory does nothing when the
            // folder already exists, so saving again works the same way.
            Directory.CreateDirectory(Directory.GetParent(configPath).FullName);

            // The key is read straight from the masked entry, and _serviceId comes from
            // SetService.
            var result = WelreLio._x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__x__x_x_x___x_______x(_serviceId, configPath, _keyEntry.Password);
            // Cleared before the result is checked, so the typed key does not stay in the widget
            // whatever the outcome. Because the entry is now empty, the messages below are shown
            // in the placeholder.
            _keyEntry.Password = "";

            // Each known result gets its own message, and any other value falls through to the
            // last branch.
            if (result == WelreLio._x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__x______xx_x_xx____xx.Success)
            {
                _keyEntry.PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u00151>\n\u0002\u0013UÇçóåçÕØ\u009Dé´«¬³®\u0097", ""), 0, false);
                
                // Only this branch raises KeySaved; the other results just change the placeholder.
                KeySaved?.Invoke(this, EventArgs.Empty);
            }
            else if (result == WelreLio._x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__x______xx_x_xx____xx.SaveFailed)
            {
                _keyEntry.PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("ª\u009C\u009Dhdu7eIMGE3>\u007F\r1\u0015\u0018\u0004\u000BíûäòúàÂÐÈ¸¸»¿²\u008A½\u0097\u008Bra`x", "\u000E\u0007$µ"), 0, false);
            }
            else if (result == WelreLio._x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx.__x______xx_x_xx____xx.InvalidKey)
            {
                _keyEntry.PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "-%¥^ùq"), 0, false);
            }
            else
            {
                _keyEntry.PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", ""), 0, false);
            }
        }

        /// <summary>
        /// Focus on the text entry widget
        /// </summary>
        public void FocusEntry()
        {
            _keyEntry.SetFocus();
        }

        private void OnInfoHeightChanged(Object? sender, Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx__xxxxxx__xxxxxx____ args)
        {
            // The extra 2 matches the frame's 1-unit border on the top and bottom edges, so the
            // frame is sized to hold the view plus its border.
            _infoHeight = args.__x__x_x_xx________x__x + 2;
            ArrangeChildren();
        }
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Leaves 20 on each side and caps the width at 600: a width of 500 gives 460, and a
            // width of 1000 gives 600.
            _contentWidth = Math.Min(Bounds.Width - 40, _maxContentWidth);
            ArrangeChildren();
        }

        /// <summary>
        /// Example with bounds of 800 by 600, a content width of 600 and an info height of 100: the
        /// frame is at left 100, top 210, bottom 310; the entry is at top 330 with height 20; the
        /// button is at left 350, top 370, width 100; the note is at left 100, top 410, full width.
        /// Each gap is spacing minus 20, which is 20.
        /// </summary>
        private void ArrangeChildren()
        {
            var centerY = Bounds.Height / 2;
            var centerX = Bounds.Width / 2;
            var spacing = 40;

            // The frame is centred horizontally, with its own middle 40 above the panel's vertical
            // centre.
            var bounds = new Rectangle
            (
                centerX - _contentWidth / 2,
                centerY - _infoHeight / 2 - spacing ,
                _contentWidth,
                _infoHeight
            );

            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _infoFrame, bounds);
            bounds.Top = bounds.Bottom + spacing - 20;
            // The button reuses this height of 20, since only Top, Left and Width change before it
            // is placed.
            bounds.Height = 20;
            
            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _keyEntry, bounds);

            bounds.Top = bounds.Bottom + spacing - 20;
            // Centres the button within the content width: a left of 100 and a width of 600 give
            // 100 + 300 - 50 = 350.
            bounds.Left = bounds.Left + bounds.Width / 2 -  _buttonWidth / 2;
            bounds.Width = _buttonWidth;
            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _saveButton, bounds);
            
            bounds.Top = bounds.Bottom + spacing - 20;
            bounds.Left = centerX - _contentWidth / 2;
            bounds.Width = _contentWidth;
            // The note keeps the height it already has on screen rather than a fixed value.
            bounds.Height = _noteLabel.WindowBounds.Height;
            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _noteLabel, bounds);
        }
        public void SetService(String serviceId)
        {
            // Must be set before any save, since SaveKey builds the config path and the save call
            // from this id.
            _serviceId = serviceId;

            var infoText = WelreLio._x_xxx__xx_xxx___._x__xxx_xxxxxx_x____xx._x___xxx_x_xxxxx____xx__(serviceId);
            _infoView.____xx_xx_xx_xx_x_xx__ = infoText;
            // A blank info text hides the frame, but ArrangeChildren still reserves its height.
            if (string.IsNullOrWhiteSpace(infoText))
            {
                _infoFrame.Visible = false;
            }

            // Overwrites any save-result message left in the placeholder by an earlier save.
            _keyEntry.PlaceholderText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "®Âàt]XBßÁGïÛ"), 0, false);
        }
        public void ReleaseResources()
        {
        }
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
            ReleaseResources();
        }

        /// <summary>
        /// Applies a character mask: the seed is the sum of the key's first four characters cast to
        /// char, and character i is XORed with (seed + 7i) mod 255. For example, a seed of 300
        /// gives a mask of 45 at i = 0 and 314 mod 255 = 59 at i = 2. The mask is below 255, so
        /// only the low 8 bits of each character change, and applying the same key twice restores
        /// the input.
        /// </summary>
        private static String Unscramble(String text, String key)
        {
            // Only the first four key characters count; the rest of the key is ignored.
            var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new(chars);
        }
    }

    /// <summary>
    /// Encapsulates an AI model
    /// </summary>
    public class AIModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AIModel(String displayName, String modelId, Image icon, String? description)
        {
            // Stores the values as given; only Description is declared nullable.
            DisplayName = displayName;
            ModelId = modelId;
            Icon = icon;
            Description = description;
        }
        public String DisplayName;
        public String ModelId;
        public Image Icon;
        public String? Description;
    }
}
