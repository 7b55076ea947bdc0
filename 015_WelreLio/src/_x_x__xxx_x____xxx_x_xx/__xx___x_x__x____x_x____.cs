/*
 * Wraps a panel built from a model, an owner and an attachment source in a 500 by 400 view. The
 * constructor stores the source both in a static field shared by every instance and in a private
 * field, then builds the content. The panel gets a delegate that disposes this object. Dispose
 * clears the static field only if it still holds this instance's source.
 */
using System;
using Xwt;
using SkiaSharp;
using Xwt.Drawing;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx {
  public class __xx___x_x__x____x_x____: ___x__xx__x__x____xxxxx_ {
    /// <summary>
    /// Shared by every instance, so the most recently constructed instance's source wins.
    /// </summary>
    public static IAttachmentSource _xx____xxxxxx_xxxx__xx_x;
    IAttachmentSource _ownSource;
    __x_xxx____xx_x_x__x_xxx _model;
    public WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_.____x____xx_____xxxx_xx_ _x_xx___xxxx__xx_x__xxx;
    __xxxxxxx__x_x__xxx_x___ _panel;
    __x___x__x_x_x_x__x_xx_ _owner;
    /// <summary>
    /// The static field is set before BuildContent because BuildContent passes the static field,
    /// not the parameter, to the panel.
    /// </summary>
    public __xx___x_x__x____x_x____(IAttachmentSource attachmentSource, __x_xxx____xx_x_x__x_xxx model, __x___x__x_x_x_x__x_xx_ owner, bool readOnly): base(owner) {
      _xx____xxxxxx_xxxx__xx_x = attachmentSource;
      _ownSource = attachmentSource;
      _model = model;
      _owner = owner;
      BuildContent(readOnly);
    }
    void BuildContent(Boolean readOnly) {
      Height = 400;
      Width = 500;
      var box = new Xwt.HBox {
        Margin = 10
      };
      // The delegate lets the panel dispose this containing object.
      _panel = new WelreLio._x_x__xxx_x____xxx_x_xx.__xxxxxxx__x_x__xxx_x___(_model, _owner, delegate {
        Dispose();
      });
      WelreLio._x_x__xxx_x____xxx_x_xx.__xxxxxxx__x_x__xxx_x___.__x_x_xx__xxxxx_xxx__x();
      ((WelreLio._x_x__xxx_x____xxx_x_xx.__xxxxxxx__x_x__xxx_x___)_panel).__x__xx__xxx____x____xxx(_xx____xxxxxx_xxxx__xx_x, readOnly);
      // Read only after the panel has received the source and readOnly flag, so it reflects the
      // panel after that setup.
      _x_xx___xxxx__xx_x__xxx = ((WelreLio._x_x__xxx_x____xxx_x_xx.__xxxxxxx__x_x__xxx_x___)_panel)._xxx______x_x__xxxx____x;
      // In Xwt the two true arguments are expand and fill, so the panel takes all the box's space
      // inside the 10 margin.
      box.PackStart(((WelreLio._x_x__xxx_x____xxx_x_xx.__xxxxxxx__x_x__xxx_x___)_panel), true, true);
      Content = box;
    }
    protected override void Dispose(bool disposing) {
      // Clears the shared static source, unless another open instance has set it since.
      if (object.ReferenceEquals(_xx____xxxxxx_xxxx__xx_x, _ownSource))
        _xx____xxxxxx_xxxx__xx_x = null;
      base.Dispose(disposing);
    }
  }
}
