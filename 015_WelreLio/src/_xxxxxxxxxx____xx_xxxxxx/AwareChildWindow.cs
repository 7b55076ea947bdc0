/*
 * Provides an undecorated window, hidden from the taskbar, whose content is a drawn area painted
 * by DrawBackground. The window can be moved by dragging any widget a subclass puts in
 * dragWidgets. When solid control backgrounds are off, pressing on such a widget records the
 * pointer and window positions, moving shifts the window once the pointer has travelled more than
 * four units, and releasing ends the drag. When they are on, the Shown handler instead passes the
 * window and each drag widget to helper calls. The drag handlers are attached in the constructor
 * and again at Shown, and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using Xwt.Drawing;
using Xwt;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class AwareChildWindow : ___xx_x_x_xxxxx__xxx_x_
    {
 		protected _x_x_x_xxx___xx_____x___ drawnArea;
		/// <summary>
		/// Widget that received the accepted press; moves and releases from any other sender are
		/// ignored, and null means no press is being tracked.
		/// </summary>
		object dragSource;
		/// <summary>
		/// Set once the pointer travels more than four units from the press point; after that,
		/// every move from dragSource repositions the window.
		/// </summary>
		bool isDragging;
        /// <summary>
        /// Both are captured at press time, and each move computes the location from them rather
        /// than from the previous move, so small errors do not accumulate.
        /// </summary>
        Point dragStartPoint, dragStartLocation;
		/// <summary>
		/// Drag-handle widgets filled by subclasses; OnShown hooks whatever the list holds when the
		/// window is shown.
		/// </summary>
		protected List<Widget> dragWidgets = new List<Widget>();

        public AwareChildWindow ()
        {
            Initialize();
            HookEvents();
        }

        protected override void  Dispose ( bool disposing )
        {
            base.Dispose(disposing);
            if (!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                // Detaches the same three handlers that HookEvents and OnShown attach, and only in
                // the mode in which they were attached.
                foreach (var widget in dragWidgets)
                {
                    widget.ButtonPressed -= OnButtonPressed ;
                    widget.ButtonReleased -= OnButtonReleased ;
                    widget.MouseMoved -= OnMouseMoved ;
                }
            }
        }

		void Initialize ()
		{
			__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__xxxx_xxx_x__x_x_ ( this );
			ShowInTaskbar = false;
			Decorated = false;
			// Because DrawBackground is the paint routine for the whole content area, an override
			// in a subclass changes what the entire window paints.
			drawnArea = new _x_x_x_xxx___xx_____x___ ( new _x_x_x_xxx___xx_____x___.DrawRoutine ( DrawBackground ) );
			Content = drawnArea;
		}

        void HookEvents()
        {
            Shown += OnShown ;
            // Hooks only the widgets already in the list at this point; OnShown covers widgets
            // added afterwards.
            if (!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                foreach (var widget in dragWidgets)
                {
                    widget.ButtonPressed += OnButtonPressed ;
                    widget.ButtonReleased += OnButtonReleased ;
                    widget.MouseMoved += OnMouseMoved ;
                }
            }
        }

        void OnButtonPressed (  object sender ,  ButtonEventArgs e )
		{
			// Presses that did not start on the widget itself are left unhandled and do not start
			// tracking.
			if (!e.IsFromSource)
			{
				return;
			}

			e.Handled = true;
			dragSource = sender ;
			dragStartPoint = _x__x_x______xx__xxx__x._xx____x_x____xx____xxxx ( ( Widget ) sender , e.Position );

            dragStartLocation = Location;
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx___xx___x__xxxxxx_xx ( ( Widget ) sender );
            return;
		}

		void OnMouseMoved (   object sender ,  MouseMovedEventArgs e )
		{
			if (dragSource != sender)
			{
				return;
			}

			var currentPoint = _x__x_x______xx__xxx__x._xx____x_x____xx____xxxx ( ( Widget ) sender , e.Position );
			var deltaX = dragStartPoint.X - currentPoint.X;
			var deltaY = dragStartPoint.Y - currentPoint.Y;

			// Example: a press at (100,100) followed by a move to (103,103) gives a distance of
			// sqrt(18), about 4.24, which is above 4, so dragging starts.
			if (!isDragging && Math.Sqrt ( deltaX * deltaX + deltaY * deltaY ) > 4 )
			{
				isDragging = true;
			}

			if (isDragging)
			{
				// With deltas of (-3,-3), the new location is the start location plus (3,3), so
				// the window follows the pointer.
				var newLocation = dragStartLocation;
				newLocation.X -= deltaX;
				newLocation.Y -= deltaY;
				Location = newLocation;
			}
		}

		void OnButtonReleased (   object sender ,  ButtonEventArgs e )
		{
			if (dragSource != sender)
			{
				return;
			}

			// Clearing the source makes later moves from this widget return early until the next
			// accepted press.
			dragSource = null;
			__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx_x___x_xxxx_xx_xx__ (
                ( Widget ) sender);
		}

		protected virtual void DrawBackground( Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds )
        {
            // Insets by half a unit and shrinks by one, so bounds (0,0,200,100) become
            // (0.5,0.5,199,99).
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            // Passes 5 when solid backgrounds are on and 0 otherwise, together with a transparent
            // colour.
            ____x__x______xx_xxxx_x._x_x_x_xx_xx_x__x___xx( context, bounds, global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 5 : 0, Colors.Transparent, _x__x_x______xx__xxx__x._x_xx_x_xx___xx__xx_x_x.___xx_xx_____x__xxx_x_x );
        }

        void OnShown (   object sender ,  EventArgs e )
        {
            if( global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
        			__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxx_x_x__xx_xx_x ( this );

                foreach( Widget widget in dragWidgets)
                {
						 __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x (widget, true);
                }
            }
            else
            {
                foreach (var widget in dragWidgets)
                {
                    // Removing each handler before adding it keeps exactly one subscription per
                    // handler, even if the window is shown repeatedly or the widget was already
                    // hooked in HookEvents.
                    widget.ButtonPressed -= OnButtonPressed ;
                    widget.ButtonReleased -= OnButtonReleased ;
                    widget.MouseMoved -= OnMouseMoved ;
                    widget.ButtonPressed += OnButtonPressed ;
                    widget.ButtonReleased += OnButtonReleased ;
                    widget.MouseMoved += OnMouseMoved ;
                }
            }
        }

		/// <summary>
		/// Both overrides report false for this window type.
		/// </summary>
		public override bool __xxx_xx_x_xxxxx_x_xx___
		{
			get
			{
    			return false;
			}
		}

		public override bool _x_xxx_x__x_x__x_
		{
			get
			{
    			return false;
			}
		}

    }

}
