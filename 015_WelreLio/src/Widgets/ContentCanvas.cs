/*
 * Hosts at most one child widget and hands all painting to a routine supplied at construction.
 * Setting Content swaps the child and places it with CanvasLayout.PlaceChild against the canvas
 * Bounds. The BoundsChanged handler repeats that placement each time the canvas bounds change.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
#nullable enable
public class ContentCanvas : Canvas
{
    public Widget? Content
    {
        get { return content; }
        set
        {
            // The old child is removed before the new one is added, so the canvas never holds two
            // content widgets at once.
            if (content != null)
                RemoveChild(content);
            content = value;
            if (content != null)
                AddChild(content);
            LayoutContent();
        }
    }
    
    protected override void OnDraw(Context context, Rectangle dirtyRect)
    {
        // With no routine nothing is drawn; the routine gets the canvas's own Bounds along with
        // the dirty area.
        if (drawRoutine == null)
            return;
        drawRoutine(context, dirtyRect, Bounds);
    }
    
    private void LayoutContent()
    {
        // Null content, or content that is not attached, is skipped.
        if (content != null && Children.Contains(content))
            CanvasLayout.PlaceChild(this, content, Bounds);
    }
    
    private Widget? content;
    
    private DrawRoutine drawRoutine;
    
    public delegate void DrawRoutine(Context context, Rectangle dirtyRect, Rectangle bounds);
    
    public ContentCanvas(DrawRoutine routine)
    {
        drawRoutine = routine;
        BoundsChanged += (object sender, EventArgs e) =>
        {
            LayoutContent();
            return;
        };
    }
}
}
#nullable disable
