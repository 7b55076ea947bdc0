/*
 * Coordinates a drag across the app through two static events. BeginDrag may first hide open
 * visual entities, depending on where the press landed, and then raises ThreadDragStarted and
 * records the start point. EndDrag raises ThreadDragEnteredLane with that recorded start and
 * resets it to −1, so it expects BeginDrag to have run first. Both events are raised with a null
 * sender.
 */
using System;
using System.Linq;
using Xwt;

namespace WelreLio.Desktop
{
	public class ThreadDragEventArgs : EventArgs
	{
		public double Width;
		public double Height;
		public int Index;
		public bool Handled;
		public ThreadDragEventArgs(double width, double height, int index)
		{
			Width = width;
			Height = height;
			Index = index;
			Handled = false;
		}
	}
	/// <summary>
	/// Adds the recorded drag start as x and y. Width and Height are set again here after the base
	/// constructor has already set them.
	/// </summary>
	public class ThreadDragLEventArgs : ThreadDragEventArgs
	{
		public double x;
		public double y;
		public ThreadDragLEventArgs(double width, double height, double startX, double startY, int index) : base(width, height, index)
		{
			Width = width;
			Height = height;
			x = startX;
			y = startY;
		}
	}

	public static class ThreadDrag
	{
		public static event EventHandler<ThreadDragEventArgs> ThreadDragStarted;
		public static event EventHandler<ThreadDragLEventArgs> ThreadDragEnteredLane;

		/// <summary>
		/// Every path raises ThreadDragStarted exactly once. A ThoughtView on top with a NoteView
		/// or LinkView beneath is hidden as a pair when the press is outside both. Otherwise, a
		/// pinned top entity is hidden when the press misses its bounds and every child area, and a
		/// hit on a child area starts the drag without hiding anything.
		/// </summary>
		public static void BeginDrag(Point position, bool checkEntities)
		{
			if (checkEntities == true)
			{
				if (VisualEntity.IsShown == true)
				{
					var entities = VisualEntity.GetOpenEntities();

					if (entities.Count >= 2)
					{
						var first = entities[0];
						var second = entities[1];
						if (second is NoteView || second is LinkView)
						{
							if (first is ThoughtView)
							{
								if (first.Bounds.Contains(position) == false)
								{
									if (second.Bounds.Contains(position) == false)
									{
										first.SetVisible(false);
										second.SetVisible(false);
										RaiseStarted(position);
										return;
									}
								}
							}
						}
					}

					if (entities.Count > 0)
					{
						var top = entities[0];
						if (top.Bounds.Contains(position) == false && top.IsPinned == true)
						{
							foreach (var area in top.ChildBounds)
							{
								if (area.Contains(position) == true)
								{
									RaiseStarted(position);
									return;
								}
							}

							top.SetVisible(false);

							if (Shell.ThreadPanel != null)
							{
								Shell.ThreadPanel.Invalidate();
							}
						}
					}
				}
			}

			RaiseStarted(position);
		}
		private static void RaiseStarted(Point position)
		{
			startX = position.X;
			startY = position.Y;

			// Fire event
			if (ThreadDragStarted != null)
			{
				// The position's X and Y are passed into the Width and Height parameters, and the
				// index is always 0.
				var args = new ThreadDragEventArgs(position.X, position.Y, 0);
				ThreadDragStarted(null, args);
			}
		}

		/// <summary>
		/// −1 marks that no drag start has been recorded.
		/// </summary>
		private static double startX = -1;
		private static double startY = -1;
		/// <summary>
		/// The dropped flag is ignored.
		/// </summary>
		public static void EndDrag(Point position, bool dropped)
		{
			RaiseEnteredLane(position);
		}

		private static void RaiseEnteredLane(Point position)
		{
			if (ThreadDragEnteredLane != null)
			{
				var args = new ThreadDragLEventArgs(position.X, position.Y, startX, startY, 0);
				ThreadDragEnteredLane(null, args);
			}
			// Reset after raising, so a second EndDrag reports −1 as the start.
			startX = -1;
			startY = -1;
		}

		public static bool SuppressEntityView(ButtonEventArgs args)
		{
			// Right button opens context menu, don't show VisualEntity
			if (args.Button == PointerButton.Right)
			{
				return true;
			}

			// A Control-left click suppresses the view only when the ModifierClickSelects
			// preference is on.
			if (WelreLio.Desktop.Preferences.Instance.ModifierClickSelects == true)
			{
				if (args.Button == PointerButton.Left)
				{
					if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control) == true)
					{
						return true;  // Don't show VisualEntity
					}
				}
			}

			return false;
		}
	}
}
