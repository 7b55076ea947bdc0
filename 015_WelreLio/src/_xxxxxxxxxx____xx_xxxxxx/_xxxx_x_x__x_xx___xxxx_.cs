/*
 * Builds a settings dialog whose controls are loaded from the public static fields at the bottom.
 * The controls are written back to those fields only from the callback handed to the inherited
 * routine, so the stored values change only when that callback runs. Every visible text is decoded
 * by Unscramble and then passed to GetText. One check box governs another: UpdateDependentOption
 * runs once at build time and again on every toggle.
 */
using WelreLio.__x_xxxxxxxxxxxxx_xx.x__xx_x_xx_xxxx_xx__xx;
using WelreLio._xxxxxxxx_xx_x_xxx_x__xx._xxxxxx;
using Xwt;
using Xwt.Drawing;
using static WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class _xxxx_x_x__x_xx___xxxx_ : __xx__xx___x____x_______
{
    private CheckBox _primaryOption;
    private CheckBox _dependentOption;

    public _xxxx_x_x__x_xx___xxxx_(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx context)
    {
        BuildContent();
    }

    private void BuildContent()
    {
        Title = GetText(Unscramble("ÉÄÄÊÕÉ\u0096®¾¸\u0094\u0082\u008A±\u0095eg}~\u000EsGAP&", ""));
        Width = 280;
        VBox layout = new VBox();
        Content = layout;
        layout.PackStart(CreateHeader(Unscramble("", ""), true));
        ComboBox modeCombo = new __x_xxxx_xx_xx___x__xx_();
        modeCombo.Items.Add(GetText(Unscramble("\u008Bº\u008A\u0088\u0097\u008FQo}ykCIpR#%?0p$\u0008\u0017.îÛêúøÇßÛÖ®", "ôù³6än÷")));
        modeCombo.Items.Add(GetText(Unscramble("", "´Ü¢ªkq\u0096\u0018")));
        // Index 0 stands for the flag being true and index 1 for false; the callback reverses this
        // with SelectedIndex == 0.
        modeCombo.SelectedIndex = (!___xxx_xx_xx_x_xxx_xx___ ? 1 : 0);
        layout.PackStart(modeCombo);
        HBox countRow = new HBox();
        countRow.PackStart(
            new ____x_x_xx_x_x_xxx__x__x(
                GetText(Unscramble("×îþüÃÓüÐÐ¢¾´¼\u009B\u008F\u008C\u0098\u0094d$DhKI}F^$ (", "ôs+ð3\u008Co"))));
        ComboBox countCombo = new __x_xxxx_xx_xx___x__xx_();
        // The items hold the counts 1 to 20, so an item's index is its count minus one. For
        // example, a stored count of 1 selects index 0, and the callback adds one back.
        for (int count = 1; count < 21; count++)
        {
            countCombo.Items.Add(count.ToString());
        }

        countCombo.SelectedIndex = (_x__xxxx__xx_xx__xx - 1);
        countRow.PackStart(countCombo);
        countRow.PackStart(
            new ____x_x_xx_x_x_xxx__x__x(
                GetText(Unscramble("FyOORLm#!5/\u0007\r4\u001E\u001Féãô´ôØûÙî±\u00AD´°\u0098", "\u000CÇ\u0090°F,z"))));
        layout.PackStart(countRow);
        layout.PackStart(CreateHeader(Unscramble("ÖéÿÿÂÜýÓÑ¥¿·½¤\u008E\u008F\u0099\u0093c%VpRBMAU,$", ""), false));
        CheckBox firstOption =
            CreateOption(Unscramble("°\u008F\u009D\u009Dcs\\ppB^T\\{/,84\u0005G3\u001F\u0017éèÇòÎÝÈÞÉ·", ""),
                __xx_x____x___x_x__xx___);
        _primaryOption =
            CreateOption(Unscramble("", "Ð{¬<\u0018^×Å\u009Eäªº`u\u0004b"), _x_x_xxxx_xxx_xxxx____xx);
        CheckBox thirdOption = CreateOption(
            Unscramble("FyOORLm#!5/\u0007\r4\u001E\u001Féãô´ëÝÂÆé¬¤§¾\u0088\u0093\u009D", "U×\u0012Õ4/\u009Dã(KµaÖ¯\u0088æH"),
            _x____x_x_xx_x_x_xxx_x_x);
        layout.PackStart(firstOption);
        layout.PackStart(_primaryOption);
        layout.PackStart(thirdOption);
        // The dependent box must be assigned before UpdateDependentOption first runs, because that
        // method reads both fields.
        _dependentOption = CreateOption(
            Unscramble(
                "5\u0008\u0018\u001EáýÂòòÄØÖÞ\u0085¡®º²\u0083Å·\u0081bdzrxpC]L'/:&\u000B\n\u001E\u00197\u000BîèæËÃÛÕÙÊ¶",
                "DÉ\u009E¹Ä"), _xxx__xx____xx__xxx_xx);
        layout.PackStart(_dependentOption);
        layout.PackStart(CreateHeader(Unscramble("", "z/\u008Ey\u0016¡"), false));
        CheckBox fifthOption =
            CreateOption(Unscramble("\u000B:\n\u0008\u0017\u000FÐìüöêÀÈ÷Ó\u00A0¤\u00A0±ó¥\u0088\u0086\u0090wm[~rQLZM", "Âþ|\u001A@;\u0011¹"),
                __xxx_x_xx_x_x__x_x____);
        layout.PackStart(fifthOption);
        CheckBox sixthOption = CreateOption(
            Unscramble("$\u001BééðîóÍÃ×É¡¯\u0096°\u0081\u008B\u0081\u0092ÒPrb|S", "\u00AD\u0011òÅ\tÒt-\u0087"),
            __x_x___xxx_xxx_xx__x);
        layout.PackStart(sixthOption);
        CheckBox seventhOption =
            CreateOption(Unscramble(":\u0015\u001B\u001BæøÁÿÍÉÛÓÙ\u0080¢³µ\u008F\u0080À¡\u009Dcx", "÷êp\u0016ú\u0094¿T"),
                ___x___x__x____xx_);
        layout.PackStart(seventhOption);
        // Copies every control's state into the static fields, records the default button's label,
        // and closes. Nothing is saved before this runs.
        _x__xxx___xx_x____x__xxx(delegate
        {
            ___xxx_xx_xx_x_xxx_xx___ = modeCombo.SelectedIndex == 0;
            __xx_x____x___x_x__xx___ = firstOption.State == CheckBoxState.On;
            _x_x_xxxx_xxx_xxxx____xx = _primaryOption.State == CheckBoxState.On;
            _x____x_x_xx_x_x_xxx_x_x = thirdOption.State == CheckBoxState.On;
            _x__xxxx__xx_xx__xx = countCombo.SelectedIndex + 1;
            _xxx__xx____xx__xxx_xx = _dependentOption.State == CheckBoxState.On;
            __xxx_x_xx_x_x__x_x____ = fifthOption.State == CheckBoxState.On;
            __x_x___xxx_xxx_xx__x = sixthOption.State == CheckBoxState.On;
            ___x___x__x____xx_ = seventhOption.State == CheckBoxState.On;
            __xxxxx__xxxx____xxx_x_ = ___x_xx_x____xx_x_x_xxxx.Label;
            Close();
        });
        _xxxxx___x_____x__x_x___();
        // Subscribing and then calling once keeps the dependent box consistent with the primary
        // option's loaded value and with every later toggle.
        _primaryOption.Toggled += delegate
        {
            UpdateDependentOption();
        };
        UpdateDependentOption();
    }

    /// <summary>
    /// Turning the primary option on forces the dependent one off and disables it, so it is saved
    /// as false. Turning the primary off only re-enables the box and does not restore its earlier
    /// check.
    /// </summary>
    private void UpdateDependentOption()
    {
        if (_primaryOption.State == CheckBoxState.On)
        {
            _dependentOption.State = CheckBoxState.Off;
            _dependentOption.Sensitive = false;
        }
        else
        {
            _dependentOption.Sensitive = true;
        }
    }

    /// <summary>
    /// Headers are bold, and each one except the first gets a top margin of 15 to separate it from
    /// the options above.
    /// </summary>
    private Label CreateHeader(string text, bool isFirst = false)
    {
        Label obj = new ____x_x_xx_x_x_xxx__x__x(
            GetText(text));
        if (!isFirst)
        {
            obj.MarginTop = 15.0;
        }

        obj.Font = obj.Font.WithWeight(FontWeight.Bold);
        return obj;
    }

    /// <summary>
    /// Options are indented by 20 under their header and start checked or unchecked from the stored
    /// value passed in.
    /// </summary>
    private CheckBox CreateOption(string text, bool isChecked)
    {
        return new ___x__x_xxxx_____x__(
            GetText(text))
        {
            State = (isChecked ? CheckBoxState.On : CheckBoxState.Off),
            MarginLeft = 20.0
        };
    }

    /// <summary>
    /// XOR with the same mask stream is its own inverse, so this routine both scrambles and
    /// unscrambles. The seed is the sum of the first four key characters, and character i is XORed
    /// with (seed + 7i) mod 255. For example, with a seed of 100, character 2 uses the mask 114.
    /// Because the mask stays below 255, only the low eight bits of each character change.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        // The char cast truncates the sum to 16 bits before it is used as the seed.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
        }

        return new string(array);
    }

    /// <summary>
    /// These statics hold the settings for the whole process and are shared by every instance of
    /// the dialog. Their initializers supply the values shown the first time the dialog opens.
    /// </summary>
    public static bool __xx_x____x___x_x__xx___ = true;
    public static bool _x_x_xxxx_xxx_xxxx____xx = false;
    public static bool _x____x_x_xx_x_x_xxx_x_x = false;
    public static bool __xxx_x_xx_x_x__x_x____ = true;
    public static bool ___x___x__x____xx_ = false;
    public static bool __x_x___xxx_xxx_xx__x = false;
    public static bool _xxx__xx____xx__xxx_xx = false;
    public static int _x__xxxx__xx_xx__xx = 1;
    public static bool ___xxx_xx_xx_x_xxx_xx___ = true;
}
