/*
 * Shows one question with three radio answers and passes the chosen kind, with the question's Id,
 * to the handler. The constructor builds the widgets first. ShowQuestion then hides one radio and
 * preselects another based on the question's Kind, and SubmitAnswer is registered as the submit
 * action. SelectedKind turns the active radio back into a kind, and UpdateDescription reruns on
 * each radio change.
 */
using System;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class QuestionAnswerDialog : __xx__xx___x____x_______
{
    public QuestionAnswerDialog(__xxxxx_xxx__x_x_xxx_xxx questionHandler, ___x______x_xx__x__x__ question)
    {
        _questionHandler = questionHandler;
        _question = question;

        // BuildLayout must run before ShowQuestion, which sets text and visibility on the labels
        // and radios created there; reversing them would dereference null fields.
        BuildLayout();
        ShowQuestion(question);
        _xxxxx___x_____x__x_x___();

        _x__xxx___xx_x____x__xxx(SubmitAnswer);
    }

    private __xxxxx_xxx__x_x_xxx_xxx _questionHandler;
    private ___x______x_xx__x__x__ _question;

    private Xwt.Label _questionLabel;
    private Xwt.Label _descriptionLabel;

    private Xwt.RadioButtonGroup _answerGroup;
    private Xwt.RadioButton _firstAnswerRadio;
    private Xwt.RadioButton _secondAnswerRadio;
    private Xwt.RadioButton _thirdAnswerRadio;

    /// <summary>
    /// The second and third radios give their own kinds, while the first radio, or no active radio,
    /// falls through to the last kind.
    /// </summary>
    private _xxx_x_xx__x__xxx____x_ SelectedKind
    {
        get
        {
            if (_answerGroup.ActiveRadioButton == _secondAnswerRadio)
                return _xxx_x_xx__x__xxx____x_.___xx_xx_xx__xx_x__x_;
            if (_answerGroup.ActiveRadioButton == _thirdAnswerRadio)
                return _xxx_x_xx__x__xxx____x_.______xx__x_x__x_x__;
            return _xxx_x_xx__x__xxx____x_.______x__xxx_x__xx_x__;
        }
    }

    /// <summary>
    /// Also sizes the description label, whose WidthRequest is this minus 100, so 300 for the
    /// default 400.
    /// </summary>
    private int _dialogWidth = 400;
    private string _dialogTitle = _x__x__x_xx_x__x_x.GetText(DecodeString("\u0095±¾\u008A\u0082\u0093Õ@bpvxCf]U&\r962\n\u000B].èüãó", ""), 0, false);

    private void SubmitAnswer()
    {
        _questionHandler.____x_____xx__xx_xxxx__(SelectedKind, _question.Id);
        Dispose();
    }

    private void ShowQuestion(___x______x_xx__x__x__ question)
    {
        _question = question;

        _questionLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("", "\u0085<\"1N!\u0008%"), new[] { _question.____xxxx____xx___x_xxx_x });

        // Each known kind hides one radio and activates another; for example
        // ______x__xxx_x__xx_x__ hides the first radio and preselects the second, leaving only the
        // second and third visible.
        if (_question.Kind == _xxx_x_xx__x__xxx____x_.______x__xxx_x__xx_x__)
        {
            _firstAnswerRadio.Visible = false;
            _secondAnswerRadio.Active = true;
        }
        else if (_question.Kind == _xxx_x_xx__x__xxx____x_.______xx__x_x__x_x__)
        {
            _firstAnswerRadio.Active = true;
            _thirdAnswerRadio.Visible = false;
        }
        else if (_question.Kind == _xxx_x_xx__x__xxx____x_.___xx_xx_xx__xx_x__x_)
        {
            _firstAnswerRadio.Active = true;
            _secondAnswerRadio.Visible = false;
        }
        else
        {
            // Any other kind stops construction with an exception whose message ends with the
            // kind's name.
            throw new Exception(DecodeString("", "ü\u0089^fýç") + _question.Kind.ToString());
        }

        UpdateDescription();
    }

    private void BuildLayout()
    {
        Title = _dialogTitle;
        Width = _dialogWidth;

        _questionLabel = new ____x_x_xx_x_x_xxx__x__x();

        _answerGroup = new();
        _firstAnswerRadio = new ___xx_xx_xx_x_x___x_xxx_(_x__x__x_xx_x__x_x.GetText(DecodeString("RtEG]^n\u0004&42\u0004\u000F:\u0011\u0011âÉýúÎÆ×\u0099ðª¾¾»\u008D", "Ê9MÄòÊèö\u0086À8"), 0, false)) { Group = _answerGroup, MarginLeft = 20 };
        _secondAnswerRadio = new ___xx_xx_xx_x_x___x_xxx_(_x__x__x_xx_x__x_x.GetText(DecodeString("", "äk0("), 0, false)) { Group = _answerGroup, MarginLeft = 20 };
        _thirdAnswerRadio = new ___xx_xx_xx_x_x___x_xxx_(_x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false)) { Group = _answerGroup };

        // Wraps at word boundaries within a requested width 100 less than the dialog width.
        _descriptionLabel = new ____x_x_xx_x_x_xxx__x__x() { Wrap = Xwt.WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = _dialogWidth - 100 };

        var content = new Xwt.VBox();

        {
            var radios = new Xwt.HBox() { MarginBottom = 20 };

            content.PackStart(_questionLabel);

            radios.PackStart(_firstAnswerRadio);
            radios.PackStart(_secondAnswerRadio);
            radios.PackStart(_thirdAnswerRadio);

            content.PackStart(radios);
        }

        content.PackStart(_descriptionLabel);

        // Keeps the description in step with every later change of the active radio.
        _answerGroup.ActiveRadioButtonChanged += (sender, args) => UpdateDescription();

        // Fills the description before ShowQuestion picks a radio, using whatever SelectedKind
        // reports at that moment.
        UpdateDescription();

        Content = content;
    }

    private void UpdateDescription()
    {
        // Mirrors SelectedKind's mapping: two kinds get their own text and every other kind gets
        // the last assignment.
        if (SelectedKind == _xxx_x_xx__x__xxx____x_.___xx_xx_xx__xx_x__x_)
        {
            _descriptionLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("", "ÄÂ\u001FIùÂg\u008F;\""), 0, false);
            return;
        }

        if (SelectedKind == _xxx_x_xx__x__xxx____x_.______xx__x_x__x_x__)
        {
            _descriptionLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("", "ëöò\r\u0098pr\u000F"), 0, false);
            return;
        }

        _descriptionLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("û¯¬¸´\u0085Ç³\u009F\u009FhjqPKGTsW$ <=O&\0\u0004\u0010åçÖüÓÄÜÜÌ·£¾¶", "Ûíl\u0089ôã©"), 0, false);
    }

    /// <summary>
    /// Sums the key's first four characters into a char seed, then XORs each character with (seed +
    /// 7 × index) mod 255; for a seed of 300, index 2 uses (300 + 14) mod 255 = 59. Running it
    /// again with the same key restores the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
