/*
 * A small popup lets the user type a type name for a given thought and apply it. The constructor
 * stores the service and thought, builds a single text entry, then wires key handling. Return or
 * keypad Enter applies the text and closes the popup, while Escape only closes it. Applying asks
 * the service to resolve the trimmed text, copies the resulting link's Id onto the thought, then
 * asks the service to set that type by both Ids, logging the first error if either step fails.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio._x_xx____x_xx_x__x_xx_x__x;
using WelreLio._xx__xx_xxx_x_xx_xxxx_;
using S = WelreLio.___xx_xxx_________xx_x__;
using Logging = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _x_x____xxxx___x_xx___ : ___x__xx__x__x____xxxxx_
    {
        public override bool ShouldPreventActionItemCommands => true;
        /// <summary>
        /// Holds the row and column boxes so OnShown can pass each one to the helper once the popup
        /// appears; the entry itself is not added.
        /// </summary>
        private List<Widget> _widgets = new List<Widget>();
        /// <summary>
        /// Accept raises this even when the entry was empty or resolution failed, because ApplyType
        /// reports no outcome.
        /// </summary>
        public EventHandler _x_xxx_x___x_____xx__xx;

        private WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx _thoughtService;
        private S._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ _thought;

        private TextEntry _typeEntry;
        private static readonly Logging.ILogger Logger = Logging._x____xxxx_xxxx__x___.GetLogger(Decode("ªnhViC@^\u0019z ?8.\u000E\u0018A5\u000FáêæüìÎÀÞèºº´\u009C¶\u0087\u0081\u009B\u009C", "õ\u0010~z\u0081Ï"));
        
        public _x_x____xxxx___x_xx___(Widget parent, WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx thoughtService,
            S._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ thought)
            : base(parent)
        {
            _thoughtService = thoughtService;
            _thought = thought;

            // BuildContent must run first, since AttachEvents subscribes to _typeEntry, which
            // stays null until BuildContent creates it.
            BuildContent();

            AttachEvents();
        }

        private void AttachEvents()
        {
            _typeEntry.KeyPressed += (sender, args) =>
            {
                if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
                {
                    Accept();
                    return;
                }

                if (args.Key == Key.Escape)
                {
                    Cancel();
                }
            };
        }

        private void Accept()
        {
            ApplyType();

            // Close 
            Dispose();

            // The popup is disposed before listeners are notified, so handlers run after it has
            // closed.
            RaiseAccepted();
            
        }
        
        private void RaiseAccepted()
        {
            _x_xxx_x___x_____xx__xx?.Invoke(this, EventArgs.Empty);
        }

        private void Cancel()
        {
            Dispose(); // Close 
        }
        
        private void ApplyType()
        {
            // Empty text leaves the thought untouched, but whitespace-only text still reaches the
            // service as an empty string after Trim.
            if (String.IsNullOrEmpty(_typeEntry.Text)) return;

            var typeResult =
                _thoughtService._x___x____x__xxxx_xx__xx(_typeEntry.Text.Trim());
            
            if (typeResult.___x_x_x_______x_x_x_x__())
            {
                // TypeId is changed locally before the service call, so the thought keeps the new
                // Id even if the set call below fails.
                _thought.TypeId = ((S._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)typeResult.Link).Id;
                
                var setResult =
                    _thoughtService.______x___x____xxx__xx_x(
                        ((S._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_) _thought).Id,
                        ((S._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_) typeResult.Link).Id);

                if (!setResult.___x_x_x_______x_x_x_x__())
                {
                    // Only the first entry of Errors is logged, and returning here does not undo
                    // the local TypeId change.
                    Logger._xxxxx_xx__x_xx_xx__xxx_(
                        Logging._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                            Decode("", "³\u0096Z5¦þ") + setResult.Errors[0], Array.Empty<object>()), 72);
                    return;
                }
            }
            else
            {
                Logger._xxxxx_xx__x_xx_xx__xxx_(
                    Logging._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                        Decode("g[BXLe\u000F!?\0\u001C\u0006\u0018\u001A¤çû÷Ë\u0087ÚÌÌ¦ðñ", "Romò¸Z2#\u0099") +
                        typeResult.Errors[0], Array.Empty<object>()), 75);
            }
        }


        private void BuildContent()
        {
            this.Width = 320;
            this.Height = 38;

            var row = new HBox() { };
            _widgets.Add(row);
            this.Content = row;

            if (S._xxx_x__xxx________xxx_x.IsMac)
            {
                row.Spacing = 6;
            }
            else
            {
                row.Spacing = 3;
            }
            
            _typeEntry = new __x_x_x_xxxxx_____xxxxxx();
            _typeEntry.PlaceholderText = S._x_x_xx___xxx_x_x_x___.GetText(Decode("", 
                                                                                                  "\u0083\u0091á[ë½ú~3Øu"), 0, false);
            
            _typeEntry.MarginLeft = 8;
            // Subtracting 16 leaves room for the 8-pixel margin on each side: with Width 320, the
            // entry requests 304.
            _typeEntry.WidthRequest = (Width - 16);

            var column = new VBox() {};
            
            _widgets.Add(column);
            column.VerticalPlacement = WidgetPlacement.Center;

            row.PackStart(column);
            column.PackStart(_typeEntry);
            
            
            // The widget pass waits for Shown, so it runs only once the popup is on screen.
            Shown += OnShown;
        }

        private void OnShown(object sender, EventArgs e)
        {
            foreach (var widget in _widgets)
            {
                _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_x_x_x__x___x_xx__x(widget, true);
            }
        }

        protected override void OnContentMadeVisible()
        {
            // Focus moves to the entry as soon as content is visible, so the user can start typing
            // at once.
            _typeEntry.SetFocus();
        }
        
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so a key shorter than four
            // characters throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + index * 7) % 255. For example, seed 100 at
                // index 3 gives 121. Because XOR undoes itself, running the method twice with the
                // same key restores the input.
                chars[index] = (char) (chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new String(chars);
        }
    }
}
