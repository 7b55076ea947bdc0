/*
 * Shows a message-box dialog that draws its message as large text on a transparent canvas, either
 * plain or with a translucent shadow copy behind it. A shadow colour with alpha 0 selects the
 * plain layout and replaces the title argument with a fixed string. CallbackOnDialogMetrics
 * computes the positions and font size that OnPaint uses, so it has to run before painting.
 */
using CoreFx.System.Drawing;

using WelreLio.SkiaCommon.UI;
using WelreLio.SkiaCommon.UI.Controls;

namespace WelreLio.Client {
    public class BugkurierDlg : MessageBoxSkia {
        private string _message;
        private string _title;
        private ColorSkia _textColor;
        private ColorSkia _shadowColor;
        private PointF _shadowLocation;
        private SizeF _bildAbmessungen;

        /// <summary>
        /// The shadow is off exactly when the shadow colour is fully transparent.
        /// </summary>
        private bool _ohneSchatten => _shadowColor.A == 0;

        /// <summary>
        /// Without a shadow, a fixed string decoded on each access is used instead of _title.
        /// </summary>
        private string _zuZeigenderTitel => _ohneSchatten ? NichtÜbersetzen("r$$93)\r\u0008\u0013", "NåH½ç") : _title;

        private float _fontSize = 12;
        private PointF _messageLocation = new PointF(0, 0);

        public BugkurierDlg(string message, ColorSkia textColor, ColorSkia shadowColor, string title, DialogResult defaultResult) : base(defaultResult) {
            _textColor = textColor;
            _shadowColor = shadowColor;
            _message = message;
            _title = title;
        }

        /// <summary>
        /// Plain layout puts the message at (0, 40) in size 240. The shadow layout uses size 190
        /// and centres the text horizontally: on an 800 × 600 canvas with text 300 wide, X = 400 −
        /// 150 = 250, Y = 50, and the shadow is offset by 3 % of each dimension to (274, 68).
        /// </summary>
        public override void CallbackOnDialogMetrics() {
            Canvas.BackColor = ColorSkia.Transparent;
            Canvas.BorderColor = ColorSkia.Transparent;

            if (_ohneSchatten) {
                _messageLocation.X = 0;
                _messageLocation.Y = 40;
                _bildAbmessungen.Width = 256;
                _bildAbmessungen.Height = 256;

                _fontSize = 240f;
            }
            else {
                _fontSize = 190;
                SizeF textSize = Canvas.TextMeasurer.MeasureText(_message, _zuZeigenderTitel, _fontSize);

                _messageLocation.X = Canvas.Width * 0.5f - textSize.Width * 0.5f;
                _messageLocation.Y = 50;
                _bildAbmessungen.Width = 256;
                _bildAbmessungen.Height = 256;

                _shadowLocation.X = _messageLocation.X + Canvas.Width * 0.03f;
                _shadowLocation.Y = _messageLocation.Y + Canvas.Height * 0.03f;
            }
        }

        public override void OnPaint() {
            Canvas.Clear();

            // The shadow is drawn first, at alpha 140 of 255, so the main text paints over it.
            if (!_ohneSchatten) {
                Canvas.ForeColor = ColorSkia.FromArgb(140, _shadowColor);

                Canvas.CreateTextLayout(_shadowLocation, _zuZeigenderTitel, _fontSize, _message, 0f).Render(0);
            }

            Canvas.ForeColor = _textColor;
            Canvas.CreateTextLayout(_messageLocation, _zuZeigenderTitel, _fontSize, _message, 0f).Render(1);
        }

        /// <summary>
        /// This is the same XOR routine as in AppInstance: the mask for index i is (sum of the
        /// first four key chars + 7 * i) % 255.
        /// </summary>
        private static string NichtÜbersetzen(string txt, string key) {
            char checksum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((checksum + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
