/*
 * Turns mouse gestures on the view's hovered item into view actions, keeping working state in the
 * shared MouseHandler. Pans over thought items start scaled momentum. Updates reset or settle the
 * camera on release, push momentum and drag a divider to change the layout ratio. Taps activate
 * the hovered item, and drags select the thoughts inside a world-space rectangle when they end.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Plex.Items;
using WelreLio.Core;
using WelreLio.Model.Entities;

namespace WelreLio.Client.Plex.Input;

/// <summary>
///   Mouse gesture on the currently hovered item
/// </summary>
public class MouseGesture : Gesture
{
    private MouseHandler handler;
    public const double DoubleTapInterval = 0.4;

    /// <summary>
    /// Static, so every MouseGesture instance shares one last-end time.
    /// </summary>
    private static DateTime lastEnd = DateTime.MinValue;

    public MouseGesture(MouseHandler handler)
    {
        this.handler = handler;
    }

    public override bool Equals(object? other)
    {
        if (other == this) {
            return true;
        }

        // Any two MouseGesture instances compare equal.
        if (other is not MouseGesture) {
            return false;
        }

        return true;
    }

    public override void OnPan(GestureEventArgs e)
    {
        bool isStart = e.Duration <= 0;

        if (this.handler.View.HoveredItem is null
            || (this.handler.View.HoveredItem is not ThoughtItem
                && this.handler.View.HoveredItem is not ThoughtContainerItem
            )
        ) {
            return;
        }

        if (isStart) {
            this.handler.PanStart = this.handler.View.HoveredItem.Position;
        }

        float damping = 0.9975f;

        // Momentum starts from the pan location scaled by four: (10, -5) becomes (40, -20).
        this.handler.MomentumEnd = DateTime.UtcNow + TimeSpan.FromSeconds(0.25);
        this.handler.View.StartMomentum(new PointF(
            e.Location.X * 4f, e.Location.Y * 4f
        ), damping);
    }

    public override void OnUpdate(GestureEventArgs e)
    {
        if (e.IsEnd) {
            // Ends 0.3 s apart reset the camera, while slower ones only settle it; the time is
            // stored after the check.
            if ((e.Timestamp - lastEnd).TotalSeconds < DoubleTapInterval) {
                this.handler.View.Camera.Reset();
            } else {
                this.handler.View.Camera.Settle();
            }
            lastEnd = e.Timestamp;
        }
        // While the view animates, only pinned items keep handling updates; an ending gesture
        // still clears the divider drag.
        if (this.handler.View.HoveredItem is not PinnedItem && this.handler.View.IsAnimating) {
            if (e.IsEnd) {
                this.handler.DividerStart = -1;
            }
            return;
        }

        bool isStart = e.Duration <= 0;

        if (this.handler.View.HoveredItem is not null) {
            if (this.handler.View.HoveredItem is ThoughtItem
                || this.handler.View.HoveredItem is ThoughtContainerItem
                || this.handler.View.HoveredItem is PinnedItem
                ) {
                if (isStart) {
                    this.handler.PanStart = this.handler.View.HoveredItem.Position;
                }

                float damping = 0.9975f;

                this.handler.View.StartMomentum(e.Velocity, damping);
            }
        }

        if (this.handler.View.HoveredItem is DividerItem) {
            if (e.IsCancelled) {
                return;
            }

            // The grab point is stored as a fraction of view height, with the divider's ratio or
            // 0.5.
            if (isStart) {
                this.handler.DividerStart = e.Location.Y / this.handler.View.ViewSize.Height;
                this.handler.DividerRatio = this.handler.View.HoveredItem?.LayoutRatio ?? 0.5f;
            }


            if (this.handler.DividerStart >= 0) {
                // Start ratio 0.5, grab at 0.40 and now at 0.55 gives 0.65; with no movement the
                // hover is cleared and the layout committed.
                float offset = e.Location.Y / this.handler.View.ViewSize.Height - this.handler.DividerStart;
                if (offset != 0) {
                    this.handler.View.Layout.ActiveThoughtRatio = this.handler.DividerRatio + offset;
                    this.handler.View.UpdateLayout(true);
                } else {
                    this.handler.View.SetHoveredItem(null);
                    this.handler.View.CommitLayout();
                }
            }
        }
        // -1 means no divider drag, so later updates skip the ratio code.
        if (e.IsEnd) {
            this.handler.DividerStart = -1;
        }
    }

    public override void OnTap(GestureEventArgs e)
    {
        if (e.IsEnd) {
            this.handler.View.ActivateHoveredItem();
        }
    }

    public override void OnDrag(GestureEventArgs e)
    {
        if (this.handler.View.HoveredItem is null) {
            return;
        }

        this.handler.SelectionRectangle = new RectangleF(
            e.StartLocation.X,
            e.StartLocation.Y,
            e.Location.X - e.StartLocation.X,
            e.Location.Y - e.StartLocation.Y
        );
        // The rectangle is built in screen coordinates, with width and height possibly negative,
        // then converted to world space.
        this.handler.SelectionRectangle = Geometry.ToWorld(this.handler.SelectionRectangle.Value, this.handler.View.Transform);
        if (e.Duration <= 0) {
            this.handler.View.ClearSelection();
        }
        this.handler.View.Invalidate();

        // After a cancel, the rectangle is dropped on each update and the flag is cleared only at
        // the drag's end.
        if (this.handler.SelectionCancelled) {
            this.handler.SelectionRectangle = null;
            if (e.IsEnd) {
                this.handler.SelectionCancelled = false;
            }
            return;
        }

        if (e.IsEnd) {
            // Selected ids follow the hovered item's sort order.
            Comparison<Entity> comparison = this.handler.View.HoveredItem.GetSortComparison();
            List<Entity> entities = this.handler.View.GetThoughtsInRectangle(this.handler.SelectionRectangle.Value);
            entities.Sort(comparison);
            this.handler.View.SelectThoughts(entities.Select(entity => ((Thought)entity).Id), false, true);
            this.handler.SelectionRectangle = null;
        }
    }
}
