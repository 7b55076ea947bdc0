/*
 * Base for the app's fixed-size dialogs: a subclass sets Content and may add buttons through
 * SetButtons or AddAcceptButton, then calls RunModal or ShowModeless. Both entry points run
 * Prepare, which wraps the content in a button row if any buttons exist, restores a minimized
 * parent, centers the window and calls OnBeforeShow. A button click stores its label in result and
 * closes the window. OnClosed and Dispose then release the modal hold recorded in isModal and free
 * resources through App.Dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Dialogs;

public class DialogBase : BaseWindow
{
    private static readonly ILogger logger = LogManager.GetLogger(Decode("", "p\u0018Ýã\u0008É"));

    /// <summary>
    /// Set only while a RunModal call owns the modal hold; OnClosed and Dispose check it so the
    /// hold is released once and then cleared.
    /// </summary>
    private bool isModal;

    /// <summary>
    /// Smallest width MatchWidths gives any button, even when every preferred width is narrower.
    /// </summary>
    private const double MinButtonWidth = 75.0;

    /// <summary>
    /// Widget actually installed as the window content, either the content alone or a VBox holding
    /// content plus the button row.
    /// </summary>
    private Widget rootWidget;

    private Widget content;

    /// <summary>
    /// Label of the button that closed the dialog; RunModal returns it, so it stays at its prior
    /// value when the window is closed any other way.
    /// </summary>
    protected string result;

    protected Button primaryButton;

    protected Action acceptAction;

    protected Button extraButton;

    protected List<Button> buttons = new List<Button>();

    protected List<Button> leftButtons = new List<Button>();

    /// <summary>
    /// Every dialog registers with App.Dialogs, stays out of the taskbar, cannot be resized and
    /// closes itself when the close action fires.
    /// </summary>
    public DialogBase()
    {
        App.Dialogs.Register(this);
        ShowInTaskbar = false;
        Resizable = false;
        CloseAction = delegate
        {
            Close();
        };
    }

    /// <summary>
    /// XORs each character at index i with (c + 7·i) % 255, where c is the sum of the first four
    /// key characters truncated to a char; empty text yields an empty string.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }
        return new string(array);
    }

    /// <summary>
    /// Returns null without showing anything while another blocking dialog is open; otherwise
    /// blocks until close and returns result.
    /// </summary>
    public string RunModal(Window parent)
    {
        if (GetBlockingDialog() != null)
        {
            return null;
        }
        Prepare(parent);
        isModal = true;
        // An ownerless modal dialog is the only window the user can reach, so it is put back in
        // the taskbar.
        if (parent == null)
        {
            ShowInTaskbar = true;
        }
        App.Dialogs.RunModal(this, parent);
        return result;
    }

    public void ShowModeless(Window parent)
    {
        if (GetBlockingDialog() != null)
        {
            return;
        }
        Prepare(parent);
        isModal = false;
        // The parent's content widget, not the window, is passed to App.Dialogs.Show; a null
        // parent passes null.
        App.Dialogs.Show(this, parent == null ? null : parent.Content);
    }

    /// <summary>
    /// Layout must be built before PositionWindow, because CenterOnParent measures the installed
    /// content's preferred size.
    /// </summary>
    private void Prepare(Window parent)
    {
        BuildLayout();
        if (App.Dialogs.IsMinimized(parent))
        {
            App.Dialogs.Restore(parent);
        }
        PositionWindow(parent);
        OnBeforeShow();
    }

    private void BuildLayout()
    {
        // Without any buttons the content is used directly, as ExportBrainDialog does since it
        // packs its own buttons.
        if (primaryButton != null || buttons.Count > 0)
        {
            rootWidget = new VBox();
            Box rootBox = (Box)rootWidget;
            rootBox.PackStart(content, true);
            HBox buttonRow = new HBox();
            buttonRow.ExpandHorizontal = true;
            HBox rightBox = new HBox
            {
                HorizontalPlacement = WidgetPlacement.End
            };
            rightBox.Margin = 5.0;
            HBox leftBox = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Start
            };
            leftBox.Margin = 5.0;
            buttonRow.PackStart(leftBox);
            // An expanding empty box between the left and right groups pushes them to opposite
            // edges of the row.
            buttonRow.PackStart(new HBox(), true);
            buttonRow.PackStart(rightBox);
            rootBox.PackStart(buttonRow);
            MatchWidths(buttons.Concat(new List<Button> { primaryButton }));
            // Primary button goes first on Windows and last on Mac; on any other platform it is
            // not packed into the row.
            if (PlatformInfo.IsWindows)
            {
                rightBox.PackStart(primaryButton);
            }
            foreach (Button item in buttons)
            {
                rightBox.PackStart(item);
            }
            if (PlatformInfo.IsMac)
            {
                rightBox.PackStart(primaryButton);
            }
            foreach (Button item2 in leftButtons)
            {
                leftBox.PackStart(item2);
            }
        }
        else
        {
            rootWidget = content;
        }
        base.Content = rootWidget;
    }

    /// <summary>
    /// Subclasses may override to place the window elsewhere; the default centers it.
    /// </summary>
    protected virtual void PositionWindow(Window parent)
    {
        CenterOnParent(parent);
    }

    protected void CenterOnParent(Window parent)
    {
        Point center;
        Screen screen;
        if (parent != null)
        {
            center = parent.ScreenBounds.Center;
            screen = parent.Screen;
        }
        else
        {
            center = Xwt.Desktop.PrimaryScreen.VisibleBounds.Center;
            screen = Xwt.Desktop.PrimaryScreen;
        }
        Point location;
        location = default(Point);
        Size preferredSize = Content.Surface.GetPreferredSize(false);
        // Uses the larger of preferred and current size, so with center (500,400), preferred
        // 300×200 and Width/Height 250: X = 500 − 150 = 350, Y = 400 − 125 = 275.
        location.X = center.X - Math.Max(preferredSize.Width, Width) / 2.0;
        location.Y = center.Y - Math.Max(preferredSize.Height, Height) / 2.0;
        Location = location;
        // Screen clamping runs only for a visible window with a parent; the primary-screen
        // fallback is never clamped.
        if (parent != null && Visible)
        {
            EnsureOnScreen(screen);
        }
    }

    /// <summary>
    /// Hides the base Content: the setter only stores the widget, and BuildLayout installs it on
    /// the window later.
    /// </summary>
    public Widget Content
    {
        get
        {
            return content;
        }
        set
        {
            content = value;
        }
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        if (isModal)
        {
            // Released before ReleaseResources and Dispose so the modal hold is gone before the
            // window is torn down.
            App.Dialogs.ReleaseModal(this);
            isModal = false;
        }
        ReleaseResources();
        Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        logger.Debug(LogFormatter.Format(Decode("\0\"!)\u000F\u0014\u0007\u001B\u001B£ÈãùöÈéÝÚ®¦·íþ", "Ô\u008Bwlöç\u0088a£") + GetType().Name, Array.Empty<object>()), 158);
        base.Dispose(disposing);
        if (isModal)
        {
            // Here the release goes through Application.Invoke, since Dispose may be reached
            // outside the normal close path.
            Application.Invoke(delegate
            {
                App.Dialogs.ReleaseModal(this);
            }, true);
            isModal = false;
        }
        ReleaseResources();
    }

    /// <summary>The default button that SetButtons made (dialogs enable it as their input becomes valid).</summary>
    public Button OkButton => primaryButton;

    /// <summary>Gap (called by LinkInputDialog, LinkDialog, MenuItemDialog ..., and declared in ButtonDialog's copies
    /// only): the default button and the others; the one chosen becomes the dialog's result and closes it. The same
    /// as WelreLio.Desktop.DialogBase's, which can use this one.</summary>
    public void SetButtons(string defaultLabel, params string[] otherLabels)
    {
        primaryButton = new Button(defaultLabel);
        // The button is marked default only on Windows or on Mac with OS major version 14 or
        // later.
        if (PlatformInfo.IsWindows || (PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14))
        {
            primaryButton.IsDefault = true;
        }
        // Accepting programmatically through acceptAction and clicking both set result to the
        // default label and close.
        acceptAction = () => OnButtonChosen(defaultLabel);
        primaryButton.Clicked += delegate { OnButtonChosen(defaultLabel); };
        foreach (string label in otherLabels)
        {
            Button button = new Button(label);
            // Each closure captures its own loop variable, so every button reports its own label.
            button.Clicked += delegate { OnButtonChosen(label); };
            buttons.Add(button);
        }
    }

    /// <summary>Gap (TextInputDialog, LinkChooserDialog, WorkspacePropertiesEditDialog): the default button under the name
    /// those input dialogs give it (the twin _xxx__xx_x_xx__xx___x_x/DialogBase.cs keeps it in a field named so), made by
    /// AddAcceptButton to run the dialog's own accept action; labelled as that folder's ButtonDialog.AddOkButton (listed out as
    /// a copy of Dialogs/DialogWindow.cs) labels it.</summary>
    protected Button AcceptButton => primaryButton;

    /// <summary>
    /// Unlike SetButtons, accepting runs the caller's action and neither sets result nor closes the
    /// dialog by itself.
    /// </summary>
    protected void AddAcceptButton(Action accept)
    {
        primaryButton = new Button(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("(\u0004\u000C\u000BéãºÔé", ">¶â\u0092å!\u008F"), 0, false));
        primaryButton.IsDefault = PlatformInfo.IsWindows || (PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14);
        primaryButton.Clicked += delegate { accept(); };
        acceptAction = accept;
    }

    /// <summary>Gives the buttons made so far one width (the layout shown places them).</summary>
    protected void FinalizeButtons() => MatchWidths(buttons.Concat(new[] { primaryButton }).Where(button => button != null));

    private void OnButtonChosen(string label)
    {
        result = label;
        Close();
    }

    /// <summary>
    /// Enumerates widgets twice, once for the widest preferred width and once to apply it:
    /// preferred widths 60 and 90 give both 90, widths 40 and 50 give both 75.
    /// </summary>
    public static void MatchWidths(IEnumerable<Widget> widgets)
    {
        double width = MinButtonWidth;
        foreach (Widget item in widgets)
        {
            width = Math.Max(item.Surface.GetPreferredSize(true).Width, width);
        }
        foreach (Widget item2 in widgets)
        {
            item2.WidthRequest = width;
        }
    }
}
