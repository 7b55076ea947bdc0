/*
 * A resizable window that builds a viewer session from the given context, hosts one viewer on a
 * canvas and shows the given attachment, taking its title from the source. Each constructed window
 * is added to a static set, which FocusedWindow scans for the window that has focus. Closing the
 * window calls a method on the viewer and then one on the session, passing true.
 */
using System.Collections.Generic;
using Xwt;
using AttachmentSource = WelreLio.Core.Model.IAttachmentSource;
using BrainContext = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__;
using ViewerSession = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
  public class AttachmentWindow : Window {
    public readonly ViewerSession Session;

    public readonly _x_xxxx___x__xx__xxxxx_ Viewer;
    private Canvas contentCanvas;

    public AttachmentWindow(BrainContext brain, AttachmentSource source) {
      Session = _x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<ViewerSession>();
      Session._x__x_x_xxxxx___xx_xx_x_(brain);

      Viewer = new _x_xxxx___x__xx__xxxxx_(Session, ____xxx_xxx_xx____x_xx_x.___xxx__xx__x_xx_x______);
      BuildContent();
      
      ShowAttachment(source, false);

      openWindows.Add(this);
    }

    protected override void OnBoundsChanged(BoundsChangedEventArgs args) {
      base.OnBoundsChanged(args);
      // Keeps the viewer filling the whole content canvas whenever the window is resized.
      contentCanvas.SetChildBounds(Viewer, contentCanvas.Bounds);
    }

    private void BuildContent() {
      Width = 600;
      Height = 800;
      Padding = 0;
      Resizable = true;
      contentCanvas = new Canvas
      {
        BackgroundColor = __xxxxxxxxxxx_x___xx._xx__xxxx_xx__x_xxxx_
      };
      contentCanvas.AddChild(Viewer);
      Content = contentCanvas;
    }

    public void ShowAttachment(AttachmentSource source, bool refresh)
    {
      // The refresh flag is passed through; the constructor calls this with false.
      Viewer._x___x_x_x_x__xxx__xx(source, refresh, false);
      Title = source.____x______x___xx____x__;
    }

    protected override void OnClosed()
    {
      Viewer.__x_x_xxx_x____x_x__xx__();
      Session._xxxxxx_x_xx____xxx_x_(true);

      base.OnClosed();
    }

    public void CloseViewer()
    {
      Viewer.__x_x_xxx_x____x_x__xx__();
    }

    public static AttachmentWindow FocusedWindow
    {
      get {
        // HashSet order is unspecified, so if several windows report focus, which one is returned
        // is not defined. The result is null when none has focus.
        foreach (var window in openWindows) {
          if (window.HasFocus)
            return window;
        }
        return null;
      }
    }

    private static readonly HashSet<AttachmentWindow> openWindows = new HashSet<AttachmentWindow>();
  }
}
