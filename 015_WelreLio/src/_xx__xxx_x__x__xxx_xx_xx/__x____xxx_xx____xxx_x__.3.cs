/*
 * Builds rows of settings widgets and packs them into Xwt vertical boxes, most of them wrapped in
 * a horizontal box indented 20 pixels from the left. Captions come from a text lookup that takes a
 * key and an index. While the static flag is false, each slider row that is built also records its
 * setting, id and key in the shared static list. A slider row whose key equals the stored field
 * value is kept in an instance field.
 */
using System;
using System.Collections.Generic;
using WelreLio.SkiaCore;
using WelreLio.SkiaUI;
using WelreLio.SkiaCore.Gui;
using WelreLio.Win.Xwt.Desktop.Core;
using Xwt;
using CalsaVia;
using WelreLio;

using DataIdType = System.UInt32;
using WelreLio.Design;


namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
  public partial class __x____xxx_xx____xxx_x__ : __x_x_xxxxxxxxx__xxx_x_x, ITabbedWindow
  {
    /// <summary>
    /// Shared by all instances. The slider-row builder adds one entry to it for each row built
    /// while the flag below is false.
    /// </summary>
    private static List<__x__xx_xxx__xx_x_x_x_x> __x___xx_xxxx_xx__x__xx = null;


    private static readonly string __x_x_x___x_xx_xx___x_xx = __xxx__xxx____xxxx_x("\u0007jj8\u0015{", "ôâdò\u0083Dî");

    /// <summary>
    /// Checked before each slider row registers its setting in the static list.
    /// </summary>
    private static bool _x_x_xxxx___x_xxx__ = false;

    /// <summary>
    /// Plain holder that pairs a setting object with the id and key its row was built under.
    /// </summary>
    public class __x__xx_xxx__xx_x_x_x_x
    {
      public _xxxxx_x___x______xxx _xxx__xx_x_x_xxxx_x___xx;
      public string __x_xx_xxxx_x__xxxxxxx_;
      public string __xx____xx__xx___xxx_xx_;

      public __x__xx_xxx__xx_x_x_x_x(
              _xxxxx_x___x______xxx setting,
              string id,
              string key)
      {
        _xxx__xx_x_x_xxxx_x___xx = setting;
        __x_xx_xxxx_x__xxxxxxx_ = id;
        __xx____xx__xx___xxx_xx_ = key;
      }
    }

    public override bool ShouldBlockStageInteraction
    {
      get { return false; }
    }


    /// <summary>
    /// Adds an indented row holding one caption, looked up by the key with index 0, with 5 pixels
    /// of margin above and below.
    /// </summary>
    private void _x__xx__xxx__xx_______(Xwt.VBox container, string textKey)
    {
      Xwt.HBox row = new Xwt.HBox{ MarginLeft = 20 };
      row.MarginTop = 5;
      row.MarginBottom = 5;
      row.PackStart(new WelreLio.Win.Xwt.Desktop.Core.__xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(textKey, 0))
      );

      container.PackStart(row);
    }

    /// <summary>
    /// Packs the built widget straight into the container, without the indented wrapper row that
    /// the other helpers use.
    /// </summary>
    private void __xxx___xx__xx_x_xxx__xx(
      Xwt.VBox container,
      string text,
      bool option = false)
    {
      container.PackStart(__xxxx___x__x_____x__xx_(
        text,
        option));
    }

    /// <summary>
    /// Builds a 140-pixel-wide caption from a computed prefix, the key and a computed suffix, then
    /// hands it to the overload that takes a ready label.
    /// </summary>
    private Xwt.HBox ____x_x___xxx_x___xxxxx(
      Xwt.VBox container,
      Xwt.HSlider slider,
      _xxxxx_x___x______xxx setting,
      string id,
      string key)
    {
      var label = new __xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
            __xxx__xxx____xxxx_x("", "Läß\u001B7¬ò\u0083ð")
            + key, 0) + __xxx__xxx____xxxx_x("\u0002", "l¦p´¨=]\u001Boó´Å"))
      {WidthRequest = 140};


      return ____x_x___xxx_x___xxxxx(
        container,
        slider,
        setting,
        id,
        key,
        label);
    }

    private Xwt.HBox ____x_x___xxx_x___xxxxx(
      Xwt.VBox container,
      Xwt.HSlider slider,
      _xxxxx_x___x______xxx setting,
      string id,
      string key,
      Xwt.Label label)
    {
      // Registration happens before any widget is built, so the list follows the order in which
      // rows are created.
      if (!_x_x_xxxx___x_xxx__) {
        __x___xx_xxxx_xx__x__xx.Add (new __x__xx_xxx__xx_x_x_x_x (setting, id, key));
  }
      Xwt.HBox row =
          new Xwt.HBox { Spacing = 0, MarginLeft = 20 };
      // If several rows share the matching key, only the last one built stays in the field.
      if (key == _xx___xx___xx__xxx__x_x) {
        _x__xx_xx__xx__x__x_xxxx = row;
  }

      row.PackStart(label);
      // Row order is the caption, a text widget looked up with index 1, the slider taking the
      // expanding space, then a text widget with index 2.
      row.PackStart(
          __xxx__xxx_x_xxx__xx___x(
          WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
          __xxx__xxx____xxxx_x("})&\":;M:\u0003\u001D\u0019ãÿñõÁÌÃ\u0099", "\u008DÛãëX\u00066XÜ")
          + key, 1), true));
      row.PackStart(slider, true);

      row.PackStart(
          __xxx__xxx_x_xxx__xx___x(
          WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
          __xxx__xxx____xxxx_x("ù\u00ADª¾¶\u0087É¾\u0087\u0099bn`|NDKF\u0012", "ô\u007F{Í<®«pÛ")
          + key, 2), false));


      container.PackStart(row);

      return row;

    }

    /// <summary>
    /// Places a caption built from the setting, id, key and label width (250 by default) in front
    /// of the combo box.
    /// </summary>
    private void _____xx___xx____x_x___xx(
      Xwt.VBox container,
      Xwt.ComboBox comboBox,
      _xxxxx_x___x______xxx setting,
      string id,
      string key,
      int labelWidth = 250)
    {
      Xwt.HBox row = new Xwt.HBox { MarginLeft = 20 };

      row.PackStart(_x___x_x__xxx__x_xxx_xx(
        setting,
        id,
        key,
        labelWidth)
      );


      row.PackStart(comboBox);

      container.PackStart(row);
    }
    #region layout 基函数

    private void __x__x_x___xx_xxxxxxx___(
        Xwt.VBox container,
        Xwt.Widget widget,
        bool visible = true)
    {
      var row = new Xwt.HBox { MarginLeft = 20 };
      row.PackStart(widget);
      container.PackStart(row);

      // Visibility is cleared after packing, so the hidden row stays in the container and can be
      // shown again without repacking.
      if (!visible) { row.Visible = false; }
    }
  #endregion
  }
}
