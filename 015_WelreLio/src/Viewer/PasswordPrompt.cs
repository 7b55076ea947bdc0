/*
 * Shows an unlock screen for a password-protected file, with an optional hint, a password field,
 * an unlock button and a status label stacked and centred on a canvas. SetFile supplies the path
 * that TryUnlock later reads, and it loads the hint. Enter or the button passes the path and
 * password to ProtectedBrain.Unlock and clears the field. The result is then shown as the field's
 * placeholder text, and OpenStarted fires only for the in-progress result. Every user-visible
 * string goes through Decode before localisation.
 */
using Xwt;
using WelreLio.Viewer.Controls;
using WelreLio.Core;
using System;
using System.IO;
using Ixlerio.Text;
using Xwt.Drawing;
using Ixlerio.Layout;

namespace WelreLio.Viewer;

public class PasswordPrompt : Canvas
{
    private TextView _hintView;
    private PasswordField _passwordField;
    private Button _unlockButton;
    private Label _statusLabel;
    private FrameBox _hintFrame;
    private string _filePath;
    /// <summary>
    /// Set on each bounds change to the canvas width less 20 units per side, capped at _maxWidth;
    /// it stays zero until the first bounds change.
    /// </summary>
    private double _contentWidth;
    /// <summary>
    /// The 100 is replaced in the constructor by the hint layout's height, and later by
    /// OnHintHeightChanged.
    /// </summary>
    private double _hintHeight = 100;
    private double _maxWidth = 600;
    private double _buttonWidth = 100;
    public EventHandler OpenStarted;

    public PasswordPrompt()
    {
        _hintView =
            new(TextSize.XXXLarge, false, true, false);
        _hintView.Padding.Set(20, 20, 20, 20);
        // Subscribing here lets the hint frame grow or shrink whenever the hint text reflows.
        _hintView.Layout.HeightChanged +=
            OnHintHeightChanged;
        _hintHeight =
            _hintView.Layout.Height;

        _hintFrame =
            new FrameBox(_hintView)
            {
                BorderWidth = 1,
                BorderColor = ThemeColors.Border
            };

        AddChild(_hintFrame);


        _passwordField = new PasswordField
        {
            PlaceholderText =
                Localization.GetText(Decode("",
                    ""), 0, false)
        };
        _passwordField.KeyReleased += OnPasswordKeyReleased;
        AddChild(_passwordField);


        _unlockButton = new ActionButton(Localization
            .GetText(Decode("", "tv\nwëÞþVSà"), 0, false));
        _unlockButton.Clicked += OnUnlockClicked;
        AddChild(_unlockButton);


        _statusLabel = new WrappingLabel(
            Localization.GetText(Decode("",
                "\u0085ïÊý\u001Ag¥dF"), 0, false));
        _statusLabel.TextAlignment = Alignment.Center;
        _statusLabel.TextColor = ThemeColors.SecondaryText;
        AddChild(_statusLabel);


        LayoutChildren();
    }

    private static string Decode(string text, string seed)
    {
        // The key is the sum of the first four seed characters, so the seed needs at least four
        // characters.
        var key = (char)(seed[0] + seed[1] + seed[2] +
                         seed[3]);
        var chars = text.ToCharArray();
        for (var i = 0;
             i < chars.Length;
             i++)
            chars[i] =
                (char)(chars[i] ^ (key + i * 7) % 255);
        return new string(chars);
    }

    private void OnUnlockClicked(object sender, EventArgs e)
    {
        TryUnlock();
    }

    private void OnPasswordKeyReleased(object sender, KeyEventArgs e)
    {
        // Both Enter keys submit, and Escape only clears the field.
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            TryUnlock();
        else if (e.Key == Key.Escape)
            _passwordField.Password = "";
    }

