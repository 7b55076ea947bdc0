/*
 * Shows one attachment in a resizable top-level window that has its own engine instance. The
 * constructor gets an engine from the service registry and opens it at the given location. It
 * wraps the engine in a standalone attachment view that fills a canvas, then shows the attachment
 * and records the window in a shared static set, which FocusedWindow searches. On close the view
 * is released before the engine is closed.
 */
using System.Collections.Generic;
using Xwt;
using WelreLio.Core.Attachments;
using WelreLio.Engine;

namespace WelreLio.Viewer;

public class AttachmentViewerWindow : Window
{
    public readonly IBrainEngine Engine;
    public readonly AttachmentView View;
    private Canvas _canvas;

    public AttachmentViewerWindow(BrainLocation location,
        IAttachmentSource attachmentSource)
    {
        Engine = ServiceRegistry.Instance.Create<IBrainEngine>();
        ((BrainEngine)Engine).Open(location, null, false);
        View = new AttachmentView(Engine, ViewerMode.Standalone);

        BuildLayout();
        ShowAttachment(attachmentSource, false);
        OpenWindows.Add(this);
    }

    protected override void OnBoundsChanged(BoundsChangedEventArgs args)
    {
        base.OnBoundsChanged(args);
        // Keeps the view filling the whole canvas each time the window is resized.
        CanvasLayout.SetChildBounds(_canvas, View,
            _canvas.Bounds);
    }

    private void BuildLayout()
    {
        Width = 600;
        Height = 800;
        Padding = 0;
        Resizable = true;

        _canvas = new Canvas
        {
            BackgroundColor = ThemeColors.Background
        };
        _canvas.AddChild(View);
        Content = _canvas;
    }

    public void ShowAttachment(IAttachmentSource attachmentSource, bool preserveState)
    {
        View.ShowAttachment(attachmentSource, preserveState, false);
        Title = attachmentSource.DisplayName;
    }

    protected override void OnClosed()
    {
        View.Release();
        ((BrainEngine)Engine).Close(true);
        base.OnClosed();
    }

    public void ReleaseView()
    {
        View.Release();
    }


    /// <summary>
    /// This set is shared by all windows; each constructor adds its own window to it.
    /// </summary>
    private static HashSet<AttachmentViewerWindow> OpenWindows = new();

    public static AttachmentViewerWindow FocusedWindow
    {
        get
        {
            // Returns the first registered window that reports focus, or null if none does; a
            // HashSet has no defined order.
            foreach (var window in OpenWindows)
                if (window.HasFocus)
                    return window;

            return null;
        }
    }
}
