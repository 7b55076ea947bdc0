/*
 * Shows a small fixed-width popup with three buttons that act on a list of Guids through a service
 * object. The constructor stores its collaborators, writes the supplied info object into a shared
 * static field, hands the owner a set of the ids, then builds the layout and subscribes to its own
 * Disposed event. Each button handler first marks that a choice was made. The details and apply
 * handlers then require Edit permission and return without closing if it is missing. On disposal
 * the popup clears a static reference and resets the owner's id set to null, reversing what the
 * constructor set.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class _x__x_x_x_x______x___x_ : _x___x_xx_xxx___xx__xx__
    {
        private Screen _screen;
        private ____x____xxx__x_xx__ _context;
        private _xxx__xxx__x____x____x__ _service;
        private __xxx_xxxx_x_x__x__x_x_x _owner;
        private List<Guid> _ids;
        private bool _inProgress;
        /// <summary>
        /// Set by every button handler before any permission check, so a refused details or apply
        /// click still counts as a choice. It is exposed through the third override below.
        /// </summary>
        private bool _choiceMade;
        private VBox _mainBox;
        private HBox _buttonRow;
        private _x____x__x_x__xxx____x_ _cancelButton;
        private _x____x__x_x__xxx____x_ _detailsButton;
        private _x____x__x_x__xxx____x_ _applyButton;
        private Canvas _canvas;
        private bool HasPermission
        {
            get
            {
                // Reads the object the constructor stored in the shared static field. The cast
                // throws at runtime if that object is not a _xx___x_xxx_______x_x__.
                return _service._____xx_x___x________x(__xxx_x__x__xx_xxxx_x__x.Edit, ((_xx___x_xxx_______x_x__)___xx__x_x__x_______x._x__x_x_x____x_x_xxxx__x._xx__x_x_x__x_xxx__x___x).Id);
            }
        }
        /// <summary>
        /// Fixed at false regardless of any state, as is the next override.
        /// </summary>
        public override bool _x__x_xx_xxx_x_xx_____x_
        {
            get
            {
                return false;
            }
        }
        public override bool __x__x_x_xx_x__xxx_x__x_
        {
            get
            {
                return false;
            }
        }
        public override bool _x_xx___x_xxx____xxxx__
        {
            get
            {
                return _choiceMade;
            }
        }

        public _x__x_x_x_x______x___x_(Screen screen, ____x____xxx__x_xx__ context, Widget owner, _xxx__xxx__x____x____x__ service, List<Guid> ids, __xx_xxxxx_x____x_xxxx brainInfo) : base(owner)
        {
            _screen = screen;
            _context = context;
            // The owner must be a __xxx_xxxx_x_x__x__x_x_x. With `as`, any other type leaves
            // _owner null, and the owner call a few lines down then throws.
            _owner = owner as __xxx_xxxx_x_x__x__x_x_x;
            _service = service;
            _ids = ids;
            ___xx__x_x__x_______x._x__x_x_x____x_x_xxxx__x = brainInfo;
            // A new HashSet is built, so duplicate ids collapse and later changes to the _ids list
            // do not reach the owner. OnDisposed passes null to the same method.
            _owner.__x_xx_____xxxxx__x___xx(new HashSet<Guid>(ids));
            BuildLayout();
            HookEvents();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Cancel needs no permission: it notifies the owner and closes the popup.
            _choiceMade = true;
            _owner._xxxx_x__x__x_x____xxx();
            Dispose();
        }

        private void OnDetailsClicked(object sender, EventArgs e)
        {
            _choiceMade = true;
            if (!HasPermission)
            {
                return;
            }

            // The new window gets the same screen, context, owner, service and static info object,
            // so it works on the state this popup was opened with.
            __x_x____x_xxxx_xxx_x_x window = new __x_x____x_xxxx_xxx_x_x(_screen, _context, _owner, _service, ___xx__x_x__x_______x._x__x_x_x____x_x_xxxx__x);
            window.___x_xx__x_xxxxx___x_x_x(_owner, _context);
            window.__x__xx_______x_x__x__xx(_screen);
            window.Show();
            // Runs only after the window is shown, with the full id list, and before this popup
            // disposes itself.
            _service._x_x_xxxxx_xxx____x_xx__(_ids);
            Dispose();
        }

        private void OnApplyClicked(object sender, EventArgs e)
        {
            _choiceMade = true;
            if (!HasPermission)
            {
                return;
            }

            // Same service call as the details path, without opening a window.
            _service._x_x_xxxxx_xxx____x_xx__(_ids);
            Dispose();
        }

        /// <summary>
        /// Sums the first four key characters and truncates the sum to a 16-bit char, so the key
        /// needs at least four characters. Each output char is the input XOR ((num + 7*i) % 255), a
        /// mask in 0..254 that steps by 7 per position; for example, num 300 gives masks 45, 52 and
        /// 59. Applying it twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var num = (char)(key[0] + (int)key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }

            return new string(array);
        }

        private void HookEvents()
        {
            // Disposal runs the cleanup in OnDisposed, whichever button triggers it.
            Disposed += OnDisposed;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            if (___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_ != null)
            {
                // The null is typed as _xxxxx_xxx__x_xxxx_xx so the call binds to the overload
                // taking that type. The call is made only when the static reference is set.
                ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xxxxxxxx_xx_xx__x__x___((_xxxxx_xxx__x_xxxx_xx)null);
            }

            _owner.__x_xx_____xxxxx__x___xx(null);
        }

        private void BuildLayout()
        {
            base.Width = 350.0;
            // Each size below takes its compact value when the ClientInfo flag is true and its
            // larger value otherwise.
            base.Height = ClientInfo._xx___xx_xx_x__x__xxx__x ? 30 : 40;
            _mainBox = new VBox();
            _buttonRow = new HBox();
            _buttonRow.Spacing = ClientInfo._xx___xx_xx_x__x__xxx__x ? 40 : 20;
            _buttonRow.HorizontalPlacement = WidgetPlacement.Center;
            _buttonRow.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.HeightRequest = ClientInfo._xx___xx_xx_x__x__xxx__x ? 30 : 40;
            double width = ClientInfo._xx___xx_xx_x__x__xxx__x ? 80 : 100;

            // Buttons are packed left to right as cancel, details, apply. Each is centred
            // vertically and shares one width of 80 or 100.
            _cancelButton = new _x____x__x_x__xxx____x_(__x____x____x___xxx__x_x.GetText(DecodeLabel("", "K÷,%60U·_ùG¶ì"), 0, false)) { WidthRequest = width };
            _cancelButton.TooltipText = __x____x____x___xxx__x_x.GetText(DecodeLabel("", ""), 0, false);
            _cancelButton.Clicked += OnCancelClicked;
            _cancelButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_cancelButton);
            _detailsButton = new _x____x__x_x__xxx____x_(__x____x____x___xxx__x_x.GetText(DecodeLabel("", "1¬¸?rø\u0094UE»rM"), 0, false)) { WidthRequest = width };
            _detailsButton.TooltipText = __x____x____x___xxx__x_x.GetText(DecodeLabel("\u007F+(<89K-\u001A.éçúñõÐì××¥µ¯¡µ\u008C\u0084²\u0097naggqgCPTP!c\u0006>\u0006\u0006$\u0018\u0011éøúê", "Uü\u0098P)ç\u0083µ×PU"), 0, false);
            _detailsButton.Clicked += OnDetailsClicked;
            _detailsButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_detailsButton);
            _applyButton = new _x____x__x_x__xxx____x_(__x____x____x___xxx__x_x.GetText(DecodeLabel("ÈúûÍÇÈ\u0098ü\u00AD\u009Fº¶\u0095\u0080\u0086\u0081»aewkASGZR\0%?>6\u0014\00\u0012ãåÿð°áÅÀÙ\u00A0º«", "É\u0011fKáï"), 0, false)) { WidthRequest = width };
            _applyButton.TooltipText = __x____x____x___xxx__x_x.GetText(DecodeLabel("", "\u0081öo6ÈPèã\u008E"), 0, false);
            _applyButton.Clicked += OnApplyClicked;
            _applyButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_applyButton);
            _mainBox.PackStart(_buttonRow);
            _canvas = new Canvas();
            double height = ClientInfo._xx___xx_xx_x__x__xxx__x ? 10 : 19;
            // Offsets the box toward the vertical middle: with the flag false, 40 / 2 - 19 = 1,
            // and with it true, 30 / 2 - 10 = 5. Its rectangle spans the full popup width and
            // height.
            _canvas.AddChild(_mainBox, new Rectangle(0.0, base.Height / 2.0 - height, base.Width, base.Height));
            Content = _canvas;
        }

        /// <summary>
        /// Places the popup 5 units right of and below the point converted from the anchor's
        /// property.
        /// </summary>
        public void ___x_x_x_x_x_xx_xx__x___(__xxx_xxxx_x_x__x__x_x_x anchor)
        {
            Xwt.Point point = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x____xxx__xxxx___(anchor._____xx_x_x__xxxx__xx___);
            var x = point.X + 5.0;
            var y = point.Y + 5.0;
            base.Location = new Xwt.Point(x, y);
        }

        /// <summary>
        /// Uses the same algorithm as DecodeString, with the same four-character key requirement.
        /// </summary>
        private static string DecodeLabel(string text, string key)
        {
            var num = (char)(key[0] + (int)key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }

            return new string(array);
        }

        static readonly ILogger Log = __x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÂãÅððÓÊÜÏ\u0085¬¾²¬\u0084\u0098\u009A\u0095lMyvrJK", ""));
    }
}
