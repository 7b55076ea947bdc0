/*
 * Wraps a single rounded child button in a canvas and keeps its label, border, background and
 * image in step with whichever attachment source is assigned. The AttachmentSource setter resets
 * the button to the defaults captured in the constructor, then lets an action-type source override
 * individual values. Releases on either the canvas or the child are converted to canvas
 * coordinates and raise AttachmentClicked when a source is set, or EmptyClicked when it is null.
 * OnBoundsChanged keeps the child inset by a platform-dependent padding, and OnDraw strokes a
 * rounded outline around it.
 */
using System;
using SkiaSharp;
using WelreLio._xx_x_x_x_x_xx__xx_x_x_x__x;
using WelreLio._xx_x_x_x_x_xx__xx_x_x_x__x.Models;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio.___x___________xx_x_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// A generic, configurable RoundedButton.
    /// </summary>
    public class ActionItemButton : Canvas
    {
        private readonly __xx__x_x____xx_x___x_x _button;
        /// <summary>
        /// Captured once in the constructor so that each later source change can restore the same
        /// starting colors.
        /// </summary>
        private readonly Color _defaultBorderColor;
        private readonly Color _defaultBackgroundColor;
        private IAttachmentSource _attachmentSource;
        private readonly _x____x_xx_____xx_xx_x_ _host;
        private string _defaultText;
        public event EventHandler AttachmentClicked;
        public event EventHandler EmptyClicked;

        public IAttachmentSource AttachmentSource {
            get { return _attachmentSource; }
            set {
                _attachmentSource = value;

                // With no source, the button goes back to the default text, a fixed border color,
                // a transparent background and no image.
                if (value == null) {
                    _button._x_xxxx_xx__xxx_xx_xx__ = _defaultText;
                    _button._x_x__x__xx_x_x___x__x_ = ___xx__x_x____x___x_x__._x_xx___x_____x_______x_;
                    _button.BackgroundColor = Colors.Transparent;
                    _button._x___xxx__xx_xxxx____x__ = null;
                    return;
                }

                // colors: defaults

                _button._x_xxxx_xx__xxx_xx_xx__ = _host.___x__x_____xxxx___xx___(_attachmentSource).Item;
                _button._x_x__x__xx_x_x___x__x_ = _defaultBorderColor;
                _button.BackgroundColor = _defaultBackgroundColor;
                _button._x___xxx__xx_xxxx____x__ = null;


                // Each color is replaced only when the action supplies one; a null value keeps the
                // default set just above.
                if (_attachmentSource is ____x_xxx_x_xxxxxx_x_x_ action) {
                    ((______x_____x_x_x___xxx_<____x_xxx_x_xxxxxx_x_x_>)_host.___x_x_x__xxxxx_x___x__())._x__x_x_x______xx______(action);
                    if (action.__x____xx_xx__xx_____xxx != null) {
                        _button._x_x__x__xx_x_x___x__x_ = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(action.__x____xx_xx__xx_____xxx.Value);
                    }

                    if (action.__x__xxxx__x_____xxx_x != null) {
                        _button.BackgroundColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(action.__x__xxxx__x_____xxx_x.Value);
                    }

                    if (!string.IsNullOrEmpty(action._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_)) {
                        // This check decides which of two loaders builds the image from the same
                        // string; both produce a 12-size icon.
                        if (_x__x___xxxxxx__x_xxxxxx._xxx__x___xxx__x_xxxx_xx(action._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_)) {
                            try {
                                _button._x___xxx__xx_xxxx____x__ = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.__xx_x__xx___x_xx__xxxxx(action._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_, 200000L).WithBoxSize(12);
                            }
                            catch (Exception x) {
                                // A loading failure is only logged, and the button keeps the null
                                // image set above.
                                Logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x($"{DecodeString("vB\"-?\"4\u000B\u0005R\u000Eèîâð¼×ØÈÑÑ¡í\u00A0´Â\u0085\u009F\u0096\u009A&~qzPJX\u0017L ?&6\u0015H\u001B\u001E\u0012ñìúí\u0080ÎÍÚÒíê\u0098»°\u0088Í¤\u009Awb1%?\u0004", "BÍ5íEpí~M\u0012")}{action._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_}{DecodeString("\u009BúÍ", "\u0005RÏ\u0092÷|")}{x}"), 55);
                            }
                        }
                        else {
                            _button._x___xxx__xx_xxxx____x__ = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx._x__xx_xx__x_xx__x__xxxx(action._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_, 12);
                        }
                    }
                }
                else if (_attachmentSource is __xx_x_x__xx_xxxx__xxx action2) {
                    ((______x_____x_x_x___xxx_<__xx_x_x__xx_xxxx__xxx>)_host.___xx_x_xx_xxxxx_xxx_x_())._x__x_x_x______xx______(action2);
                    if (action2._x__x_xx_xx_____x_____x != null) {
                        _button.BackgroundColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(action2._x__x_xx_xx_____x_____x.Value);
                    }
                }
            }
        }

        public ActionItemButton(_x____x_xx_____xx_xx_x_ host,
                                 IAttachmentSource attachmentSource = null,
                                 string defaultText = null)
        {
            _host = host;

            if (defaultText != null) {
                _defaultText = defaultText;
            }
            else {
                // When no default text is passed, a localized string is used, so the empty-state
                // label is never null.
                _defaultText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(SecretConstants.attach, 0, false);
            }

            _button = new __xx__x_x____xx_x___x_x(_x__x_xxxx_xxx_x___xxx__._____x__x_xx_x__x____x_x, true, _x______x_____xx___xx__x.____xx__xx______x_x_xxx_, attachmentSource as ISearchableEntity, false, 0, null, null, null);
            _button._x_x__x__xx_x_x___x__x_ = _defaultBorderColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(host._x_xxx_x__x_x________x_._x__xx______x_x_x_xx_xx_._xxx___x__xxx___x_x_);
            _button.___xx__xx_x_xx__x_xxxxx = true;
            _button.BackgroundColor = _defaultBackgroundColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(host._x_xxx_x__x_x________x_._x__xx______x_x_x_xx_xx_.___xxx____x_xxxxxx___xx_);
            _button._x____xxx__x_x____x___x = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(host.__xx_xx_x__xxx_x___x._xxxx_xxxx__xx_xxx__x___._x__xx______x_x_x_xx_xx_._xxx_____xx__xxx_____x);
            _button._xxxx__x_xx_xxxxx__xxxxx = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(host.__xx_xx_x__xxx_x___x._xxxx_xxxx__xx_xxx__x___._x__xx______x_x_x_xx_xx_._xx_xxxx_xxx____x____x_);

            // Assigned through the property rather than the field, so that the label, colors and
            // image are applied at construction time too.
            AttachmentSource = attachmentSource;

            WidthRequest = 100;
            HeightRequest = 20;
            AddChild(_button);

            ButtonReleased += (sender, e) => HandleRelease(e.X, e.Y);
            // Coordinates from the child are relative to the child, so its position inside the
            // canvas is added to give the same frame as the canvas handler above.
            _button.ButtonReleased += (sender, e) => HandleRelease(_button.Bounds.X + e.X, _button.Bounds.Y + e.Y);
        }

        private void HandleRelease(double x, double y)
        {
            // A release outside the bounds raises neither event.
            if (Bounds.Contains(x, y)) {
                if (AttachmentSource != null) {
                    AttachmentClicked?.Invoke(this, EventArgs.Empty);
                }
                else {
                    EmptyClicked?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // On macOS a 100x20 canvas gives the child 90x10, and elsewhere 96x16, because Inflate
            // with a negative amount shrinks each side by the padding.
            var padding = WelreLio.Core.ClientInfo.IsMacOs
                ? 5
                : 2;
            var childBounds = Bounds.Inflate(-padding, -padding);
            _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, _button, childBounds);
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            // The half-pixel inset keeps the 5-radius outline stroke inside the canvas bounds.
            context.RoundRectangle(Bounds.Inflate(-0.5, -0.5), 5);

            // not enough noticeable contrast to outline image only icons
            _ = _attachmentSource;
            context.SetColor(___xx__x_x____x___x_x__.__xx_x_xxxxxx__xxxx__xx);
            context.Stroke();
        }
        private static readonly ILogger Logger = _xx___x_xx__x___x_x_x_x.GetLogger(SecretConstants.tag);

        private static string DecodeString(string value, string key)
        {
            // The sum of the first four key characters is truncated to a char, so the key needs at
            // least four characters or indexing throws.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = value.ToCharArray();

            for (var i = 0; i < chars.Length; i++) {
                // Each character is XORed with a value that grows by 7 per position and is reduced
                // modulo 255; with a seed of 100, position 2 uses (100 + 14) % 255 = 114. Applying
                // the same key again gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
