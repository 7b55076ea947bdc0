// A class of About_CommonDialog.cs, in a file of its own (that file's other class, __xxxx____x____xxx______, waits on its
// base _x___x__xxxxxxxxx__x_, declared nowhere); NoticeDialog, which DistribHelpers opens, derives from this one.
using System;
using WelreLio.___xx_x_x_x_x__xx____x__;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
    {
    public class ___xx_____xx_xx____x__ : WelreLio.Dialogs.DialogBase
        {

        public ___xx_____xx_xx____x__()
            {
            }


        public void ___x____x___x_x_xxx_____(string _xxx_xxx_x_xx__x_xxx_xxx,params string[] ______x__x__xxxx___xxxx_)
            {
            
            this.primaryButton = new ______x_xx____x__x__xx_(_xxx_xxx_x_xx__x_xxx_xxx);
                #pragma warning disable CS0429 
            if(WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows || (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && Environment.OSVersion.Version.Major >= 14) )
                this.primaryButton.IsDefault = true;
                #pragma warning restore CS0429
            this.acceptAction = delegate
                {
                CloseWithResult (this.primaryButton.Label);
                };
            this.primaryButton.Clicked += delegate
                {
                CloseWithResult (this.primaryButton.Label);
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
                this.buttons.Add (buttons[index]);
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
            this.result = result; 
            Close ();
        }
    }
}
