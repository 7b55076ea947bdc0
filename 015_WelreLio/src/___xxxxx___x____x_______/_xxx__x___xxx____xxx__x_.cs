using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
  public class _xxx__x___xxx____xxx__x_ : _xxx__xxx___xx___x_xxx
  {
    public _xxx__x___xxx____xxx__x_()
    {

    }

    public void ____x_x_x__x_xx(string defaultButtonLabel, params string[] otherButtonLabels)
    {
      _x__xx__xx___xx__xxxx_x_ = new _xxxx__xx_xx_x__x_x____x(defaultButtonLabel);

      if (global::WelreLio.Common.PlatformInfo.SupportsAccessibleText || (global::WelreLio.Common.PlatformInfo.IsGtk && Environment.OSVersion.Version.Major >= 14))
      {
        _x__xx__xx___xx__xxxx_x_.IsDefault = true;
      }

      ___xxx_x_xxx_x_x_x_xxxxx = delegate()
      {
        ChooseButton(_x__xx__xx___xx__xxxx_x_.Label);
      };

      _x__xx__xx___xx__xxxx_x_.Clicked += (sender, e) =>
      {
        ChooseButton(_x__xx__xx___xx__xxxx_x_.Label);
      };

      Button[] array = new Button[otherButtonLabels.Length];

      for (int i = 0; i < array.Length; i++)
      {
        array[i] = new _xxxx__xx_xx_x__x_x____x(otherButtonLabels[i]);

        string buttonLabel = array[i].Label;
        array[i].Clicked += (sender, e) =>
        {
          ChooseButton(buttonLabel);
        };

        __xx_xxxxx_x___xx__xxx.Add(array[i]);
      }
    }

    public virtual bool __x_xx__x___x___x___x___
    {
      get
      {
        return true;
      }
    }

    private void ChooseButton(string label)
    {
      if (!__x_xx__x___x___x___x___)
      {
        return;
      }

      ___xx_xxx______xxx_xx_xx = label;

      Close();
    }
  }
}
