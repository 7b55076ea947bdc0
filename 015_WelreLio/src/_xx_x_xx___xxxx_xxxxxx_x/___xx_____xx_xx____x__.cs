// Moved out of About_CommonDialog.cs unchanged (that file's other class, __xxxx____x____xxx______, waits on its
// base _x___x__xxxxxxxxx__x_, declared nowhere); NoticeDialog, which DistribHelpers opens, derives from this one.
using System;
using WelreLio.___xx_x_x_x_x__xx____x__;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
    {
    public class ___xx_____xx_xx____x__ : _x_x__x____x_x_xx_xx_x_
        {

        public ___xx_____xx_xx____x__()
            {
            }


        public void ___x____x___x_x_xxx_____(string _xxx_xxx_x_xx__x_xxx_xxx,params string[] ______x__x__xxxx___xxxx_)
            {
            
            _x__xx__xx___xx__xxxx_x_ = new ______x_xx____x__x__xx_(_xxx_xxx_x_xx__x_xxx_xxx);
                #pragma warning disable CS0429 
            if(WelreLio.____x___xxxxx_x_xx_xxxx.___x_xx___xxxxxxx_xxx__x._______x_x_xx___xxx_x_x || (WelreLio.____x___xxxxx_x_xx_xxxx.___x_xx___xxxxxxx_xxx__x._x_x__xx_____x____xxxxx_ && Environment.OSVersion.Version.Major >= 14) )
                _x__xx__xx___xx__xxxx_x_.IsDefault = true;
                #pragma warning restore CS0429
            ___xxx_x_xxx_x_x_x_xxxxx = delegate
                {
                CloseWithResult (_x__xx__xx___xx__xxxx_x_.Label);
                };
            _x__xx__xx___xx__xxxx_x_.Clicked += delegate
                {
                CloseWithResult (_x__xx__xx___xx__xxxx_x_.Label);
                };

            Xwt.Button[] buttons = new Xwt.Button[______x__x__xxxx___xxxx_.Length];
            for (int index = 0;
                index < buttons.Length;
                index++)
                {
                buttons[index] = new ______x_xx____x__x__xx_ (______x__x__xxxx___xxxx_[index]);
                string buttonLabel = buttons[index].Label;
                buttons[index].Clicked += delegate
                    {
                    CloseWithResult (buttonLabel);
                    };
                __xx_xxxxx_x___xx__xxx.Add (buttons[index]);
                }
            }

        
        public virtual bool CanClose
            {
            get
                {
                return true;
                }
            }

        void CloseWithResult(string result)
            {
            if(!CanClose)
                return;
            ___xx_xxx______xxx_xx_xx = result; 
            Close ();
        }
    }
}
