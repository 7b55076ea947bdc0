/*
 * A canvas that stacks an action bar on top of the current action's widget and manages which
 * action is current. Actions are added to the bar, and the first one added becomes current.
 * Closing or deleting an action picks a neighbour from the bar as the new current action, or falls
 * back to a default action or to closing the owner window. Switching actions swaps the child
 * widget, redoes the layout, moves focus and refreshes the panel of both the new and the previous
 * action. All layout goes through one method, so toggling the bar and resizing the canvas share
 * the same rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class __x__x________x_xx_x_x_x : Canvas
	{
		public __x_xx_x_____xx_x_xxxx_x ____x_x_x_x_x__x___xx_ { get { return ownerWindow; } }

		public Rectangle ____x__valleren___ { get { return _xxxxx_____x_xxxx___x.Platform._x__x__xxxx_x_xx__x_x__x(currentAction.___xx____x____xxx__x_xx_); } }

		private __x_xx_x_____xx_x_xxxx_x ownerWindow;

		/// <summary>
		/// The bar's child count minus one, so an empty bar gives -1.
		/// </summary>
		public int _xxx_xxxx_xxx_______x__ { get { return actionBar.Children.Count() - 1; } }
		private _xx___x____xx_xx_xx_x__x actionBar;
		public _xx___x____xx_xx_xx_x__x ____xx__x_____xx_xx_xx { get { return actionBar; } }

		public event EventHandler ___xx_xxxx_x__x_x_____;
		public event EventHandler<________x__x_xxxx_xx__xx> _x___xx__xxxxxx__xx_xxx_;

		public __x__x________x_xx_x_x_x(__x_xx_x_____xx_x_xxxx_x owner)
		{
			ownerWindow = owner;
			actionBar = new _xx___x____xx_xx_xx_x__x(this);

			// Only on macOS does releasing a bar button call back into the owner window.
			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				actionBar.ButtonReleased += (sender, args) =>
				{
					ownerWindow.__xx___x_x___x_xxx___xx_();
				};
			}

			AddChild(actionBar);
		}
		bool barHidden;
		public bool _xx_xx__xxx__x__x___
		{
			get
			{
				return barHidden;
			}
			set
			{
				// Setting the same value returns early, so no layout pass is redone.
				if (barHidden == value)
					return;
				barHidden = value;
				______x__x___xxxxx___xx();
			}
		}
		protected override void OnBoundsChanged()
		{
			______x__x___xxxxx___xx();
		}

		/// <summary>
		/// When the bar is shown, it takes a strip at the top equal to its HeightRequest and the
		/// current widget fills the rest down to the canvas bottom. For example, a canvas 500 high
		/// with a bar request of 30 gives the bar 0..30 and the widget 30..500. When the bar is
		/// hidden, the widget gets the full bounds.
		/// </summary>
		public void ______x__x___xxxxx___xx()
		{
			var bounds = Bounds;
			if(!barHidden)
			{
				bounds.Height = actionBar.HeightRequest;
				SetChildBounds(actionBar, bounds);
				actionBar.Visible = true;
				bounds.Top = bounds.Bottom;
				bounds.Bottom = Bounds.Bottom;
				if(currentAction != null)
					SetChildBounds(currentAction.___xx____x____xxx__x_xx_, bounds);
			}
			else
			{
				actionBar.Visible = false;
				if(currentAction != null)
					SetChildBounds(currentAction.___xx____x____xxx__x_xx_, bounds);
			}
		}

		_x_xx_x_xx____xxx_x_x_x currentAction;
		public _x_xx_x_xx____xxx_x_x_x _x__x_x_x___xxxx_x_xxxx { get { return currentAction; } set { _x__xx__x____xx___x___(value); } }

		_x_xx_x_xx____xxx_x_x_x overrideAction;
		/// <summary>
		/// A non-null override wins, and clearing it with null falls back to the current action.
		/// </summary>
		public _x_xx_x_xx____xxx_x_x_x _x_xxxx__x_xxxx___xxx { get { return overrideAction ?? currentAction; } set { overrideAction = value; } }
		public bool ____x___xxxx__x____x_xx { get; set; }

		public void ____xxx__x_x_xx______x__(_x_xx_x_xx____xxx_x_x_x action) // Add Action Normal
		{
			actionBar.__xx__xx_xx__xxx_xxxxx_(action);
			if(currentAction == null) _x__xx__x____xx___x___(action);
		}
		public _x_xx_x_xx____xxx_x_x_x __x_x_xxx_x_x_x______xx_(string title, Widget content, __x____x___x_xxxx_x__x kind) // Add Parameter
		{
			var action = new _x_xx_x_xx____xxx_x_x_x(title, actionBar, content, kind);
			actionBar.__xx__xx_xx__xxx_xxxxx_(action);
			if(currentAction == null) _x__xx__x____xx___x___(action);
			return action;
		}
		public void _x__xxxxxx____x__xx_xx(object sender, EventArgs args) // Close
		{
			// Handlers get null event args.
			if(___xx_xxxx_x__x_x_____ != null) ___xx_xxxx_x__x_x_____(this, null);
		}
		/// <summary>
		/// Removes an action. If it is current, the next action from the bar is selected first.
		/// With no next action, the code switches to a default action from the owner window, or
		/// closes the window when keepWindow is true or no default is allowed. Removal and Dispose
		/// come after the switch, so the disposed widget is no longer the current child. The window
		/// closes last.
		/// </summary>
		public void __xxxxx____xx______xxx(_x_xx_x_xx____xxx_x_x_x action, bool keepWindow)
		{
			_x_xx_x_xx____xxx_x_x_x nextAction = null;
			// An action with zero opacity gets no successor, so if it is current it always takes
			// the default-or-close path.
			if(action.Opacity != 0)
				nextAction = actionBar.__xxxxxxxx______xxx_xx_x(action);

			var closeWindow = false;
			if(currentAction == action)
			{
				if(nextAction == null)
				{
					if(CanReplaceWithDefault(action))
					{
						if(!keepWindow)
							_x__xx__x____xx___x___(ownerWindow._xxx____xx_x_xx_x_xx___x(_xxxxx_____x_xxxx___x._x____xx___x______x_____, false));
						else closeWindow = true;
					}
					else closeWindow = true;
				}
				else
					_x__xx__x____xx___x___(nextAction);
			}

			actionBar._xx_xx_x___x_x_x_xx__(action);
			action.Dispose();

			if(closeWindow)
				ownerWindow.Close();
		}
		/// <summary>
		/// The action's panel member must be of the panel type here, because the explicit cast
		/// throws for any other type.
		/// </summary>
		bool CanReplaceWithDefault(_x_xx_x_xx____xxx_x_x_x action)
		{
			return ((__xxx__xx_x_x___xxx__xx_)action.__x_xxx___xx___x__x_xx_x).____x___x___xxxxx_xxxxx;
		}
		public void _x_x__xxx__xx_xxxx_xx_x_(_x_xx_x_xx____xxx_x_x_x action) // Delete Action
		{
			// The next action is looked up before the action leaves the bar.
			var nextAction = actionBar.__xxxxxxxx______xxx_xx_x(action);
			actionBar._x__xxx__xx_xx_xx_____x_(action, false);
			// The neighbour is selected without moving focus into its content.
			if(nextAction != null)
				_x__xx__x____xx___x___(nextAction, false);
		}
		public void ___xxxx_x_x_xxx__xxxx__x(_x_xx_x_xx____xxx_x_x_x action) // Edit Action
		{
			// Handlers get the action before it is closed and disposed, and the window is not
			// kept, so the default-or-close rules apply.
			if(_x___xx__xxxxxx__xx_xxx_ != null) _x___xx__xxxxxx__xx_xxx_(this, new ________x__x_xxxx_xx__xx(action));
			__xxxxx____xx______xxx(action, false);
		}
		/// <summary>
		/// Swaps the shown action. Any open shared popup is closed and cleared first. The previous
		/// widget is unflagged, removed and hidden, and the new one is flagged, shown and added. On
		/// Windows, certain panel widgets stay hidden during layout and are shown again at the end.
		/// Focus, a shared value copied from the panel, and both panels' refresh calls follow the
		/// layout.
		/// </summary>
		public void _x__xx__x____xx___x___(_x_xx_x_xx____xxx_x_x_x action, bool focusContent = true) // Set CurrentAction
		{
			// Reselecting the current action does nothing, not even closing the popup.
			if(currentAction == action) return; // already

			if(_xxxxx_____x_xxxx___x.__xxx_x____x__x_xxx_x__x != null)
			{
				_xxxxx_____x_xxxx___x.__xxx_x____x__x_xxx_x__x.Close();
				_xxxxx_____x_xxxx___x.__xxx_x____x__x_xxx_x__x = null;
			}

			_x_xx_x_xx____xxx_x_x_x previous = null;
			if(currentAction != null)
			{
				previous = currentAction;
				previous.__xxxxxxxx_xx_x_x__x_ = false;
				RemoveChild(previous.___xx____x____xxx__x_xx_);
				previous.___xx____x____xxx__x_xx_.Visible = false;
			}

			currentAction = action;
			currentAction.__xxxxxxxx_xx_x_x__x_ = true;
			currentAction.___xx____x____xxx__x_xx_.Visible = true;

			var panel = currentAction.__x_xxx___xx___x__x_xx_x as __xxx__xx_x_x___xxx__xx_;
			var hiddenWidgets = new List<Widget>();
			// This hiding happens only on Windows and only for panel-typed content. Otherwise the
			// list stays empty and both loops do nothing.
			if (WelreLio.Common.ClientInfo.IsWindows && panel != null)
			{
				if (panel._xx_xx__xx_x__xxxx_x_xx != null)
				{
					hiddenWidgets.Add(panel._xx_xx__xx_x__xxxx_x_xx._xx_x____x_x_x_____xx);
					hiddenWidgets.Add(panel._xx_xx__xx_x__xxxx_x_xx.__x___x_xx_xxx__xxx_);
					hiddenWidgets.Add(panel._xx_xx__xx_x__xxxx_x_xx._xxx_xxxxx___xx_____x_x_);
				}
				if (panel.____x_xx_xx______x___ != null)
					hiddenWidgets.Add(panel.____x_xx_xx______x___._xxx____x______x_xxxxx__);
				if (panel._xx__x_xxx_x_xxxx_xxx_xx != null)
					hiddenWidgets.Add(panel._xx__x_xxx_x_xxxx_xxx_xx._xx__x_xx____xx_____x__.__xx_______x__xx__xxx___);
			}

			foreach (Widget widget in hiddenWidgets)
			{
				widget.Visible = false;
			}
			AddChild(currentAction.___xx____x____xxx__x_xx_);

			______x__x___xxxxx___xx();
			if(panel != null)
			{
				if (focusContent)
				{
					// On Windows, focus is set now and again after 10 ms. Returning false makes
					// the timeout run only once.
					if (WelreLio.Common.ClientInfo.IsWindows && panel != null)
						Xwt.Application.TimeoutInvoke(10, () =>
						{
							LocateMainInteractable(panel);
							return false;
						});

					LocateMainInteractable(panel);
				}

				// The shared value is updated, and a redraw queued on the parent window, only when
				// the panel's value differs.
				if (!panel.__xx__xxx___xx_x__xxx.Equals(_xxxxx_____x_xxxx___x._x____xx___x______x_____))
				{
					_xxxxx_____x_xxxx___x._x____xx___x______x_____ = panel.__xx__xxx___xx_x__xxx;
					((__x_xx_x_____xx_x_xxxx_x)ParentWindow)._x_x_x_x__x_xxxx___xx___.QueueDraw();
				}

			}

			__xxx_x__xx_x_x__xx_xx__.__x__x_xx_x_x______xx_(ParentWindow as __x_xx_x_____xx_x_xxxx_x);
			_x____xx_____xxx_xxxx_._xxx_xx__x____xxxx____();

			if (panel != null)
			{
				panel.___xx_x__xx_xxx__xx_x__();

				if (panel.____x_xx_xx______x___ != null)
					panel.____x_xx_xx______x___.__xx_xxx_____xxx__x____x.UpdateLayout();
				else if (panel._xx_xx__xx_x__xxxx_x_xx != null)
					panel._xx_xx__xx_x__xxxx_x_xx._xx__xxx__x_x___xxxxx__.UpdateLayout();
			}

			foreach (Widget widget in hiddenWidgets)
			{
				widget.Visible = true;
			}

			// The previous action's panel is also refreshed once the new one is in place.
			if(previous != null)
				(previous.__x_xxx___xx___x__x_xx_x as __xxx__xx_x_x___xxx__xx_).___xx_x__xx_xxx__xx_x__();

			___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__();
		}
		/// <summary>
		/// Focuses the first of three panel parts that is non-null, checked in a fixed order.
		/// </summary>
		private static void LocateMainInteractable(__xxx__xx_x_x___xxx__xx_ panel)
		{
			if (panel._xx_xx__xx_x__xxxx_x_xx != null)
				panel._xx_xx__xx_x__xxxx_x_xx._xx_x____x_x_x_____xx.SetFocus();
			else if (panel.____x_xx_xx______x___ != null)
				panel.____x_xx_xx______x___.__xx_xxx_____xxx__x____x.__xx_______x__xx__xxx___.SetFocus();
			else if (panel._xx__x_xxx_x_xxxx_xxx_xx != null)
				panel._xx__x_xxx_x_xxxx_xxx_xx._xx__x_xx____xx_____x__.__xx_______x__xx__xxx___.SetFocus();
		}
	}
}
