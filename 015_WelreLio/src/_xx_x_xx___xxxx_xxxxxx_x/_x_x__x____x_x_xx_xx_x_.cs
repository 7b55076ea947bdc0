/*
 * Builds and shows a dialog window on Xwt, either modally with a result string or without waiting
 * for it to close. Before either kind of show, PrepareToShow wraps the caller-set content in a
 * layout with a button row when end-side buttons exist, gives those buttons a common width, then
 * positions the window, centered on the owning window by default. The isModal flag records which
 * path was taken, so that closing or disposing makes the modal-ending call only once. Closing also
 * disposes the dialog.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using WelreLio._xxxxxx__xx__xx_xxxxxx;
  using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
  using Xwt;

  /// <summary>
  /// Base class for dialog windows.
  /// </summary>
  public class _x_x__x____x_x_xx_xx_x_ : _x__xxxx_x_____x__x_x_x_
  {
    /// <summary>
    /// True only between a modal run and the first OnClosed or Dispose that sees it; clearing it
    /// there keeps the modal-ending call from running twice.
    /// </summary>
    private bool isModal;

    /// <summary>
    /// Lower bound for the shared button width computed in the button-sizing method, even when
    /// every button prefers less.
    /// </summary>
    private const double MinimumButtonWidth = 75;

    private Widget rootWidget;
    private Widget contentWidget;

    protected string ___xx_xxx______xxx_xx_xx;
    protected Button _x__xx__xx___xx__xxxx_x_;
    protected Action ___xxx_x_xxx_x_x_x_xxxxx;
    protected Button sz;
    protected List<Button> __xx_xxxxx_x___xx__xxx = new List<Button>();
    protected List<Button> __xxx__xxx____xxx__x_xx = new List<Button>();

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="_x_x__x____x_x_xx_xx_x_"/> class.
    /// </summary>
    public _x_x__x____x_x_xx_xx_x_()
    {
      _x__x_x_xx____x____xx_xx.
        __xx_xxx_x_x__xx__xx_x_x.
        ___xx__x_xx__x_xxx____(this);

      this.ShowInTaskbar = false;
      this.Resizable = false;

      // The inherited action is set to close the window by default.
      this._xx_x__x_x_xxxxx__x_x_x =
        () => { this.Close(); };
    }

    /// <summary>
    /// <para>
    /// Runs the dialog modally.
    /// </para>
    /// </summary>
    /// <returns>
    /// The dialog's result, or <c>null</c> if the dialog was not shown.
    /// </returns>
    /// <param name='modalWindow'>
    /// The window the dialog belongs to, or <c>null</c>.
    /// </param>
    public string _x_xxxxxx_xxxx_x_x_x_x(
      Window modalWindow)
    {
      // When this check returns non-null, nothing is built or shown and the caller gets null.
      if (__x_xxx______xx___x_x_x_() != null) {
        return null;
      }

      // Content is built and the window placed before the modal flag is set and the window is
      // handed over to be shown.
      this.PrepareToShow(modalWindow);
      this.isModal = true;

      // An unowned dialog has nothing to sit behind in the taskbar, so it is listed there itself.
      if (modalWindow == null) {
        this.ShowInTaskbar = true;
      }

      _x__x_x_xx____x____xx_xx.
        __xx_xxx_x_x__xx__xx_x_x.
        __xx___x_x____xxxx_x__x(
          this,
          modalWindow);

      // The result string field is read only after the show call returns, so it holds whatever was
      // stored into it while the dialog was open.
      return this.___xx_xxx______xxx_xx_xx;
    }

    /// <summary>
    /// <para>
    /// Shows the dialog without waiting for it to close.
    /// </para>
    /// </summary>
    /// <param name='modalWindow'>
    /// The window the dialog belongs to, or <c>null</c>.
    /// </param>
    public void _xx__x_x_xx__xxx___x__x(
      Window modalWindow)
    {
      if (__x_xxx______xx___x_x_x_() != null) {
        return;
      }

      this.PrepareToShow(modalWindow);
      this.isModal = false;

      // Only the owner's content widget is passed on here, or null when there is no owner.
      _x__x_x_xx____x____xx_xx.
        __xx_xxx_x_x__xx__xx_x_x.
        __x____x_x_x___x_xx_x_x(
          this, 
          modalWindow == null ? 
          null : 
          modalWindow.Content);
    }

    private static string DecodeText(
      string text,
      string key)
    {
      // The seed is the char sum of the first four key characters, so a key shorter than four
      // throws IndexOutOfRangeException.
      var seed =
        (char)(
          key[0] +
          key[1] +
          key[2] +
          key[3]);

      var chars =
        text.ToCharArray();
      for (var index = 0;
           index < chars.Length;
           index++) {
        // Each character is XORed with (seed + index * 7) % 0xFF, so a character at index 2 uses
        // seed + 14 taken modulo 255; applying it twice with the same key gives back the input.
        chars[index] =
          (char)(chars[index] ^
                 (char)(
                   (seed +
                    index * 7) % 0xFF));
      }

      return new string(chars);
    }

    private void PrepareToShow(Window modalWindow)
    {
      this.BuildContent();

      if (
        _x__x_x_xx____x____xx_xx.
          __xx_xxx_x_x__xx__xx_x_x.
          __x____x__x_xxx_xxxx_x(modalWindow)) {

        _x__x_x_xx____x____xx_xx.
          __xx_xxx_x_x__xx__xx_x_x.
          __xx___xxx_x__xx_x___xx_(modalWindow);
      }

      this._x__x__xxx____xxxxxx_xx_(modalWindow);
      this._x___x__xxxxx___xx__();
    }

    private void BuildContent()
    {
      // Only the accept-style button field or the end-button list triggers the button row;
      // start-side buttons alone leave the content shown without a row.
      if (this._x__xx__xx___xx__xxxx_x_ != null ||
          this.__xx_xxxxx_x___xx__xxx.Count > 0) {
        this.rootWidget = new VBox();

        var rootBox =
          this.rootWidget as VBox;

        rootBox.
          PackStart(this.contentWidget, true);

        var buttonRow = new HBox
        {
          ExpandHorizontal = true,
        };

        var endButtons = new HBox
        {
          HorizontalPlacement = WidgetPlacement.End,
          Margin = 5,
        };

        var startButtons = new HBox
        {
          HorizontalPlacement = WidgetPlacement.Start,
          Margin = 5,
        };

        buttonRow.
          PackStart(startButtons);
        // An empty expanding box between the two groups pushes the start group left and the end
        // group right.
        buttonRow.
          PackStart(new HBox(), true);
        buttonRow.
          PackStart(endButtons);

        rootBox.
          PackStart(buttonRow);

        // Only the end-side buttons and the single button field share one width; start-side
        // buttons keep their own size.
        ___xxxx_x__x_x____xx_x(
          this.__xx_xxxxx_x___xx__xxx.Concat(new[] {
            this._x__xx__xx___xx__xxxx_x_,
          }));

        // These two static flags decide whether the single button goes before or after the
        // end-button list.
        if (___xx_x_x_x_x__xx____x__.
               _xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x) {
          endButtons.
            PackStart(this._x__xx__xx___xx__xxxx_x_);
        }

        foreach (var button in this.__xx_xxxxx_x___xx__xxx) {
          endButtons.PackStart(button);
        }

        if (___xx_x_x_x_x__xx____x__.
              _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x) {
          endButtons.
            PackStart(this._x__xx__xx___xx__xxxx_x_);
        }

        foreach (var button in this.__xxx__xxx____xxx__x_xx) {
          startButtons.PackStart(button);
        }
      }
      else {
        // Without buttons the content widget itself becomes the window content, with no wrapping
        // box.
        this.rootWidget = this.contentWidget;
      }

      base.Content = this.rootWidget;
    }

    /// <summary>
    /// Positions this dialog's window before it is shown.
    /// The default implementation centers this dialog
    /// relative to <paramref name="modalWindow"/>
    /// </summary>
    /// <param name="modalWindow">
    /// The window the dialog belongs to.
    /// </param>
    protected virtual void _x__x__xxx____xxxxxx_xx_(
      Window modalWindow)
    {
      this._xx___x_x_x___x_x_____xx(modalWindow);
    }

    /// <summary>
    /// Centers this dialog relative to <paramref name="window"/>
    /// </summary>
    /// <param name="window">
    /// </param>
    protected void _xx___x_x_x___x_x_____xx(
       Window window)
    {
      if (window != null) {
        
        var center = window.ScreenBounds.Center;
        var location = new Point();
        var preferredSize =
          this.Content.Surface.GetPreferredSize(false);

        // With an owner centered at X 500, a preferred width of 300 and a window width of 200, the
        // larger 300 is halved and X becomes 350.
        location.X = center.X -
          Math.Max(preferredSize.Width, this.Width) / 2;

        location.Y = center.Y -
          Math.Max(preferredSize.Height, this.Height) / 2;
        
        this.Location = location;

        this._xxx___x_xxxx_xx_xxx_xxx(window.Screen);
      }
    }

    /// <summary>
    /// Setting this only stores the widget; it reaches the window when BuildContent runs during a
    /// show, so changes after showing are not displayed.
    /// </summary>
    public Widget Content
    {
      get
      {
        return this.contentWidget;
      }
      set
      {
        this.contentWidget = value;
      }
    }

    protected override void OnClosed()
    {
      base.OnClosed();

      // The modal-ending call runs here and the flag is cleared, so the later Dispose does not
      // repeat it.
      if (this.isModal) {
        _x__x_x_xx____x____xx_xx.
          __xx_xxx_x_x__xx__xx_x_x.
          __xx_xx__xx_xxxxx__x___(this);
        this.isModal = false;
      }

      this.___xx_xxxx__x_xx____x();
      // Closing disposes the dialog, so the instance cannot be shown again afterwards.
      this.Dispose();
    }

    /// <summary>
    /// Releases all resources used by this <see cref="_x_x__x____x_x_xx_xx_x_"/> object.
    /// </summary>
    /// <param name="disposing">If set to <c>true</c> disposing.</param>
    protected override void Dispose(bool disposing)
    {
      // The logged message is a decoded prefix followed by the runtime type name of the dialog.
      Logger.
        ____xx_xxxx___xxxx_xxx(
          WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
            DecodeText(
              "TokWnBC_\u0016{#>?/\r\u0019^5\u000C" +
              (char)(168 - 65) +
              (char)(293 - 176) + (char)(244 - 151) +
              "$`&U" +
              (char)(135 - 19) +
              "\u0095ý" +
              " ",
              "¥\r\u0089]ÜhÆÎ\u009F2") +
            this.GetType().Name));

      base.Dispose(disposing);

      // When disposed while still modal, without passing through OnClosed first, the modal-ending
      // call is queued through Application.Invoke instead of being made directly.
      if (this.isModal) {
        Application.Invoke(
          () =>
            { _x__x_x_xx____x____xx_xx.
              __xx_xxx_x_x__xx__xx_x_x.
              __xx_xx__xx_xxxxx__x___(this);
            },
          true);
        this.isModal = false;
      }

      this.___xx_xxxx__x_xx____x();
    }

    public static void ___xxxx_x__x_x____xx_x(
      IEnumerable<Widget> widgets)
    {
      // Widths 60 and 90 give max(75, 60, 90) = 90, and every widget then requests 90; an empty
      // sequence changes nothing.
      var width = MinimumButtonWidth;

      foreach (var widget in widgets) {
        width =
          Math.Max(
            widget.Surface.GetPreferredSize(true).Width,
            width);
      }

      foreach (var widget in widgets) {
        widget.
          WidthRequest =
            width;
      }
    }

    /// <summary>
    /// The logger name is decoded once, when the type's static fields are initialized.
    /// </summary>
    private static readonly ILogger Logger =
      __x_xx__x_x____x____x_x_.
        GetLogger(
          DecodeText(
            "TokWnBC_\u0016{#>?/\r\u0019^5\u000CäåýÞÈÉÃÙÚ",
            "$`&U\u0091ý"));
  }
}
