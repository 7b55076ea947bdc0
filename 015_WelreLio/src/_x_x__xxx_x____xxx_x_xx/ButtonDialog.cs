/*
 * Builds a dialog in which every button closes it and leaves the clicked button's label as the
 * result. AddButtons creates the title button and then one extra button per label. Every path goes
 * through CloseWithResult, which stores the label and closes unless CanClose returns false.
 */
using System;

using Xwt;
using Xwt.Drawing;

using WelreLio.Client.Options;
using WelreLio.Common.Client.Other.Interfaces;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class ButtonDialog : ___xxx___x____xxx__xx_x
    {
        public ButtonDialog()
        {
        }

        public void AddButtons(String title, params String[] labels)
        {
            _x_______xx__x_x__x_xxxx = new _xx_x____x___xxx____x__x(title);
            // && binds tighter than ||, so the title button becomes the default on any Windows
            // system but on Mac only when the OS major version is at least 14.
            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows || WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac && Environment.OSVersion.Version.Major >= 14)
            {
                _x_______xx__x_x__x_xxxx.IsDefault = true;
            }
            _x__xxxxx____xx_x__xx_ = () => 
            {
                CloseWithResult(_x_______xx__x_x__x_xxxx.Label);
            };
            _x_______xx__x_x__x_xxxx.Clicked += (sender, e) => 
            {
                CloseWithResult(_x_______xx__x_x__x_xxxx.Label);
            };

            var labelBtns = new Button[labels.Length];
            for (int i = 0; i < labelBtns.Length; ++i)
            {
                labelBtns[i] =  new _xx_x____x___xxx____x__x(labels[i]);
                // The label is copied on each pass so that each handler closes with its own text
                // rather than reading the loop index after the loop has finished.
                var label = labelBtns[i].Label;
                labelBtns[i].Clicked += (sender, e) => 
                {

                    CloseWithResult(label);
                };
                ____xx__xx____xxxx_x_xxx.Add(labelBtns[i]);
            }

        }

        public virtual bool CanClose
        {
            get { return true; }
        }

        private void CloseWithResult(string result)
        {
            // Subclasses can override CanClose to keep the dialog open; in that case no result is
            // stored either.
            if (!CanClose) return;
            __xxxxxxx_____xx_xx__ = result;
            Close();
        }
    }
}
