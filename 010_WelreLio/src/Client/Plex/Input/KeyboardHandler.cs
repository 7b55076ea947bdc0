/*
 * Keyboard navigation: KeyboardHandler keeps the forward and backward key state and a selection
 * index shared by its gestures, and each KeyGesture carries a step. A key state change sets the
 * matching flag and redraws the view only when the flag actually flips. Updates after the first
 * move the index by the step, clamp it at zero and ask the view to refresh the selection.
 */
using WelreLio.Core;

namespace WelreLio.Client.Plex.Input;

/// <summary>
///     Steps through the selection with the keyboard
/// </summary>
public class KeyboardHandler : InputHandler
{
    public bool ForwardPressed;
    public bool BackwardPressed;
    public int SelectedIndex;

    public KeyboardHandler(PlexView view) : base(view)
    {

    }

    public KeyGesture CreateGesture(int step)
    {
        return new(this, step);
    }
}

/// <summary>
///     Steps through the selection with the keyboard
/// </summary>
public class KeyGesture : Gesture
{
    private KeyboardHandler handler;

    public int Step;

    public KeyGesture(KeyboardHandler handler, int step)
    {
        this.handler = handler;
        this.Step = step;
    }

    public override bool Equals(object? other)
    {
        if (other == this) {
            return true;
        }

        if (other is not KeyGesture gesture) {
            return false;
        }
        // Gestures compare equal by step alone, so two gestures with the same step match whatever
        // handler they hold.
        if (gesture.Step != this.Step) {
            return false;
        }

        return true;
    }

    public override void OnKeyStateChanged(GestureEventArgs e)
    {
        // Step 1 drives the forward flag; any other step, such as -1, drives the backward flag.
        if ((e.Gesture as KeyGesture).Step == 1) {
            bool wasPressed = this.handler.ForwardPressed;
            this.handler.ForwardPressed = !e.IsEnd;
            if (wasPressed != this.handler.ForwardPressed) {
                this.handler.View.Invalidate();
            }
        } else {
            bool wasPressed = this.handler.BackwardPressed;
            this.handler.BackwardPressed = !e.IsEnd;
            if (wasPressed != this.handler.BackwardPressed) {
                this.handler.View.Invalidate();
            }
        }
    }

    public override void OnUpdate(GestureEventArgs e)
    {
        // Nothing moves on the first update, when the duration is zero.
        if (e.Duration > 0) {
            KeyGesture gesture = (KeyGesture)e.ActiveGesture;

            this.handler.View.BeginKeyboardNavigation();
            this.handler.SelectedIndex += gesture.Step;

            // Only the lower bound is clamped here: from 0 a step of -1 gives -1, which is reset
            // to 0.
            if (this.handler.SelectedIndex < 0) {
                this.handler.SelectedIndex = 0;
            }

            this.handler.View.UpdateSelection(true);
        }
    }
}
