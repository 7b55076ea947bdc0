/*
 * Dialog that moves a note to one of the other two kinds among AloneNote, OptionalLink and
 * MandatoryLink, and hands the choice to the injected service. The constructor builds the controls
 * first. LoadNote then hides the button for the note's current kind and preselects another one.
 * SelectedKind reads the radio group on demand, and UpdateDescription rewrites the explanatory
 * label whenever the active button changes. The action registered through _x____x_xx_xxxx_xxx_xx
 * passes the chosen kind and the note's Id to the service, then disposes the dialog.
 */
using System;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.__x__x_xx____x______x_x_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x;

public class NoteKindDialog: _x__xxx___xxx_xx__x_x_
{
    #region Private Fields

    private int _dialogWidth = 400;
    /// <summary>
    /// Evaluated once per instance, because field initializers run before the constructor body.
    /// </summary>
    private string _dialogTitle = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("   ®⁂?»ª″", "Æsâ\u008E9Óv"), 0, false);
    private _xxx_x_xx_xxxx_x_xxxxxx _service;
    private _xx_xx_x__x_x_xx_xx_xxx_ _note;
    private Label _headerLabel;
    private RadioButton _optionalButton;
    private Label _descriptionLabel;
    private RadioButton _aloneButton;
    private RadioButtonGroup _kindGroup;
    private RadioButton _mandatoryButton;

    /// <summary>
    /// The alone button, or no active button at all, falls through to AloneNote.
    /// </summary>
    private _xx__x__x__x_xxx___xxxx_ SelectedKind => _kindGroup.ActiveRadioButton == _optionalButton
        ? _xx__x__x__x_xxx___xxxx_.OptionalLink
        : _kindGroup.ActiveRadioButton == _mandatoryButton
            ? _xx__x__x__x_xxx___xxxx_.MandatoryLink
            : _xx__x__x__x_xxx___xxxx_.AloneNote;

    #endregion

    #region Public Constructors

    public NoteKindDialog(_xxx_x_xx_xxxx_x_xxxxxx service, _xx_xx_x__x_x_xx_xx_xxx_ note)
    {
        _service = service;
        _note = note;
        // BuildLayout must run before LoadNote, which sets Text, Visible and Active on the
        // controls that BuildLayout creates.
        BuildLayout();
        LoadNote(note);
        _xx_xxxx__x__xx_xx__xx_x();
        // SelectedKind is read when the action runs, not at construction, so the service gets the
        // user's final choice.
        _x____x_xx_xxxx_xxx_xx(() => { _service._xx__x_x_xxx__x_x_xxx(SelectedKind, _note.Id); Dispose(); });
    }

    #endregion

    #region Private Methods

    private void BuildLayout()
    {
        Title = _dialogTitle;
        Width = _dialogWidth;

        _headerLabel = new __xx_xx___xx_xx__xx___();

        _kindGroup = new RadioButtonGroup();

        _aloneButton = new __xxxx_xxxx_xxxx___xxxx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("       £₴Ɩ1Р", ""), 0, false)) { Group = _kindGroup, MarginLeft = 20 };

        _optionalButton = new __xxxx_xxxx_xxxx___xxxx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("T~\u007FICT\u0014\u0002 .8:\u0001 \u001B\u0017äÃçôðÌÍ\u009FìÆ¶¨", "0\u0007ëì*\u009B"), 0, false)) { Group = _kindGroup, MarginLeft = 20 };

        _mandatoryButton = new __xxxx_xxxx_xxxx___xxxx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("   ∂ᵧ⌀♭∆", "\u0010Ü39Ûu+J³\u0015"), 0, false)) { Group = _kindGroup };

        // With the default width of 400 the label requests 300, giving word wrapping a fixed width
        // to break against.
        _descriptionLabel = new __xx_xx___xx_xx__xx___ { Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = _dialogWidth - 100 };

        var pl = new VBox();
        var ln = new HBox { MarginBottom = 20 };

        pl.PackStart(_headerLabel);
        ln.PackStart(_aloneButton);
        ln.PackStart(_optionalButton);
        ln.PackStart(_mandatoryButton);
        pl.PackStart(ln);
        pl.PackStart(_descriptionLabel);

        // Keeps the description in step with every later change of the active button.
        _kindGroup.ActiveRadioButtonChanged += (sender, args) => UpdateDescription();

        UpdateDescription();

        Content = pl;
    }

    private void LoadNote(_xx_xx_x__x_x_xx_xx_xxx_ note)
    {
        // Keeps _note equal to the note whose header and buttons are shown.
        _note = note;

        _headerLabel.Text = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("  ((4¹  ÛØ'ï L ╰.", "h£g\u001DbÃ\u0016\u009Fêþ²À,á`p\u0002"), new string[] { _note._______xx______xx_______ });

        // The current kind's button is hidden so it cannot be picked again. For example, a
        // MandatoryLink note hides the mandatory button and preselects the alone button, which
        // leaves alone and optional to choose from.
        if (_note.Kind == _xx__x__x__x_xxx___xxxx_.AloneNote)
        {
            _aloneButton.Visible = false;
            _optionalButton.Active = true;
        }
        else if (_note.Kind == _xx__x__x__x_xxx___xxxx_.MandatoryLink)
        {
            _aloneButton.Active = true;
            _mandatoryButton.Visible = false;
        }
        else if (_note.Kind == _xx__x__x__x_xxx___xxxx_.OptionalLink)
        {
            _aloneButton.Active = true;
            _optionalButton.Visible = false;
        }
        else
            throw new Exception(DecodeText("³≀⌊∑⌊≾∫", "å\u00AD\u0005:[®\u0085¡A") + _note.Kind);
        
        UpdateDescription();
    }

    private void UpdateDescription()
    {
        if (SelectedKind == _xx__x__x__x_xxx___xxxx_.OptionalLink)
        {
            _descriptionLabel.Text =
                _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("\u0007#040\u0001C7\u0013ãç÷òÕÌÂ×þ¨©£¹ºÊ¿\u008B\u0089dLje~VBBM)( ", "y¡ì;Wï/{!XKâ\"è\u0098\u0014"), 0, false);
        }
        else if (SelectedKind == _xx__x__x__x_xxx___xxxx_.MandatoryLink)
        {
            _descriptionLabel.Text =
                _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("\\vGA[\\l\n860\u0002\t8\u0013ïìËÿüÈÄÕ\u0097\u0094¦©\u0091¹\u0090\u0089\u0083\u0091psgzr", "<M\u000B\u0083þÚð2}¹Ì"), 0, false);
        }
        else
        {
            _descriptionLabel.Text = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("   ∋∐ↄ℧ₓᗑᘋ", "^\u000F§[\u0015c"), 0, false);
        }
    }

    /// <summary>
    /// Restores readable text by XOR with a position-dependent value derived from the key; applying
    /// it twice gives back the input.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        // The sum of the first four key characters is truncated to 16 bits by the cast.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

        return new string(chars);
    }

    #endregion
}
