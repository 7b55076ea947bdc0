/*
 * Builds a fixed-size window where a license can be typed, pasted or loaded from a file, and
 * applies it once it validates. Every path (Enter, text edits, file load) goes through
 * TryActivate, which parses the text, checks the parsed fields and copies them into shared static
 * state before closing the window. Displayed strings are produced by passing Unscramble output to
 * GetText.
 */
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public class LicenseActivationWindow:_xxx_xx_x_x_xxxxxxx__x__ {
    
        private static readonly ILogger Logger=__xxxx__xxx__xx____xxx_.GetLogger(Unscramble("©miQh@AA\u0018y!89-\u000F\u0017@:\u001AåæøöúçÎÀÒ´¨¤¾±\u008B¨\u009A\u009Bnfw","6&ÑÏ¬#Ò"));
        private Xwt.TextEntry licenseKeyEntry;
        private string licenseFileText="";
        private string previousKeyText="";
    
        public LicenseActivationWindow() {
            Width=550;Height=170;Padding=30;Resizable=false;
            Title=_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("","B\u009B}\u0001Ö"),0,false);
            Xwt.VBox v=new Xwt.VBox();
            Content=v;
            
            Xwt.Label l1=new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("\u0088º»\u008D\u0087\u0088Ø¼fxzl@\\Jy[\"';7\u0005I;\u0005\u001BñëõýÊÔÁóÞ¬¬¢¶ª\u0080\u0088","ó\u008AÆ\u0087Æ¦ÑjKm"),0,false)){Wrap=Xwt.WrapMode.Word};
            Xwt.TextEntry t=new _xx___xxx_x__xxxx_xx();
            t.Text=___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x._xxx_xx__x__xx____xx__xx._________x__x_x___x____x+Unscramble("","g¸9ç\u000B½»¶")+__xx_x___xx_xxx_x____x.__xx_xx__x_xxx_x_x__._x_xxxx_x__xxx__x_x_xx_;
            Xwt.Label l2=new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("",""),0,false)){MarginTop=30};
            Xwt.Button b=new _x_xx__xxxxxx_x_x_x_xx_x(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("","\u009CºzÑ¶\n\u0091Ù#¡dN\u0016D"),0,false));
            b.Clicked+=OnLoadFileClicked;
            Xwt.Label l3=new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("ÖðÁËÁÒ\u0092\u0082©¥±©\u0087\u0099\u0091´el}qqC\u0003{I",""),0,false)){TextAlignment=Xwt.Alignment.Center};
            Xwt.Label l4=new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("",">+KÐ7|"),0,false));
            licenseKeyEntry=new _xx___xxx_x__xxxx_xx();
            licenseKeyEntry.KeyPressed+=(sender,e)=>{if(e.Key==Xwt.Key.Return||e.Key==Xwt.Key.NumPadEnter){TryActivate(licenseKeyEntry.Text,true);}};
            // A jump of more than one character at once, as from a paste, is tried with errors
            // shown; ordinary typing is tried silently and recorded as the baseline for the next
            // comparison.
            licenseKeyEntry.Changed+=(sender,e)=>{if(licenseKeyEntry.Text.Length-previousKeyText.Length>1){TryActivate(licenseKeyEntry.Text,true);}else{TryActivate(licenseKeyEntry.Text,false);previousKeyText=licenseKeyEntry.Text;}};
            v.PackStart(l1);v.PackStart(t);v.PackStart(l2);v.PackStart(b,true);v.PackStart(l3,true);Xwt.HBox h=new Xwt.HBox();
            h.PackStart(l4);h.PackStart(licenseKeyEntry,true);
            v.PackStart(h);
    
            // Puts the text built for t on the clipboard as soon as the window opens.
            Xwt.Clipboard.SetText(t.Text);
        }
        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of key[0] to key[3]
        /// truncated to a char, so key needs at least four characters. Example: a seed of 300 gives
        /// masks 45 at i=0 and 52 at i=1. The mask is under 255, so only the low eight bits change,
        /// and applying the same key twice returns the input.
        /// </summary>
        private static string Unscramble(string text,string key) {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i]=(char)(chars[i]^((seed+i*7)%255));
            }
            return new string(chars);
        }
        /// <summary>
        /// showError decides whether a rejected text raises a message; silent calls let partial
        /// keys fail quietly while typing.
        /// </summary>
        private void TryActivate(string licenseText,bool showError) {
            __xxx_xx_x____x_xxxx__x_._xxx__xxx___x_xx_xxx__xx h=null;
            // h stays null when parsing fails, which sends control to the error branch.
            __xxx_xx_xxxx___xx_xxx__.__xxx__x___xx__xxxx__x<__xxx_xx_x____x_xxxx__x_._xxx__xxx___x_xx_xxx__xx>(licenseText,out h);
            if(h!=null&&__xx_x___xx_xxx_x____x.___xxx_xx____xx_xx__xx_x._x__xxx_xxxx__x_x___xxxx(h.LVUntil,h.LVer,h.___xx________x_xx_xx_x__,h.LHCheck)){
                // The flag is read before the four assignments and again after them, so the prompt
                // appears only when these fields move it from false to true.
                bool wasLicensed=__xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx___x__xx_x_xx___=h.LVer;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____xx___x_x___x__x___xx=h.LVUntil;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxxxx_xx___xxxxxx=h.LHCheck;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx___x__x_x_xxxxx__=h.___xx________x_xx_xx_x__;
                // The follow-up call runs only when the dialog's returned text equals the compared
                // GetText value; the window closes on every successful check either way.
                if(!wasLicensed && __xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_ && __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("D{ur[AEGS.&a\u0003-\u0003\u0019\u0013\u001DåÃëáùÀÞÔÜ",""),0,false),_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("ÕèÄÍêÒÔ°¢½·Î²\u009E\u0092\u008Eeow]ESKVH&.",""),1,false),new string[]{_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("",""),0,false),_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("·\u0089p\u007F}w\u000EdO[_&&","¿·o\u000Ftá\u001C>ì÷±né\u0004W"),0,false)})==_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("rBJ1#=t.#","ôØ}äðT27@"),0,false)){
                    __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._____xx_xx_xxx_xx___x_x_(true);
                }
                Close();
            }else if(showError){
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("","\u0097sÑ?r\u009Ac~9"),0,false),_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("F`q{qB\u0002rY5!97)\u0001$\u0014\u001Fìîàð²êÄÒ×Í´¨·¯®\u0080\u0093\u0092\u0090uh",";C\u0096ì®7bë\u009AÄ"),0,false));}
        }
        /// <summary>
        /// Cancelling the dialog does nothing; a chosen file is read whole and always tried with
        /// errors shown.
        /// </summary>
        private void OnLoadFileClicked(object sender,System.EventArgs e) {
            Xwt.OpenFileDialog dialog=new Xwt.OpenFileDialog(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("","\u0084úÓðð¶"),0,false));
            dialog.Multiselect=false;
            if(dialog.Run()==true){
                using(System.IO.StreamReader t=new System.IO.StreamReader(dialog.FileName)){
                    licenseFileText=t.ReadToEnd();
                }
                TryActivate(licenseFileText,true);
            }
        }
        /// <summary>
        /// Hides the base Close, so calls through this type, including the one in TryActivate, set
        /// Decorated to true before closing.
        /// </summary>
        public void Close() {
            Decorated=true;base.Close();
        }
      }
}
