/*
 * Lays out a dialog whose message depends on which kinds of data the given item list contains,
 * followed by a row with a picker button for choosing a target. The constructor inspects the items
 * to build the message, lays out the widgets on a canvas, registers a close callback, and calls
 * UpdateTarget so the dependent control starts insensitive. Activating the picker opens a search
 * popup built from the same brain and item list. A valid choice in that popup is resolved through
 * the brain into the public target property, the popup closes, and UpdateTarget refreshes the
 * picker and the dependent control. When the dialog closes, it also closes a popup that is still
 * open.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx__x___x__xxx__xxx
{
  public class _x__xxxxxxxx__xx_x____ : __x_xx_x_xx_x_____x__x
  {
    private readonly Canvas canvas;
    private readonly VBox layout;
    private readonly ImageButton targetPicker;
    private _x___xx_x__x__x__x___xx searchPopup;
    /// <summary>
    /// Holds the chosen target. It is null until a popup selection sets it, and UpdateTarget
    /// mirrors it into the picker and into the dependent control's Sensitive flag.
    /// </summary>
    public ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ __x_____xxxxx_x__xx____ { get; set; }
    private readonly __xx__xxx__xx__xxx brain;
    private readonly List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> items;
    public _x__xxxxxxxx__xx_x____(__xx__xxx__xx__xxx _xx_xxx_xx_____x___x_x_,
        List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> __x__x_x_xx__xx__xxx__x)
    {
      brain = _xx_xxx_xx_____x___x_x_;
      items = __x__x_x_xx__xx__xxx__x;
      layout = new VBox();
      __x_____xxxxx_x__xx____ = null;
      // Collects one text per matching check below, in a fixed order (type, sheet, colour), so it
      // holds zero to three entries.
      List<string> found =
          new List<string>();
      string typeText =
          __xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble(@"CmJr`Oi});o!qpxH{}ptr<cn}6.w.{<+|xq(""&*%/  JM}%l..T
                ", @""), 0, false);
      string sheetText =
          __xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble("f@Q[Q\"b\u001E?\u0013\u000F\n%\u0018èîñíÉÈÀöÓ\u00AD¬½±¼\u0092Ã½\u0098ld", @""),
              0, false);
      string colorText =
          __xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble("\u0094¾¿\u0089\u0083\u0094ÔOlbp{vI__\"<&93'\u0004\u001C\u001Fìîíá²àÅÝ×Í", @""),
              0, false);
      if (items.Any(item =>
              item.TypeId.HasValue))
      {
        found
            .Add(typeText);
      }

      // Counts only items whose nested member equals SheetProperty; items of other kinds add
      // nothing here.
      if (items.Any(item =>
              item._x_x__xx_xx_x_xx_x_xx__x.__x__xx__xx__xx___xxx__ ==
              ___x___xxx_x_x__x_____x_._xx___x__x_xx_x_xxx___.SheetProperty))
      {
        found.Add(sheetText);
      }

      // A background colour or a foreground colour on any item is enough to add the colour text.
      if (items.Any(item =>
              item.BackgroundColorInt.HasValue ||
              item.ForegroundColorInt.HasValue))
      {
        found.Add(colorText
            );
      }

      string message;
      // With two entries, both are passed into the formatted text. With three, a fixed text is
      // used that takes no arguments. Every other count passes only the first entry.
      if (found.Count == 0x00000002)
      {
        message =
            __xx_xx_x_x_xx__x___xx__.GetText(
                Unscramble(@"+ tt|%gwv+\+-&; -=}3zs p>                ", "\u009A\u001E×ä"),
                new string[] { found.ElementAt(0),
                found.ElementAt(0x00000001) });
      }
      else if (found.Count == 0x00000003)
      {
        message =
            __xx_xx_x_x_xx__x___xx__.GetText(
                Unscramble("ÇãðôðÁ\u0083ùÞ°®µ\u0084»\u0089\u0089\u0090\u008Ekf~TqKJ_S\"<a\u00025\u0016\u000E\u0017:ïéèùõÀÞðÌË´¤¶®\u0096\u008C\u0083º\u009Bu~u|G",
                    "2Ø¼» Hº\u009Dã"),
                0, false);
      }
      else
      {
        message =
            __xx_xx_x_x_xx__x___xx__.GetText(
                Unscramble("\u0080¢³µ\u008F\u0080À¸\u0099vlwJEKKVH*%?\u001B0\u0008\u000B\u0018\u0012áý¾ÚûÖßÒÝ¤",
                    "W\u0010*3A±À"),
                new string[] { found.ElementAt(0) });
      }

      // The label is 460 wide with 10 margins and word wrap. It is given 45 units of height on Mac
      // and 50 elsewhere.
      ___xx_____x_x_x__xx_x_ messageLabel =
          new ___xx_____x_x_x__xx_x_(message)
          {
            MarginTop = 0x0000000A,
            MarginLeft = 0x0000000A,
            WidthRequest = 0x000001CC,
            HeightRequest = _______x_xx__xx_x.IsMac
                ? 0x0000002D
                : 0x00000032,
            Wrap = WrapMode.Word,
          };
      HBox messageRow = new HBox();
      messageRow.PackStart(messageLabel);
      layout.PackStart(messageRow);

      HBox targetRow = new HBox { MarginLeft = 10 };
      ___xx_____x_x_x__xx_x_ targetLabel =
          new ___xx_____x_x_x__xx_x_(__xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble("\u001D\t\u0006\u0002\u001A\u001B\u00ADÇôêøÃþÑ×§ª¤¾±\u008B¯\u009C\u0094deytj\u000B|AS,)=/\t\u000C\u0004\u0007\u001Eèó",
                  @""), 0, false)
              + Unscramble("Í", "KØO\u0084["));
      targetPicker = new ImageButton(brain,
          null, __xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble("\u000C&71\u000B\u000C\\4åõéðÏÆÆÔÛË¯¢º\u0098\u008D\u0087\u0096\u009B\u0097ey:HGEUTJ\u0011$</\u0006\0\u001B",
                  "´ø¤õ\u000Cm«"), 0, false));
      targetPicker.WidthRequest = 180;
      targetPicker.HeightRequest = 30;
      targetPicker.MarginLeft = 10;
      targetRow.PackStart(targetLabel);
      // Both picker events go to the same handler, so either kind of activation opens the search
      // popup.
      targetPicker.____xx__xxxx_xxxxxx____x += OnTargetPickerActivated;
      targetPicker._xx_x__xxx__xx__xx_ += OnTargetPickerActivated;
      targetRow.PackStart(targetPicker);
      layout.PackStart(targetRow);
      canvas = new Canvas();
      canvas.AddChild(layout);
      // The layout sits on a canvas, so each bounds change asks the helper to fit the layout to
      // the canvas's new bounds.
      canvas.BoundsChanged += OnCanvasBoundsChanged;
      Height = 180;
      Width = 525;
      Content = canvas;
      Title = __xx_xx_x_x_xx__x___xx__.GetText(
          Unscramble(@"T_#{>R$=G""s,2&""=, &Ƥ̹ͬȭɤɶɀ¦ĽǏĸ˳½ƶǛ̺ɦźȥȉ˷¦îԣҢҮԮҖ}@00Q%=#?!3&/6*'9 S0
              ", @""), 0, false);
      // Registers a text together with CloseDialog as its callback, so invoking it closes the
      // dialog.
      __x__xx___xxx_xx_x_x___x(
          __xx_xx_x_x_xx__x___xx__.GetText(
              Unscramble(
                  @"sww?86]q+ot/%!ao`t~(x=\<x<Ǐ˰ܫλձ˰̬گ̬߼ۙՊp&!u,-6-a|{vT_Ti4;[``hen{Ȝ͠к̀߈ںк݄邜yԂ߆րϊ֋ξ˼ك܌"
                  , "Ð\u0096¯º\r"), 0, false), CloseDialog);
      _x_xx_x_x___x______xx_xx();
      // The target is still null at this point, so this leaves the dependent control insensitive.
      UpdateTarget();
    }
    private void OnTargetPickerActivated(object sender,
        System.EventArgs e)
    {
      // Skips opening when a popup exists and its flag is set; otherwise a fresh popup replaces
      // any earlier one.
      if (searchPopup != null &&
          searchPopup.__xxx_x__xx__x___x__xx) return;
      ShowSearchPopup();
    }
    private void ShowSearchPopup()
    {
      Rectangle popupBounds = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx(
          targetPicker);
      // The popup takes its position from the helper's rectangle for the picker, but its width is
      // fixed at 300.
      popupBounds.Width = 0x0000012C;
      searchPopup = new _x___xx_x__x__x__x___xx(Content, popupBounds,
          targetPicker.ParentWindow, brain, items);
      // This callback simply closes the popup without changing the target.
      searchPopup._x_xx___xxxxxx_xxx______ = () =>
      {
        searchPopup.Close();
      };
      searchPopup._xx__x_xx_x_x_xx______x_ += (sender,
          e) =>
      {
        // A selection is only accepted when the event's count is positive and the selected Id is
        // not Guid.Empty. Otherwise the popup stays open and the target is unchanged.
        if (e._xx_xxx_x___x____x____x > 0 &&
            e.____x_xx___x_x_x__x_xx__._xxxxxx_x_xxx_x___x___x.Id !=
            global::System.Guid.Empty)
        {
          __x_____xxxxx_x__xx____ = brain
                           .__xxxx___xx__xxx___xxx_x(e
                                     .____x_xx___x_x_x__x_xx__._xxxxxx_x_xxx_x___x___x.Id)
                           .Thought;
          // The disposal check avoids closing a popup that has already been torn down.
          if (searchPopup != null &&
              !searchPopup.IsDisposed)
            searchPopup.Close();
          UpdateTarget();
        }
      };
    }
    private void UpdateTarget()
    {
      targetPicker._xx_x__xx_x_____x____x_ = __x_____xxxxx_x__xx____;
      // Enables the dependent control only once a target has been chosen.
      ___xx_x___x__xxxxx__x_x_.Sensitive = __x_____xxxxx_x__xx____ != null;
    }
    private void CloseDialog()
    {
      Close();
    }
    protected override void OnClosed()
    {
      // Closes a popup that is still open so that it does not remain after the dialog closes.
      if (searchPopup != null &&
          !searchPopup.IsDisposed)
        searchPopup.Close();
      base.OnClosed();
    }
    /// <summary>
    /// Uses the same XOR scheme as the window's helper: the seed is the sum of the first four key
    /// characters, and each character is masked with (seed + index * 7) % 255.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
      char seed =
          (char)(key[0] + key[1] + key[2] +
              key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0;
          index < chars.Length;
          index++)
        chars[index] =
            (char)(chars[index] ^
                   (seed + index * 7) % 255);
      return new string(chars);
    }

    private void OnCanvasBoundsChanged(
        object sender, System.EventArgs e)
    {
      XwtWidgetHelper.__x___xxx___xxxxx__(canvas, layout,
          canvas.Bounds);
    }
  }
}
