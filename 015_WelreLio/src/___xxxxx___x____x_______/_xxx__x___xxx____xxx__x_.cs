/*
 * Builds a dialog's buttons from a default label and any number of other labels, and records which
 * label was chosen before closing. Every path goes through ChooseButton, including the stored
 * delegate and each click handler. A subclass can block that choice by overriding the virtual
 * property to return false.
 */
using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
  public class _xxx__x___xxx____xxx__x_ : ___x____x_____x_xxxxxx_
  {
    public _xxx__x___xxx____xxx__x_()
    {

    }

    public void ____x_x_x__x_xx(string defaultButtonLabel, params string[] otherButtonLabels)
    {
      __xxxx___x__xxx_x___xx = new __x__x__x___x______xxxx_(defaultButtonLabel);

      // The default button is marked IsDefault only when the first flag is set, or when the second
      // flag is set and the OS major version is at least 14.
      if (WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x || (WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ && Environment.OSVersion.Version.Major >= 14))
      {
        __xxxx___x__xxx_x___xx.IsDefault = true;
      }

      __x_x_x_xxx_xxxx___xx___ = delegate()
      {
        ChooseButton(__xxxx___x__xxx_x___xx.Label);
      };

      __xxxx___x__xxx_x___xx.Clicked += (sender, e) =>
      {
        ChooseButton(__xxxx___x__xxx_x___xx.Label);
      };

      Button[] array = new Button[otherButtonLabels.Length];

      for (int i = 0; i < array.Length; i++)
      {
        array[i] = new __x__x__x___x______xxxx_(otherButtonLabels[i]);

        // Copied into a local for each iteration so that each handler reports its own button's
        // label.
        string buttonLabel = array[i].Label;
        array[i].Clicked += (sender, e) =>
        {
          ChooseButton(buttonLabel);
        };

        _xx___xx_x__xxx__xx____.Add(array[i]);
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

      _xxxxxxx_x__xx____x__xxx = label;

      Close();
    }
  }
}
