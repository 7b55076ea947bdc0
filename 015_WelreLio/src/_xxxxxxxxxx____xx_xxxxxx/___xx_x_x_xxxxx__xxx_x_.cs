/*
 * Implements a base dialog window that wraps a caller-supplied content widget and, when there are
 * buttons, adds a button bar beneath it with equal-width buttons. Both show methods first build
 * the content, then position the window, either centred on the parent or on the primary screen,
 * and then hand the window to a shared helper, modally or non-modally. A modal show returns the
 * protected string field once the helper call returns. Closing or disposing releases the modal
 * registration at most once, guarded by _isModal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace  WelreLio._xxxxxxxxxx____xx_xxxxxx 
{
   
    public class ___xx_x_x_xxxxx__xxx_x_ : _xxx___xxx_x__x__x_x_xx
    {
        private static readonly ILogger Log =
            _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I,\u0007\u001DêäÕñþÊÂÓ", ""));
        /// <summary>
        /// Set only by a modal show, and cleared once the modal registration has been released, so
        /// OnClosed and Dispose release it at most once between them.
        /// </summary>
        private                   bool _isModal;

        private const double                MinButtonWidth = 75;
        private       Widget                _rootWidget;
        private       Widget                _contentWidget;
        /// <summary>
        /// Buttons placed in the right-aligned area, in list order.
        /// </summary>
        protected List<Button>           _____x_x__xxx_xxx_xx___x = new ();
        /// <summary>
        /// Buttons placed in the left-aligned help area; they are not included in the width
        /// equalisation.
        /// </summary>
        protected List<Button>           __xxx___xxxx____x__x     = new ();

        /// <summary>
        /// Returned by the modal show method.
        /// </summary>
        protected string              __xxxxx__xxxx____xxx_x_;
        protected Button          ___x_xx_x____xx_x_x_xxxx;
        protected System.Action            _xx_xx__xxx_xxxxxx__xxx_;
        protected Button             wh;
            
        public ___xx_x_x_xxxxx__xxx_x_()
        {
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.____xxx_x_x_x_xxx__xxxx( this );

            ShowInTaskbar = false;
            Resizable = false;
            // The action assigned here closes this window.
            _xx_x_x__xx_xx_xxx_____x = () => Close();
        }

        public string __xxxxxxxx___xx__x_xxxxx(Window parent)
        {
            // Showing is skipped whenever this check returns non-null; the modal variant then
            // returns null instead of a result.
            if ( __xxx__x_xx__x_x____x_x() != null ) return null;

            PrepareWindow(parent);
            // Set before the modal helper call so that a close during it still releases the modal
            // registration.
            _isModal = true;
            if ( parent == null )
            {
               ShowInTaskbar = true;
            }
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.____x_x_xxxxxx_xx___x(this, parent);

            return __xxxxx__xxxx____xxx_x_;
        }

        public void __xxxx_xx_______xxxxxx__(Window parent)
        {
            if ( __xxx__x_xx__x_x____x_x() != null ) return;
            PrepareWindow(parent);
            _isModal = false;
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x_xxxxx_x__x_xxx_xx_x_x(this, parent?.Content);
        }

        /// <summary>
        /// The content is built and attached first, then the overridable positioning hook runs,
        /// then the final call.
        /// </summary>
        private void PrepareWindow(Window parent)
        {
            // create custom content
            BuildContent();

            // set up the window attributes
            if ( __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__xxx_xxxx_xx__xx_xxx(parent) )
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x_xx_xx_xx____x__x_xxxx(parent);
            
            __x______x__xx_x____x__x(parent);

            _x__x__x_xx_xxxxx_x___x_();
        }

        /// <summary>
        /// Each character is XORed with a mask derived from the sum of the key's first four
        /// characters plus seven times its index, modulo 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var s=text;
            var l=(char)(key[0]+key[1]+key[2]+key[3]);
            var a=s.ToCharArray();
            for(var k=0;k<a.Length;k++){a[k]=(char)((a[k]^((l+(k*7))%255)));}
            return new string(a);
        }

        private void BuildContent()
        {
            // The button bar is only built when the lone button is set or the main list is
            // non-empty; help buttons alone leave the bare content as the window content.
            if ( ___x_xx_x____xx_x_x_xxxx != null || _____x_x__xxx_xxx_xx___x.Count > 0 )
            {
                _rootWidget = new VBox();
                (_rootWidget as VBox).PackStart(_contentWidget, true);
                
                var buttonBar = new HBox
                                {
                                 ExpandHorizontal = true,
                                };
                var buttonArea = new HBox
                                {
                                    HorizontalPlacement = WidgetPlacement.End,
                                    Margin              = 5,
                                };
                var helpArea   = new HBox
                                {
                                    HorizontalPlacement = WidgetPlacement.Start,
                                    Margin              = 5,
                                };
                buttonBar.PackStart(helpArea);
                // An empty expanding box acts as a spacer, pushing the help area to the left and
                // the button area to the right.
                buttonBar.PackStart(new HBox(), true);
                buttonBar.PackStart(buttonArea);
                (_rootWidget as VBox).PackStart(buttonBar);
                    
                // The lone button joins the main buttons so that all of them get the same width.
                var dialogButtons = _____x_x__xxx_xxx_xx___x.Concat(new List<Button>{___x_xx_x____xx_x_x_xxxx});
                ___x__xx_x__x_x__xxxx(dialogButtons);

                // Feature flags decide whether the lone button is packed before or after the main
                // buttons.
                if ( global::WelreLio.AppInfo.Features.AccessibilityEnabled ) buttonArea.PackStart(___x_xx_x____xx_x_x_xxxx );

                foreach (var button in _____x_x__xxx_xxx_xx___x) buttonArea.PackStart(button);

                if ( global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ) buttonArea.PackStart(___x_xx_x____xx_x_x_xxxx );
                foreach (var button in __xxx___xxxx____x__x)     helpArea.PackStart(button);
            }
            else
              _rootWidget = _contentWidget;

            // base.Content sets the real window content, because the Content property declared
            // below only stores the inner widget.
            base.Content = _rootWidget;
        }

        /// <summary>
        /// A virtual positioning hook whose default centres the window.
        /// </summary>
        protected virtual void __x______x__xx_x____x__x(Window parent)
        {
            ____xx_xx_xx________x_xx(parent);
        }

        protected void ____xx_xx_xx________x_xx(Window parent)
        {
            Point center;
            Screen screen;

            if ( parent != null )
            {
                center = parent.ScreenBounds.Center;
                screen = parent.Screen;
            }
            else
            {
                center = Desktop.PrimaryScreen.VisibleBounds.Center;
                screen = Desktop.PrimaryScreen;
            }

            var location = new Point();

            // The measured widget is the inner content widget, not the root that includes the
            // buttons. For example, a preferred size of 300x200 with a Width of 400 and a Height
            // of 150 gives 400x200; centred at (960,540), the location is (760,440).
            var size = Content.Surface.GetPreferredSize();
            size.Width = Math.Max(size.Width, Width);
            size.Height = Math.Max(size.Height, Height);

            location.X = center.X - size.Width / 2;
            location.Y = center.Y - size.Height / 2;

            Location = location;

            // Runs only when there is a parent and the window is already visible.
            if (parent != null && Visible)
            {
                _xx_xx_xx_xx_xx_x_xx_xx_(screen);
            }
        }

        public Widget         Content                                                           
        {
            get => _contentWidget;
            set => _contentWidget = value;
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            // Clearing the flag here stops Dispose, which is called below, from releasing the
            // registration again.
            if ( _isModal )
            {
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx____x___x__x_xx_xx(this);
                _isModal = false;
            }

            _x____x_x__xx__x__xx__();

            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            Log._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "\u008C{ãå2{ª¨Ô") + GetType().Name, Array.Empty<object>()), 158);

            base.Dispose(disposing);

            if ( _isModal )
            {
               // If the window is still registered as modal at dispose time, the release is
               // scheduled through Application.Invoke.
               Xwt.Application.Invoke( () => {
                    __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx____x___x__x_xx_xx(this);
                }, true);
               _isModal = false;
            }

            _x____x_x__xx__x__xx__();
        }

        /// <summary>
        /// Gives every widget the widest preferred width, but at least MinButtonWidth. For example,
        /// preferred widths of 60 and 90 make both 90, and widths of 50 and 60 make both 75. The
        /// sequence is enumerated twice.
        /// </summary>
        public static void ___x__xx_x__x_x__xxxx(IEnumerable<Widget> widgets)
        {
            double w = MinButtonWidth;
            foreach (var widget in widgets) w = Math.Max(widget.Surface.GetPreferredSize(true).Width, w);
            foreach (var widget in widgets) widget.WidthRequest = w;
        }
    }

}
