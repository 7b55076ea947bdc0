/*
 * Builds a settings dialog that takes its starting values from public static fields and, on
 * confirmation, writes the controls back into those same fields. The choices therefore persist for
 * the life of the process and are visible to any other code that reads the fields. Heading, label,
 * combo item and option texts all pass through DecodeString and then GetText before they are
 * shown. A toggle handler keeps the fourth option off and disabled while the second option is on.
 */
using WelreLio;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
  public class __x_x___xxxx__x________ : __x_x____xx_xx_xxxxxxxx
  {
    /// <summary>
    /// These two check boxes are kept as fields, unlike the others, because UpdateDependentOption
    /// reads and changes them after the constructor has returned.
    /// </summary>
    private CheckBox _secondOptionCheckBox;
    private CheckBox _fourthOptionCheckBox;

    public __x_x___xxxx__x________(WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ owner)
    {
      Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("µ\u0088\u0098\u009E`~C}sGYQ_\u0006 1;1\u0002B'\u0013õäê", "\u000C½°lãý\u001D+æ\u0011Ñ"), 0, false);
      Width = 280;

      VBox box = new VBox();
      Content = box;

      box.PackStart(CreateSectionLabel(DecodeString("ÀÿÍÍÌÂï¡§³\u00AD\u0085\u0083ª\u009C\u009Dhdu7rBBTH&.\u000500\u0013\n\u001C\u000Fñ", "\u000Fy êMÖ\"["), true));
      ComboBox modeComboBox = new _x____xxx_x_xx_xxxx__x();
      modeComboBox.Items.Add(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("¨fft{ktHXZ6,4\u00137\u0004\0\u001C\u001D¯ÉëòÉËø×Õ¥¤º¼³\u008D", "¨fâ\n<´ "), 0, false));
      modeComboBox.Items.Add(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u001F66\u0004\u000B\u001B$\u0018èêæüÄãÇÔÐ¬\u00ADÿ\u008Aº\u008B\u0082\u0082\u009EEx~uLCAQX6 ?9", "<\u007Fd,ãD`\u0085Faï"), 0, false));
      // Index 0 stands for the static flag being true and index 1 for false; the confirm handler
      // maps it back with SelectedIndex == 0.
      modeComboBox.SelectedIndex = (!_x_x__x_x___xx_xxxxx____) ? 1 : 0;
      box.PackStart(modeComboBox);
      HBox countRow = new HBox();
      countRow.PackStart(new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "$Ùô\\9\u0017ú>Ú\r\u0082I"), 0, false)));
      ComboBox countComboBox = new _x____xxx_x_xx_xxxx__x();
      // Offers the counts 1 through 20, so an item's index is always the count minus one; the
      // default count of 1 selects index 0.
      for (int i = 1; i < 21; i++)
      {
        countComboBox.Items.Add(i.ToString());
      }
      countComboBox.SelectedIndex = _x__x__x_xxx_____x_xxx_x - 1;
      countRow.PackStart(countComboBox);
      countRow.PackStart(new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u008Bº\u008A\u0088\u0097\u008FQo}ykCIpR#%?0p0\u001C'\u0015ÒýéðôÜ", ""), 0, false)));
      box.PackStart(countRow);

      box.PackStart(CreateSectionLabel(DecodeString("ªddjuivN^X4\"*\u00115\u0002\u0006\u001E\u001FQÂäæþÁÝÙØÐ", "mn4é$½\u001E)4"), false));
      CheckBox firstOptionCheckBox = CreateOptionCheckBox(DecodeString("½\u0090\u0090ahfKEKOAY'\u000E893\t\nZ8êàüóÊÍÃÆÝ©¼¼", ""), ____xx_xxx___xxx__x_x_);
      _secondOptionCheckBox = CreateOptionCheckBox(DecodeString("", "\"Þ\u001Bú\u008AÜ~©\u0001Ñ\u0002än×"), ___x___x_x_x__xxxxxxx_xx);
      CheckBox thirdOptionCheckBox = CreateOptionCheckBox(DecodeString("Crr@OGh$$.\"8\0/\u001B\u0018ìèé»ÖÖÇÁì×©¸³³\u0096\u009A", "ÔÞ\u008CÏl_N"), ___x___xx___x_xx_x_xx_);
      box.PackStart(firstOptionCheckBox);
      box.PackStart(_secondOptionCheckBox);
      box.PackStart(thirdOptionCheckBox);
      _fourthOptionCheckBox = CreateOptionCheckBox(DecodeString("", "\u0014Ä\u0015\u00AD&PO£yL"), __xxxxx____xx_xxx___x__x);
      box.PackStart(_fourthOptionCheckBox);
      box.PackStart(CreateSectionLabel(DecodeString("\u000B:\n\u0008\u0017\u000FÐìüöêÀÈ÷Ó\u00A0¤\u00A0±ó\u00AD\u0085\u0091\u0095tlj", "¦\u001C÷\u009Dzê"), false));
      CheckBox fifthOptionCheckBox = CreateOptionCheckBox(DecodeString("ÕèøþÁÝâÒÒ¤¸¶¾¥\u0081\u008E\u009A\u0092b\"RyUAYSi,$'>\u0008\u0013", "Zm\u008F/:Ä"), _xx_xx_x_x_____xx___x_x);
      box.PackStart(fifthOptionCheckBox);
      CheckBox sixthOptionCheckBox = CreateOptionCheckBox(DecodeString("6\t\u001F\u001FâüÝóñÅß×Ý\u0084®¯¹³\u0084Ä¥\u0081pb}", "o \u0015ÀsX[l\u001D"), _xx_xxx____x__x__x__x);
      box.PackStart(sixthOptionCheckBox);
      CheckBox seventhOptionCheckBox = CreateOptionCheckBox(DecodeString("", "xC¡ c>\u0008NÓ"), _xxxxxx__x__x_xx_xxxx_x_);
      box.PackStart(seventhOptionCheckBox);

      // The handler copies every control back into its static field, stores the default button's
      // label in the result field and then closes the dialog.
      __xxx__xxx__xxxxx_xx_x_(delegate()
      {
        _x_x__x_x___xx_xxxxx____ = modeComboBox.SelectedIndex == 0;
        ____xx_xxx___xxx__x_x_ = firstOptionCheckBox.State == CheckBoxState.On;
        ___x___x_x_x__xxxxxxx_xx = _secondOptionCheckBox.State == CheckBoxState.On;
        ___x___xx___x_xx_x_xx_ = thirdOptionCheckBox.State == CheckBoxState.On;
        // Reverses the index mapping: index 0 stores a count of 1 and index 19 stores 20.
        _x__x__x_xxx_____x_xxx_x = countComboBox.SelectedIndex + 1;
        __xxxxx____xx_xxx___x__x = _fourthOptionCheckBox.State == CheckBoxState.On;
        _xx_xx_x_x_____xx___x_x = fifthOptionCheckBox.State == CheckBoxState.On;
        _xx_xxx____x__x__x__x = sixthOptionCheckBox.State == CheckBoxState.On;
        _xxxxxx__x__x_xx_xxxx_x_ = seventhOptionCheckBox.State == CheckBoxState.On;
        _xxxxxxx_x__xx____x__xxx = __xxxx___x__xxx_x___xx.Label;

        Close();
      });

      _xx____xx__xx___x_x___();

      // Subscribed only after every control exists, and also run once right away so the fourth
      // option starts out consistent with the stored state of the second option.
      _secondOptionCheckBox.Toggled += (sender, e) => UpdateDependentOption();
      UpdateDependentOption();
    }

    /// <summary>
    /// Defaults used the first time the dialog opens; after that they hold the last confirmed
    /// choices and are shared by every instance.
    /// </summary>
    public static bool ____xx_xxx___xxx__x_x_ = true;
    public static bool ___x___x_x_x__xxxxxxx_xx = false;
    public static bool ___x___xx___x_xx_x_xx_ = false;
    public static bool _xx_xx_x_x_____xx___x_x = true;
    public static bool _xxxxxx__x__x_xx_xxxx_x_ = false;
    public static bool _xx_xxx____x__x__x__x = false;
    public static bool __xxxxx____xx_xxx___x__x = false;
    public static int _x__x__x_xxx_____x_xxx_x = 1;
    public static bool _x_x__x_x___xx_xxxxx____ = true;

    /// <summary>
    /// Reverses a position-dependent XOR. The seed is the sum of the key's first four characters,
    /// truncated to 16 bits by the char cast. Character i is XORed with (seed + 7*i) % 255, because
    /// % binds tighter than ^. For example, a seed of 300 gives position 2 the mask (300 + 14) %
    /// 255 = 59. Only the first four key characters matter, and applying the same key twice returns
    /// the original text.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = encoded.ToCharArray();

      for (int i = 0, j = chars.Length; i < j; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
      }

      return new string(chars);
    }

    /// <summary>
    /// Keeps the fourth option from being on while the second is on by clearing and disabling it.
    /// Turning the second option off only re-enables the fourth and leaves it unchecked.
    /// </summary>
    void UpdateDependentOption()
    {
      if (_secondOptionCheckBox.State == CheckBoxState.On)
      {
        _fourthOptionCheckBox.State = CheckBoxState.Off;
        _fourthOptionCheckBox.Sensitive = false;
      }
      else
      {
        _fourthOptionCheckBox.Sensitive = true;
      }
    }

    /// <summary>
    /// Every heading except the first gets a top margin of 15 so that sections are visually
    /// separated; all headings are bold.
    /// </summary>
    Label CreateSectionLabel(string text, bool isFirst = false)
    {
      Label label = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(text, 0, false));

      if (!isFirst)
      {
        label.MarginTop = 15;
      }

      label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

      return label;
    }

    /// <summary>
    /// Options are indented by 20 so they sit under their section heading; the initial state comes
    /// from the static flag that is passed in.
    /// </summary>
    CheckBox CreateOptionCheckBox(string text, bool isChecked)
    {
      return new ______xx___x__x_x__x_xxx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(text, 0, false)) { State = (isChecked) ? CheckBoxState.On : CheckBoxState.Off, MarginLeft = 20 };
    }
  }
}
