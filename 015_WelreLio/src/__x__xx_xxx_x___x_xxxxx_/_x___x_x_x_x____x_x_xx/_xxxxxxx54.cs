/*
 * Mirrors the table-theme commands for a second static object, registering "NotesTheme.*" commands
 * for copy, paste, paste colors, export and import. The base enables a command from that object
 * and an argument field. It then sends execution into a virtual hook that each subclass overrides
 * to call into the object exposed by __xxx__xxx_x_x__xxx____. Export writes the object's text to a
 * file chosen in a save dialog, and import reads a file chosen in an open dialog and hands its
 * text to the object. Both dialogs filter on the pattern in _xxxx__xxxx__x_x___xx_, and failures
 * go to a logger shared by this family.
 */
using System;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
     public class __xxxx_____x_____xxxxxx_:_xxxxxx______x_x_xxxxx__
     {

          /// <summary>
          /// Same rule as the table family: the static object must exist. A null args counts as
          /// enabled, while a zero field disables the command.
          /// </summary>
          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               return ____x_x__xx_xxxx_xx__.___xx__xxxxxxx__xxxxxx!=null && (args==null || args._______x_______x_x__x__x!=0);
          }

          /// <summary>
          /// XORs character i with (seed + 7*i) % 255, where the seed is the 16-bit sum of the
          /// key's first four characters, so the key needs at least four characters. For example,
          /// seed 10 gives masks 10, 17, 24 for the first three characters.
          /// </summary>
          private static string Decode(string text,string key)
          {
               char seed=(char)(key[0]+key[1]+key[2]+key[3]);
               char[] chars=text.ToCharArray();
               for(int i=0;i<chars.Length;i++)
               {
                    chars[i]=(char)(chars[i]^(seed+i*7)%255);
               }
               return new string(chars);
          }

          /// <summary>
          /// Every command in this family runs through the hook below, which is empty unless a
          /// subclass overrides it.
          /// </summary>
          protected override void _xx_xxxx_____xx___x__x_(__x_xxx____xxx_xx_xx_xx_ args)
          {
               ___x__xxx___x_x__xx_xx();
          }

          public virtual void ___x__xxx___x_x__xx_xx()
          {
          }

          /// <summary>
          /// Both flag overrides are constant, so these commands report false for the two base
          /// flags whatever the object's state.
          /// </summary>
          public override bool ____xxx__xxxxxx___x_xx_x
          {
               get
               {
                    return false;
               }
          }

          public override bool __________x_x__x__xx____
          {
               get
               {
                    return false;
               }
          }

          /// <summary>
          /// A live read of the static, so hooks see a replaced or null object immediately.
          /// </summary>
          public ___x__x_____x_x__x_x___x __xxx__xxx_x_x__xxx____
          {
               get
               {
                    return ____x_x__xx_xxxx_xx__.___xx__xxxxxxx__xxxxxx;
               }
          }

          /// <summary>
          /// Taken from a static when each command is constructed. Import uses it to show the user
          /// a message when reading fails.
          /// </summary>
          protected readonly WelreLio._xx_xx_x___xxx_x_xx__.___xx__xx_xxx_x___ _x__x_x_x_xx_xxx___x__x=_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x;

          public __xxxx_____x_____xxxxxx_()
          {

          }

          /// <summary>
          /// Created once when the type loads and shared by all five commands through the base
          /// type.
          /// </summary>
          protected static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger __xxx____x___xx_x_xx_xx=WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$RwrKLZ_1g\u001E8*\0\u001F'\u0012äåêÕòÉÆÓ×¤\u0085¯¦¹", "G,¦\u007FA"));
          /// <summary>
          /// Base string, also appended to the default export file name.
          /// </summary>
          public static string __x_xxx__xx_xx_____x_x_=Decode("\u0013÷ÿëõÅ", "\u0081ov\u0016çL¬\u009C&A]ìY");
          /// <summary>
          /// Fixed when the type loads: the bare base string when the static flag is true,
          /// otherwise a prefix joined in front of it.
          /// </summary>
          public static string _xxxx__xxxx__x_x___xx_=WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ ?
               __x_xxx__xx_xx_____x_x_ :
               Decode("yt", "ý\u0087TyÝ ")+__x_xxx__xx_xx_____x_x_;
     }

     [____xx___xx_xx_xx_x_xxx_("NotesTheme.Copy")]
     public class _xxxxxxxx__x___x__x__x_:__xxxx_____x_____xxxxxx_
     {
          public override void ___x__xxx___x_x__xx_xx()
          {
               __xxx__xxx_x_x__xxx____._xx_____xxx____x_xxx_xx_();
          }
     }

     [____xx___xx_xx_xx_x_xxx_("NotesTheme.Paste")]
     public class _x__xxx_x_xxx__xxxxxx_:__xxxx_____x_____xxxxxx_
     {
          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               // Paste and PasteColors share this check. They are enabled only when the object
               // returns non-null from this call, a missing object yields false through ?., and
               // args is ignored.
               return __xxx__xxx_x_x__xxx____?._x____xx____x__xx_xx_xx_()!=null;
          }

          public override void ___x__xxx___x_x__xx_xx()
          {
               __xxx__xxx_x_x__xxx____.____xxx___xxx_____x_xxx_();
          }
     }

     [____xx___xx_xx_xx_x_xxx_("NotesTheme.PasteColors")]
     public class __xx___xxx_____xxxxxx_:__xxxx_____x_____xxxxxx_
     {
          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               return __xxx__xxx_x_x__xxx____?._x____xx____x__xx_xx_xx_()!=null;
          }

          /// <summary>
          /// Uses the same enabling rule as Paste but performs a different action on the object.
          /// </summary>
          public override void ___x__xxx___x_x__xx_xx()
          {
               __xxx__xxx_x_x__xxx____._xxx____xx___xxx__xx__xx();
          }
     }

     [____xx___xx_xx_xx_x_xxx_("NotesTheme.Export")]
     public class __x_xx___x_xxxx_xxx_xx_:__xxxx_____x_____xxxxxx_
     {
          public override void ___x__xxx___x_x__xx_xx()
          {
               // Opens on the desktop with one active filter and single selection.
               Xwt.SaveFileDialog dialog=new Xwt.SaveFileDialog(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("GcptpA\u0003zT6,#\u00036\0\u0001\u0016TÄðÿùïÐåÝÍ¥´\u009D¡¥\u008F\u008F·\u0091lb", ""),0,false));
               dialog.CurrentFolder=Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
               dialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("sW$ <=O&\0\u0002\u0018÷ßúüÍÂ\u0080ûÓ·¯¢\u008B«\u009F\u0081\u0091½jft\\zUNFR2=980", "\u000C@ Ê´x\u0014"),0,false),new string[]{__xxxx_____x_____xxxxxx_._xxxx__xxxx__x_x___xx_}));
               dialog.ActiveFilter=dialog.Filters[0];
               dialog.Multiselect=false;
               // The suggested name is a fixed part, the current local time in a formatted
               // pattern, a separator and the base string.
               dialog.InitialFileName=Decode("þÀÂ®¬ý", "\rkrÂ¿GxÓ4\u0012J")+DateTime.Now.ToString(Decode(";0).s(!^\u001Eå", "¼Õó»Ú\u001B5\u009A\u008D"))+Decode("\u00A0", "\u00c2")+__xxxx_____x_____xxxxxx_.__x_xxx__xx_xx_____x_x_;

               if(dialog.Run())
               {
                    string fileName=dialog.FileName;
                    // The text is requested only after the user confirms a path, so cancelling
                    // leaves the object untouched.
                    string content=__xxx__xxx_x_x__xxx____._xxx_xx_xx_____xx_();

                    try
                    {
                         System.IO.File.WriteAllText(fileName,content);
                    }
                    catch(Exception e)
                    {
                         // Failure is only logged with the exception text, and the user is shown
                         // nothing, as in the table export.
                         __xxxx_____x_____xxxxxx_.__xxx____x___xx_x_xx_xx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("\u008E»®\u008E\u008DÐ\u0099\u0091r-ciK]U\u0017p*86)5\0\n\u001B\u0018ÀâóõÏÀ\u0080öÉ±¸´¶«²\u0085\u0091\u0096f*ew?BDGPb(#w\u00146#=@\u008B", "%|ÃhV\rjS\u00A0R\u0008¸ú")+$"{e}"),93);
                    }
               }
          }

          /// <summary>
          /// Duplicate of the base helper, because the base's Decode is private.
          /// </summary>
          private static string Decode(string text,string key)
          {
               char seed=(char)(key[0]+key[1]+key[2]+key[3]);
               char[] chars=text.ToCharArray();
               for(int i=0;i<chars.Length;i++)
               {
                    chars[i]=(char)(chars[i]^(seed+i*7)%255);
               }
               return new string(chars);
          }
     }

     [____xx___xx_xx_xx_x_xxx_("NotesTheme.Import")]
     public class _xxxxx____x__xx_xxx:__xxxx_____x_____xxxxxx_
     {
          public override void ___x__xxx___x_x__xx_xx()
          {
               Xwt.OpenFileDialog dialog=new Xwt.OpenFileDialog(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("¢\u0084\u0095\u0097lm?VpRHGo*,=2p,\u0001\u0003\u0015óüÁùéÁØáÍ¹««\u0093µ\u008F\u008F", ";\u0095ªkÜíÃ>/¬ï3\u0018MX\u000F"),0,false));
               dialog.CurrentFolder=Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
               // Uses the same filter pattern as export, so files written by export are offered
               // here.
               dialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("","×¾£47Z::D31B;CDP*%98"),0,false),new string[]{__xxxx_____x_____xxxxxx_._xxxx__xxxx__x_x___xx_}));
               dialog.ActiveFilter=dialog.Filters[0];
               dialog.Multiselect=false;

               if(dialog.Run())
               {
                    string fileName=dialog.FileName;
                    // Remains null if reading throws, which prevents a failed read from being
                    // passed on.
                    string content=null;

                    try
                    {
                         content=System.IO.File.ReadAllText(fileName);
                    }
                    catch(Exception e)
                    {
                         // Shows the user two localized strings, the second formatted with the
                         // path, then logs the path and the exception.
                         _x__x_x_x_xx_xxx___x__x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ÊüýÏÅÖ\u0096ñ©¹±¨¶\u0081\u0095\u009A\u009B(DykM[DgL*.??\u000C", "Ì\u0005Üß"),0,false),WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ðÿù¬®«µ<{\u008bºº¾\u007f¿ÆÈÅ¡×ä\u009e\u009eÖÍÁ´¯©¥÷µ¹¹t|U_bZSQÌÏÎÅÃÉ¿Å³»¹ßâÞâ×á¹*.èßãöÏò·´·\u008dmòÛ½¾\u007fypy{(}rfppdgb{omsϾ©oluxy#\\bmiW\u00beÀ·¸¾´\u00c0¾¹¥¹.Y¼ÓÞÐÕà̦-?ìõñþÏ <((3", "Ðîði"),1,new string[] {fileName}));

                         __xxxx_____x_____xxxxxx_.__xxx____x___xx_x_xx_xx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("y.=#2}\n\u0004\u0006Yòâïñ¼éùþö\u009F\u00A0¿»¶Â\u0099\u0091\u0083\u0096&*", "ó\u001BS×6\u0013¬\u009Bú£JQ")+fileName+Decode("ÑÝc~|w\u0001LFEVd<:<\u000EG\u001A\u0007\u0005êäö¸ëÉ\u008DÝÖ²¦¢£þ\u008B\u0083\u0087\u009Fq)ccgII\u0013\\($*lW", "")+$"{e}"),116);
                    }

                    // An empty file is still non-null and is handed to the object.
                    if(content!=null)
                    {
                         ____x_x__xx_xxxx_xx__.___xx__xxxxxxx__xxxxxx.___x__xx_x_xx__xx__x_(content);
                    }
               }
          }

          /// <summary>
          /// Same XOR routine, required here because the base copy is private.
          /// </summary>
          private static string Decode(string text,string key)
          {
               char seed=(char)(key[0]+key[1]+key[2]+key[3]);
               char[] chars=text.ToCharArray();
               for(int i=0;i<chars.Length;i++)
               {
                    chars[i]=(char)(chars[i]^(seed+i*7)%255);
               }
               return new string(chars);
          }
     }
}
