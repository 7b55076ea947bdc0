/*
 * Provides the base window for dialogs shown modally or modelessly. Subclasses assign `Content`
 * and may set the OK, extra and left-side buttons. Before showing, `PreviewAndPrepareContent`
 * wraps the content in a frame with button rows when there are buttons, and then hands the result
 * to the real window. `RunModal` returns `_value` once the modal run ends. `_isShow` records a
 * modal run, so that closing or disposing calls `FinishBaseUnitsMarking` once and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DesktopApp;
using WelreLio.Common.Logging;
using WelreLio.Core;
using Xwt;
using Window = Xwt.Window;

namespace WelreLio.Dialogs
{

  public class ProgressDialogBase : BaseWindow
  {
    private static readonly ILogger Logger = LogManager.GetLogger( Text( "@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÉàøÉÉêÜÝ¯¥¶", "" ) );
    /// <summary>
    /// Set true only by `RunModal`. Whichever of `OnClosed` and `Dispose` sees it first finishes
    /// the marking and resets it.
    /// </summary>
    private bool _isShow;
    /// <summary>
    /// The minimum width given to dialog buttons by `PreviewAndSetUniformWidths`.
    /// </summary>
    private const double DefaultWidth = 75.0;

    private Widget _widgetFrame, _widgetContent;

    /// <summary>
    /// The result that `RunModal` returns. Subclasses fill it in before the dialog closes.
    /// </summary>
    protected string _value;

    protected Button _okButton;
    protected Action _actionOk;
    protected Button _cancelButton;
    protected List<Button> _addButtons = new List<Button>();
    protected List<Button> _moreButtons = new List<Button>();

    public ProgressDialogBase()
    {
      Marker.Register( this );

      ShowInTaskbar = false;
      Resizable = false;

      // The default action closes the window.
      DefaultAction = () => { Close(); };
    }

    public string RunModal( Window parent )
    {
      // A dialog that already has a parent window is not shown again, and `RunModal` returns null.
      if( GetParentWindow() != null )
      {
        return null;
      }

      PrepareAndShow( parent );

      _isShow = true;

      if( parent == null )
      {
        // A modal dialog without an owner window is given its own taskbar entry.
        ShowInTaskbar = true;
      }

      // `_value` is read only after this call returns.
      Marker.RunDialog( this, parent );

      return _value;
    }

    public void ShowModeless( Window parent )
    {
      if( GetParentWindow() != null )
      {
        return;
      }

      PrepareAndShow( parent );

      _isShow = false;

      Marker.StartBaseUnitsMarking( this, parent?.Content );
    }

    private void PrepareAndShow( Window parent )
    {
      PreviewAndPrepareContent();

      // Items of the parent are marked before the dialog is placed and shown.
      if( Marker.HasMarkedItems( parent ) )
      {
        Marker.MarkItems( parent );
      }

      SetParent( parent );

      ShowWindow();
    }

    private void PreviewAndPrepareContent()
    {
      // The frame is built only when there is an OK button or extra buttons. Otherwise the content
      // widget becomes the window content unchanged.
      if( _okButton != null || _addButtons.Count > 0 )
      {
        _widgetFrame = new VBox();
        var cont = _widgetFrame as VBox;
        cont.PackStart( _widgetContent, true );

        var buttonOuterHorizontalBox = new HBox { ExpandHorizontal = true };
        var buttonHorizontalBoxRight = new HBox { HorizontalPlacement = WidgetPlacement.End };
        buttonHorizontalBoxRight.Margin = 5;
        var buttonHorizontalBoxLeft = new HBox { HorizontalPlacement = WidgetPlacement.Start };
        buttonHorizontalBoxLeft.Margin = 5;
        buttonOuterHorizontalBox.PackStart( buttonHorizontalBoxLeft );
        buttonOuterHorizontalBox.PackStart( new HBox(), true );
        buttonOuterHorizontalBox.PackStart( buttonHorizontalBoxRight );
        cont.PackStart( buttonOuterHorizontalBox );

        // Set the width to 75dp or ideal width whichever is larger
        ProgressDialogBase.PreviewAndSetUniformWidths( _addButtons.Concat( new List<Button> { _okButton } ) );

        // Placement depends on the platform: OK goes before the extra buttons on platforms with
        // the primary action first, and after them on Gtk. `_moreButtons` go in the left box.
        if( Platform.PrimaryActionFirst )
        {
          buttonHorizontalBoxRight.PackStart( _okButton );
        }
        foreach( var button in _addButtons )
        {
          buttonHorizontalBoxRight.PackStart( button );
        }
        if( Platform.UsesGtk )
        {
          buttonHorizontalBoxRight.PackStart( _okButton );
        }
        foreach( var button in _moreButtons )
        {
          buttonHorizontalBoxLeft.PackStart( button );
        }
      }
      else
      {
        _widgetFrame = _widgetContent;
      }

      base.Content = _widgetFrame;
    }

    public static void PreviewAndSetUniformWidths( IEnumerable<Widget> widgets )
    {
      // Works in two passes over the widgets: the first finds the largest preferred width, at
      // least 75, and the second applies it. Widths of 60 and 90 both become 90, and widths that
      // are all 40 become 75.
      var idealWidth = DefaultWidth;
      foreach( var widget in widgets )
      {
        idealWidth = Math.Max( widget.Surface.GetPreferredSize( true ).Width, idealWidth );
      }
      foreach( var widget in widgets )
      {
        widget.WidthRequest = idealWidth;
      }
    }

    /// <summary>
    /// Hides the base `Content` and only stores the widget. The window shows it after
    /// `PreviewAndPrepareContent` assigns `base.Content`.
    /// </summary>
    public new Widget Content
    {
      get
      {
        return _widgetContent;
      }
      set
      {
        _widgetContent = value;
      }
    }

    protected override void OnClosed()
    {
      base.OnClosed();
      // Resetting the flag here keeps the later `Dispose` call from finishing the marking a second
      // time.
      if( this._isShow )
      {
        Marker.FinishBaseUnitsMarking( this );
        this._isShow = false;
      }

      FinishChildrenBaseUnitsLoading();
      // The dialog disposes itself once it is closed.
      this.Dispose();
    }

    protected override void Dispose( bool disposing )
    {
      Logger.Trace(
        LogMessage.Format( Text( "CgflLYXVXf\u000F&:\u000B\u00074\u001E\u001Féãô\u00A0\u0081", "dE³©Ã\u00A0Ô¬" ) + this.GetType().Name ),
        158
      );
      base.Dispose( disposing );

      if( this._isShow )
      {
        // The marking is finished through `Application.Invoke` rather than called directly, as
        // `OnClosed` does.
        Xwt.Application.Invoke( () =>
        {
          Marker.FinishBaseUnitsMarking( this );
        }, true );
        this._isShow = false;
      }

      FinishChildrenBaseUnitsLoading();
    }

    protected virtual void SetParent( Window parent )
    {
      this.CenterOnWindow( parent );
    }

    protected void CenterOnWindow( Window theOrigin )
    {
      Point point;
      Screen screen;
      if( theOrigin != null )
      {
        point = theOrigin.ScreenBounds.Center;
        screen = theOrigin.Screen;
      }
      else
      {
        point = Xwt.Desktop.PrimaryScreen.VisibleBounds.Center;
        screen = Xwt.Desktop.PrimaryScreen;
      }
      var newPoint = new Point();
      var contentSize = this.Content.Surface.GetPreferredSize( false );
      // Subtracts half of the larger of the preferred content size and the window size. A center X
      // of 800 with a width of 600 gives X 500.
      newPoint.X = point.X - Math.Max( contentSize.Width, this.Width ) / 2.0;
      newPoint.Y = point.Y - Math.Max( contentSize.Height, this.Height ) / 2.0;
      this.Location = newPoint;
      // The window moves to the origin's screen only when an origin window exists and this window
      // is already visible.
      if( theOrigin != null && this.Visible )
      {
        MoveToScreen( screen );
      }
    }

    private static string Text( string text, string key )
    {
      // Applies the same transform as the export dialog: an XOR with `(seed + i*7) % 255`, where
      // the seed is the sum of four key characters.
      var result = (char)(key[0] + key[1] + key[2] + key[3]);
      var buffer = text.ToCharArray();
      for( var i = 0; i < buffer.Length; i++ )
      {
        buffer[ i ] = (char)( buffer[ i ] ^ ( result + i * 7 ) % 255 );
      }
      return new string( buffer );
    }
  }
}