    private void TryUnlock()
    {
        var unlockedPath = BrainPaths.GetUnlockedPath(_filePath);
        // The parent folder of the unlocked copy is created first so Unlock has somewhere to
        // write; CreateDirectory does nothing if the folder already exists.
        Directory.CreateDirectory(Directory.GetParent(unlockedPath).FullName);

        var result =
            ProtectedBrain.Unlock(_filePath,
                unlockedPath,
                _passwordField.Password);
        // The field is cleared after every attempt, whatever the result.
        _passwordField.Password = "";
        // The empty field makes the new placeholder visible, so it acts as the status message.
        if (result == ProtectedBrain.UnlockResult.InProgress)
        {
            _passwordField.PlaceholderText =
                Localization.GetText(Decode("",
                    "\u0083r>³ÛGM-Y\u0091ë"), 0, false);
            OpenStarted?.Invoke(this, EventArgs.Empty);
        }
        else if (result == ProtectedBrain.UnlockResult.WrongPassword)
        {
            _passwordField.PlaceholderText =
                Localization.GetText(Decode(
                    "uQ^*\"3u'\u0007\u0013\u0005\u0007õø½ÏÏÛÚÆÍ«¹¦¼\u0084¢\u0080\u0096\u008E}{fpOIxPN0#>6",
                    "-\u001C6±\"U"), 0, false);
        }
        else if (result == ProtectedBrain.UnlockResult.WrongFileFormat)
        {
            _passwordField.PlaceholderText =
                Localization.GetText(Decode("",
                    "\u0005\u0019|:µ"), 0, false);
        }
        else
        {
            _passwordField.PlaceholderText =
                Localization.GetText(Decode("",
                    "5î\u0010(¨Àð"), 0, false);
        }
    }

    public void FocusPassword()
    {
        _passwordField.SetFocus();
    }

    private void OnHintHeightChanged(object sender,
        HeightChangedEventArgs e)
    {
        // The extra 2 units match the frame's 1-unit border at top and bottom.
        _hintHeight = e.NewHeight + 2;
        LayoutChildren();
    }

    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        // For example, a 500-wide canvas gives 460 and a 1000-wide canvas gives 600.
        _contentWidth = Math.Min(Bounds.Width - 40, _maxWidth);
        LayoutChildren();
    }

    private void LayoutChildren()
    {
        var centerY = Bounds.Height / 2;
        var centerX = Bounds.Width / 2;
        double spacing = 40;
        // The hint frame is centred across the width and lifted 40 units above the vertical
        // centre; each later control starts spacing − 20, that is 20 units, below the bottom of
        // the one before.
        var bounds = new Rectangle(centerX - _contentWidth / 2,
            centerY - _hintHeight / 2 - spacing,
            _contentWidth,
            _hintHeight);

        CanvasLayout.SetChildBounds(this, _hintFrame, bounds);

        bounds.Top = bounds.Bottom + spacing - 20;
        bounds.Height = 20;
        CanvasLayout.SetChildBounds(this, _passwordField, bounds);

        bounds.Top = bounds.Bottom + spacing - 20;
        // Centres the fixed-width button inside the content column.
        bounds.Left =
            bounds.Left + bounds.Width / 2 - _buttonWidth / 2;
        bounds.Width = _buttonWidth;
        CanvasLayout.SetChildBounds(this, _unlockButton, bounds);

        bounds.Top = bounds.Bottom + spacing - 20;
        bounds.Left = centerX - _contentWidth / 2;
        bounds.Width = _contentWidth;
        // The label keeps its current height, taken from its window bounds.
        bounds.Height = _statusLabel.WindowBounds.Height;
        CanvasLayout.SetChildBounds(this, _statusLabel, bounds);
    }


    public void SetFile(string filePath)
    {
        _filePath = filePath;
        var hint =
            ProtectedBrain.GetHint(filePath);
        _hintView.Text = hint;

        // A blank or whitespace-only hint hides the frame.
        if (string.IsNullOrWhiteSpace(hint))
            _hintFrame.Visible = false;

        _passwordField.PlaceholderText =
            Localization.GetText(Decode(
                "ÑõÂÆÞß\u0091\u0083£·©\u009B\u0099\u0084Ù®g~glM[T",
                ""), 0, false);
    }

    public void Detach()
    {
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        Detach();
    }
}

/// <summary>
/// Holds an attachment's name, description, icon and identifier; the constructor only copies its
/// arguments into the fields.
/// </summary>
public class AttachmentInfo
{
    public string Name;
    public string Description;
    public Image Icon;
    public string Id;

    public AttachmentInfo(string name,
        string description,
        Image icon,
        string id)
    {
        Name = name;
        Description = description;
        Icon = icon;
        Id = id;
    }
}
