/*
 * Shows one attachment as a clickable, draggable row with an icon, a bold title, a detail line
 * and, when file details are on, size and date text on the right. UpdateAttachment fills the
 * cached texts and icon, and OnDraw paints them and records the title and detail hit rectangles.
 * OnButtonReleased then hit-tests against those rectangles, so a click can open something only
 * after a draw has run. Press, move and release handlers share the press state to tell a drag past
 * four units from a click. A static set of hovered rows makes sure the action buttons show on only
 * one row at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Data;
using static WelreLio.Platform;
using WelreLio.UI.Common.Actions;
using WelreLio.UI.Common.Commands;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.UI.Common
{
  /// <summary>
  /// Canvas row that owns its icon image and its action button children; DragStarted and DragEnded
  /// are public delegate fields that callers assign or combine directly.
  /// </summary>
  public class AttachmentListItem : Canvas
  {
    public AttachmentInfo Attachment;
    private bool _showFileDetails;
    private int _rowIndex;
    private bool _linksEnabled;
    /// <summary>
    /// Set when the last release opened the name or web link, so the next plain release on the same
    /// row does not open it again.
    /// </summary>
    private bool _lastClickOpened;
    /// <summary>
    /// Hit rectangles written by OnDraw from the measured text and read by OnButtonReleased.
    /// </summary>
    private Rectangle _nameBounds;
    private Rectangle _detailBounds;
    private Image _icon;
    private int _iconSize;
    private bool _mouseDown;
    /// <summary>
    /// True only for a single, non-context press; it gates button clicks and opening on release.
    /// </summary>
    private bool _clickPending;
    /// <summary>
    /// Press position in screen coordinates, compared with later moves to detect a drag.
    /// </summary>
    private Point _pressPosition;
    private string _title;
    private string _sizeText;
    private string _dateText;
    private string _detailText;
    public EventHandler<AttachmentEventArgs> DragStarted;
    public EventHandler<AttachmentEventArgs> DragEnded;
    private AttachmentSelectionInfoProvider _selectionProvider;
    private bool _isSelected;
    private bool _isDimmed;
    private AttachmentActionContext _actionContext;
    /// <summary>
    /// Captured once at construction and passed to CreateButtons; later changes to the context's
    /// IsActive are not picked up.
    /// </summary>
    private bool _actionContextActive;
    private const double ButtonMargin = 5.0;
    private const double ButtonSize = 24.0;
    /// <summary>
    /// Step from one button's left edge to the next, leaving 2.4 units between 24-unit buttons.
    /// </summary>
    private const double ButtonSpacing = 26.400000000000002;
    private List<AttachmentActionButton> _actionButtons;
    private bool _actionsVisible;
    /// <summary>
    /// Shared by all rows; membership doubles as the "actions shown" state that SetActionsVisible
    /// compares against.
    /// </summary>
    private static HashSet<AttachmentListItem> _hoveredItems = new HashSet<AttachmentListItem>();

    public bool IsDimmed
    {
      get
      {
        return this._isDimmed;
      }
      set
      {
        // Skipping equal values avoids needless redraws; the dimmed and selected setters both
        // follow this pattern.
        if (this._isDimmed == value)
          return;
        this._isDimmed = value;
        this.QueueDraw();
      }
    }

    public bool IsSelected
    {
      get
      {
        return this._isSelected;
      }
      set
      {
        if (value == this._isSelected)
          return;
        this._isSelected = value;
        this.QueueDraw();
      }
    }

    /// <summary>
    /// Also decides which texts UpdateAttachment shows, not only whether buttons exist.
    /// </summary>
    private bool HasActionContext
    {
      get
      {
        return this._actionContext != null;
      }
    }

    public AttachmentListItem(
      AttachmentInfo attachment,
      bool showFileDetails,
      int height,
      int rowIndex,
      bool linksEnabled,
      AttachmentSelectionInfoProvider selectionProvider,
      AttachmentActionContext actionContext)
    {
      this._showFileDetails = showFileDetails;
      // A null context counts as inactive.
      this._actionContextActive = actionContext != null && actionContext.IsActive;
      this._actionContext = actionContext;
      this._rowIndex = rowIndex;
      this._linksEnabled = linksEnabled;
      this._selectionProvider = selectionProvider;
      this.HeightRequest = (double) height;
      // Leaves a 3-unit margin above and below the icon, which OnDraw places at (3, 3); for
      // example height 40 gives a 34-unit icon.
      this._iconSize = (int) ((double) height - 6.0);
      // Runs after _iconSize and _showFileDetails are set because it reads both.
      this.UpdateAttachment(attachment);
      this.ButtonPressed += new EventHandler<ButtonEventArgs>(this.OnButtonPressed);
      this.ButtonReleased += new EventHandler<ButtonEventArgs>(this.OnButtonReleased);
      this.MouseMoved += new EventHandler<MouseMovedEventArgs>(this.OnMouseMoved);
      this.MouseEntered += new EventHandler(this.OnMouseEntered);
      this.MouseExited += new EventHandler(this.OnMouseExited);
      if (actionContext == null)
        return;
      this.CreateActionButtons(actionContext);
    }

    /// <summary>
    /// Shows or hides this row's buttons and updates the shared hover set so at most one row has
    /// them visible. Rows without buttons return at once and never enter the set.
    /// </summary>
    private void SetActionsVisible(bool visible)
    {
      if (this._actionButtons == null)
        return;
      if (_hoveredItems.Contains(this) == visible)
        return;
      if (visible)
      {
        // Iterates over a copy because each recursive hide call removes its item from the set.
        foreach (AttachmentListItem item in new List<AttachmentListItem>((IEnumerable<AttachmentListItem>) _hoveredItems))
          item.SetActionsVisible(false);
        _hoveredItems.Add(this);
      }
      else
        _hoveredItems.Remove(this);
      foreach (AttachmentActionButton button in this._actionButtons)
        ((Widget) button).Visible = visible;
      this._actionsVisible = visible;
      this.QueueDraw();
    }

    private void OnMouseEntered(object sender, EventArgs e)
    {
      this.SetActionsVisible(true);
    }

    private void OnMouseExited(
      object sender,
      EventArgs e)
    {
      this.SetActionsVisible(false);
    }

    private void CreateActionButtons(
      AttachmentActionContext actionContext)
    {
      // Buttons start hidden and become visible only through hover; OnBoundsChanged positions
      // them.
      this._actionButtons = AttachmentActionContext.CreateButtons(this.Attachment, actionContext, this._actionContextActive);
      foreach (AttachmentActionButton button in this._actionButtons)
      {
        this.AddChild((Widget) button);
        ((Widget) button).Visible = false;
      }
    }

    /// <summary>
    /// Swaps the shown attachment, disposing the previous icon, and rebuilds all cached texts
    /// before queuing a redraw; the texts are first cleared so none carry over from the old
    /// attachment.
    /// </summary>
    public void UpdateAttachment(
      AttachmentInfo attachment)
    {
      this.Attachment = attachment;
      if (this._icon != null)
        this._icon.Dispose();
      this._icon = AttachmentIcons.GetIcon(attachment, this._iconSize);
      this._title = attachment.Name;
      this._sizeText = "";
      this._dateText = "";
      this._detailText = "";
      if (attachment.Type == AttachmentConstants.AttachmentType.ExternalFile || attachment.Type == AttachmentConstants.AttachmentType.InternalFile)
      {
        // For a missing file the notice goes into the size slot when details are shown, otherwise
        // into the detail slot.
        if (!System.IO.File.Exists(attachment.Location))
        {
          if (this._showFileDetails)
            this._sizeText = Localization.GetText(DecodeString("", ""), 0, false);
          else
            this._detailText = Localization.GetText(DecodeString("ÊëæïÂÍÔ\u0096þ²¹µ¸\u008A\u0084\u0095\u0099\u008A(K}wGg_Cx*9=>", "#\u0016. ¥ò-óõ"), 0, false);
        }
        else if (this._showFileDetails)
        {
          FileInfo fileInfo = new FileInfo(attachment.Location);
          long length = fileInfo.Length;
          this._sizeText = AppHost.Services.Get<INativeClientUtilities>().FormatFileSize(length);
          // With an action context the date is left empty, which keeps the top-right area clear
          // for the buttons.
          if (!this.HasActionContext)
            this._dateText = DateFormatter.Format(fileInfo.LastWriteTime, false);
        }
      }
      if (attachment.Type == AttachmentConstants.AttachmentType.InternalFile || attachment.Type == AttachmentConstants.AttachmentType.InternalFolder)
      {
        this._detailText = Localization.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u0099«\u0092\u008C\u0097\u0093no\u007Fl1oC@^0'1;", "/X{¤QèE1àB\u00ADÄ"), 0, false);
        // With an action context the file size moves from the right column into the detail line,
        // and the right column is left empty.
        if (this.HasActionContext)
        {
          this._detailText = this._sizeText;
          this._sizeText = "";
        }
      }
      else if (attachment.Type == AttachmentConstants.AttachmentType.ExternalFile || attachment.Type == AttachmentConstants.AttachmentType.ExternalFolder)
      {
        // GetParent returns null for a root path, which leaves the detail line empty.
        DirectoryInfo parent = Directory.GetParent(attachment.Location);
        this._detailText = parent != null ? parent.FullName : "";
      }
      else if (attachment.Type == AttachmentConstants.AttachmentType.WebLink)
        this._detailText = attachment.Url;
      this.QueueDraw();
    }

    /// <summary>
    /// Once the pointer has moved more than 4 units from the press point while the button is down,
    /// starts a drag of either the whole selection or only this attachment.
    /// </summary>
    private void OnMouseMoved(
      object sender,
      MouseMovedEventArgs e)
    {
      if (!this._mouseDown)
        return;
      Point point = WidgetUtilities.ToScreenCoordinates((Widget) sender, e.Position);
      double dx = this._pressPosition.X - point.X;
      double dy = this._pressPosition.Y - point.Y;
      // Distance is Euclidean in screen units: a move of (3, 3) is about 4.24 and starts a drag,
      // while (2, 3) is about 3.61 and does not.
      if (Math.Sqrt(dx * dx + dy * dy) <= 4.0)
        return;
      if (this.DragStarted != null)
        this.DragStarted((object) this, new AttachmentEventArgs(this.Attachment));
      // Called by the drag helper when the drag finishes; it clears the pressed state and raises
      // DragEnded.
      Action onDragEnded = () => {
        this._mouseDown = false;
        if (this.DragEnded == null)
          return;
        this.DragEnded((object) this, new AttachmentEventArgs(this.Attachment));
      };

      if (this._selectionProvider != null)
      {
        List<AttachmentInfo> attachments = this._selectionProvider.GetSelectedAttachments();
        // Drags the whole selection only if this row is part of it; otherwise only this attachment
        // is dragged.
        if (attachments.Contains(this.Attachment))
        {
          DragDropHelper.StartDrag((Widget) sender, attachments, this._icon, onDragEnded);
        }
        else
        {
          DragDropHelper.StartDrag((Widget) sender, this.Attachment, this._icon, onDragEnded);
        }
      }
      else
      {
        DragDropHelper.StartDrag((Widget) sender, this.Attachment, this._icon, onDragEnded);
      }
    }

    /// <summary>
    /// Ends the press and releases pointer capture. A single non-context press then clicks any
    /// action button under the pointer and may open the title or web link.
    /// </summary>
    private void OnButtonReleased(
      object sender,
      ButtonEventArgs e)
    {
      this._mouseDown = false;
      AppHost.PointerCapture.Release(this);
      if (!this._clickPending)
        return;
      if (this._actionButtons != null)
      {
        foreach (AttachmentActionButton button in this._actionButtons)
        {
          // Child bounds are in this widget's coordinates, the same space as e.Position.
          if (this.GetChildBounds((Widget) button).Contains(e.Position))
            button.PerformClick();
        }
      }
      // Opening needs links enabled, an already selected row and no modifier keys. Because
      // _lastClickOpened alternates, repeated plain clicks open on every other release.
      if (this._linksEnabled && this._isSelected && (Keyboard.CurrentModifiers == ModifierKeys.None && !this._lastClickOpened))
      {
        if (this._nameBounds.Contains(e.Position))
        {
          CommandContext.Current.Attachment = this.Attachment;
          CommandManager.Get<OpenAttachmentCommand>().Execute(new CommandArgs(CommandSource.Mouse));
          this._lastClickOpened = true;
        }
        else
        {
          // The detail line opens a URL only for web links; for other types it shows a path or
          // status text.
          if (this._detailBounds.Contains(e.Position) && this.Attachment.Type == AttachmentConstants.AttachmentType.WebLink)
          {
            CommandContext.Current.Attachment = this.Attachment;
            CommandManager.Get<OpenUrlCommand>().Execute(new CommandArgs(CommandSource.Mouse));
            this._lastClickOpened = true;
          }
          else
            this._lastClickOpened = false;
        }
      }
      else
        this._lastClickOpened = false;
    }

    /// <summary>
    /// Marks the event handled and captures the pointer so release and move events reach this row
    /// even outside its bounds.
    /// </summary>
    private void OnButtonPressed(object sender, ButtonEventArgs e)
    {
      e.Handled = true;
      bool isContextClick = InputHelper.IsContextClick(e);
      this._pressPosition = WidgetUtilities.ToScreenCoordinates((Widget) sender, e.Position);
      this._mouseDown = true;
      AppHost.PointerCapture.Capture(this);
      this._clickPending = !isContextClick && e.MultiplePress == 1;
    }

    protected override void Dispose(bool disposing)
    {
      // Icon disposal is not in a disposing check, so it also runs on the finalizer path.
      base.Dispose(disposing);
      if (this._icon == null)
        return;
      this._icon.Dispose();
    }

    /// <summary>
    /// Lays the buttons out right to left from the top-right corner, each 24 units square and 5
    /// units below the top. For example width 300 with three buttons starts at 300 - 79.2 - 5 =
    /// 215.8, so they sit at 215.8, 242.2 and 268.6.
    /// </summary>
    protected override void OnBoundsChanged()
    {
      base.OnBoundsChanged();
      if (this._actionButtons == null)
        return;
      Rectangle bounds = this.Bounds;
      double x = bounds.Width - (double) this._actionButtons.Count * ButtonSpacing - 5.0;
      foreach (AttachmentActionButton button in this._actionButtons)
      {
        Rectangle rect = new Rectangle(x, 5.0, ButtonSize, ButtonSize);
        this.SetChildBounds((Widget) button, rect);
        x += ButtonSpacing;
      }
    }

    /// <summary>
    /// Paints background, icon, then two text rows. The first row holds the bold title and, with
    /// details on, the size on the right; the second holds the detail line and the date. It ends
    /// with a translucent panel behind visible action buttons.
    /// </summary>
    protected override void OnDraw(Context context, Rectangle dirtyRect)
    {
      // Dimming halves the opacity of background, text and icon together.
      double alpha = this._isDimmed ? 0.5 : 1.0;
      Color backgroundColor;
      Color textColor = Theme.TextColor;
      if (this.IsSelected)
      {
        backgroundColor = Theme.SelectionBackground;
        textColor = Theme.SelectionText;
      }
      else if (this._rowIndex % 2 == 0)
        backgroundColor = Theme.RowBackgroundEven;
      else
        backgroundColor = Theme.RowBackgroundOdd;
      if (alpha != 1.0)
      {
        textColor = WidgetUtilities.WithOpacity(textColor, alpha);
        backgroundColor = WidgetUtilities.WithOpacity(backgroundColor, alpha);
      }
      context.SetColor(backgroundColor);
      Rectangle rectangle = this.Bounds;
      // Insetting by 1 leaves a one-unit gap between adjacent rows.
      rectangle = rectangle.Inflate(-1.0, -1.0);
      context.Rectangle(rectangle);
      context.Fill();
      if (this._icon != null)
      {
        Rectangle bounds = this.Bounds;
        bounds.Left = 3.0;
        bounds.Width = (double) this._iconSize;
        bounds.Height = (double) this._iconSize;
        bounds.Top = 3.0;
        context.DrawImage(this._icon, bounds, alpha);
      }
      context.SetColor(textColor);
      Font font = this.Font.WithSize(12.0);
      Font boldFont = font.WithWeight(FontWeight.Bold);
      double textLeft = this.Bounds.Left + (double) this._iconSize + 10.0;
      double textRight = this.Bounds.Right - 5.0;
      TextLayout layout = new TextLayout();
      layout.Font = font;
      layout.Trimming = TextTrimming.Middle;
      // A fixed sample string is measured only to get the line height shared by both rows.
      layout.Text = DecodeString("\u008C", "¸\u0099\\&");
      Size size = layout.GetSize();
      double lineHeight = size.Height;
      layout.Height = lineHeight;
      double rightWidth = 0.0;
      int y = 2;
      if (this._showFileDetails)
      {
        layout.Font = font;
        layout.Text = this._sizeText;
        size = layout.GetSize();
        rightWidth = size.Width;
        layout.Width = rightWidth;
        context.DrawTextLayout(layout, textRight - rightWidth, (double) y);
      }
      else
        rightWidth = 0.0;
      layout.Font = boldFont;
      layout.Text = this._title;
      // The title gets whatever width the size text leaves, trimmed in the middle when too long.
      layout.Width = textRight - textLeft - rightWidth;
      context.DrawTextLayout(layout, textLeft, (double) y);
      layout.Font = font;
      size = layout.GetSize();
      this._nameBounds = new Rectangle(textLeft, (double) y, size.Width, lineHeight);
      // Second row starts below the first plus 2, truncated to an integer; line height 15.4 gives
      // 2 + 17 = 19.
      y += (int) (lineHeight + 2.0);
      if (this._showFileDetails)
      {
        layout.Text = this._dateText;
        size = layout.GetSize();
        rightWidth = size.Width;
        layout.Width = rightWidth;
        context.DrawTextLayout(layout, textRight - rightWidth, (double) y);
      }
      else
        rightWidth = 0.0;
      layout.Width = textRight - textLeft - rightWidth;
      layout.Text = this._detailText;
      context.DrawTextLayout(layout, textLeft, (double) y);
      size = layout.GetSize();
      this._detailBounds = new Rectangle(textLeft, (double) y, size.Width, lineHeight);
      if (!this._actionsVisible || this._actionButtons == null)
        return;
      // Panel covers the buttons plus 5 units each side, at 88 percent opacity, so text passing
      // under the buttons stays faint.
      context.SetColor(WidgetUtilities.WithOpacity(backgroundColor, 0.88));
      Rectangle inner = this.Bounds.Inflate(-2.0, -2.0);
      double width = (double) this._actionButtons.Count * ButtonSpacing + 10.0;
      Rectangle buttonArea = new Rectangle(inner.Right - width, inner.Top, width, inner.Height);
      context.Rectangle(buttonArea);
      context.Fill();
    }

    /// <summary>
    /// Derives a seed from the sum of the key's first four characters, then XORs each character
    /// with (seed + 7 * index) modulo 255. The key must hold at least four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = encoded.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }
}
