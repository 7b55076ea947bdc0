/*
 * Defines a command base class and five commands registered under the attribute identifiers
 * "TableTheme.Copy", "TableTheme.Paste", "TableTheme.Import", "TableTheme.Export" and
 * "TableTheme.ClearAttributes". The base decides whether a command is enabled from one static
 * object on ____x_x__xx_xxxx_xx__ and a field on the arguments. It then sends execution into a
 * virtual hook, and each subclass overrides that hook to call into the object through the
 * _______x___xxxxx__xxxx__ property. Import and export run a file dialog filtered on the pattern
 * in _x_x_xx__x___x_xx_x_xx__ and move text between the chosen file and the object. I/O failures
 * go to a logger that all these commands share.
 */
using System;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
     public class _x_x_xxx__x_____x_xxxxx_:_xxxxxx______x_x_xxxxx__
     {

          /// <summary>
          /// A command is enabled only while the shared static object exists. A null args counts as
          /// enabled; otherwise its field must be non-zero, so a field value of 0 disables the
          /// command even when the object is present.
          /// </summary>
          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               return ____x_x__xx_xxxx_xx__._xx_x__xx_x_xxx_xxxx_xxx!=null && (args==null || args._______x_______x_x__x__x!=0);
          }

          /// <summary>
          /// Execution always funnels into the virtual hook, so subclasses override the hook rather
          /// than this method. The base hook does nothing, so a subclass that skips the override
          /// runs as a no-op.
          /// </summary>
          protected override void _xx_xxxx_____xx___x__x_(__x_xxx____xxx_xx_xx_xx_ args)
          {
               _xx_xx_x_____xxxx_____();
          }

          public virtual void _xx_xx_x_____xxxx_____()
          {
          }

          public override bool ____xxx__xxxxxx___x_xx_x
          {
               get
               {
                    return false;
               }
          }

          /// <summary>
          /// Applies a per-character XOR mask. The seed is the sum of the key's first four
          /// characters, truncated to 16 bits, so the key must hold at least four characters.
          /// Because % binds tighter than ^, character i is XORed with (seed + 7*i) % 255. That
          /// value stays in 0..254 and changes only the low eight bits. Example: with seed 100,
          /// index 0 uses 100, index 22 uses 254, and index 23 wraps to 261 % 255 = 6. Running the
          /// result through again with the same key restores the input.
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

          public override bool __________x_x__x__xx____
          {
               get
               {
                    return false;
               }
          }

          /// <summary>
          /// Reads the static value on every access instead of caching it, so subclass hooks always
          /// act on whatever the static currently holds.
          /// </summary>
          public _x_xx_xxx__xxxxx__x_x_ _______x___xxxxx__xxxx__
          {
               get
               {
                    return ____x_x__xx_xxxx_xx__._xx_x__xx_x_xxx_xxxx_xxx;
               }
          }

          /// <summary>
          /// Instance field taken from a static when the command is constructed. Import passes it
          /// two localized strings when a read fails.
          /// </summary>
          protected readonly WelreLio._xx_xx_x___xxx_x_xx__.___xx__xx_xxx_x___ __xxxx____x_x_xxxx__x_xx=_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x;

          public _x_x_xxx__x_____x_xxxxx_()
          {
          }

          /// <summary>
          /// Static and protected, so every subclass logs through this single logger, which is
          /// created once when the type loads.
          /// </summary>
          protected static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger _xx_x__x_x__xx_xxxxxxx__=WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("", ""));
          /// <summary>
          /// Base string, also appended to the default file name that export suggests.
          /// </summary>
          public static string __xx_xxxx__xxxx=Decode("$$*\u001C\0\u0016", "\u001Bç- Ê5\u009D¼");
          /// <summary>
          /// Chosen once when the type loads. When the static flag is true the pattern is the base
          /// string alone; otherwise a prefix is joined in front of it. Both the import and export
          /// filters use this single pattern.
          /// </summary>
          public static string _x_x_xx__x___x_xx_x_xx__=WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ ?
               __xx_xxxx__xxxx :
               Decode("\u0092\u0091", ">±fbÕË¶¡I")+__xx_xxxx__xxxx;
     }

     [____xx___xx_xx_xx_x_xxx_("TableTheme.Copy")]
     public class __xxx__x_xxx__x_x_xxx_x_:_x_x_xxx__x_____x_xxxxx_
     {
          public override void _xx_xx_x_____xxxx_____()
          {
               _______x___xxxxx__xxxx__.______x_x_____xx__xxx();
          }
     }

     [____xx___xx_xx_xx_x_xxx_("TableTheme.Paste")]
     public class _x_x___x_xxx_x___x___xxx:_x_x_xxx__x_____x_xxxxx_
     {
          /// <summary>
          /// Replaces the base check entirely. The command is enabled only if the object exists and
          /// returns non-null from this call. The ?. operator turns a missing object into null, so
          /// the result is false, and the args field is never consulted.
          /// </summary>
          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               return _______x___xxxxx__xxxx__?.__xx_x_xxxxx___x_xx_x_x_()!=null;
          }

          public override void _xx_xx_x_____xxxx_____()
          {
               _______x___xxxxx__xxxx__._x___x_x_x___x_______();
          }
     }

     [____xx___xx_xx_xx_x_xxx_("TableTheme.Import")]
     public class _x___xx_x___x_x__xxx_x_x:_x_x_xxx__x_____x_xxxxx_
     {
          public override void _xx_xx_x_____xxxx_____()
          {
               // The dialog opens on the desktop, with the one filter added below made active and
               // single selection enforced.
               Xwt.OpenFileDialog dialog=new Xwt.OpenFileDialog(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("òÔ¥§½¾Î³\u008F\u0097\u0090a_z|MB\0|Q3%#,\u000B\u0007\u000F\u0018\u001EÑýéûûãÅßß", "¦ï¿`i²)G?\u00AD+"),0,false));
               dialog.CurrentFolder=Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
               dialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("òÔ¥§½¾Î³\u008F\u0097\u0090a_z|MB\0a]!&4\u000B+\u001F\u0001\u0011=ëåõÓûÖÏÁÓ±¼¦¹³", "=Y\u0081\u009E%Æ¸¢ìëiZ\n"),0,false),new string[]{_x_x_xxx__x_____x_xxxxx_._x_x_xx__x___x_xx_x_xx__}));
               dialog.ActiveFilter=dialog.Filters[0];
               dialog.Multiselect=false;

               // Run returns false when the user cancels, and in that case no file is read.
               if(dialog.Run())
               {
                    string fileName=dialog.FileName;
                    // Stays null if reading throws. That is what keeps a failed read from reaching
                    // the object below.
                    string content=null;

                    try
                    {
                         content=System.IO.File.ReadAllText(fileName);
                    }
                    catch(Exception e)
                    {
                         // On failure the user is shown two localized strings, the second
                         // formatted with the chosen path. The exception text is then also logged
                         // together with that path.
                         __xxxx____x_x_xxxx__x_xx.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ºolxtE\u0007dV\\))\u00072\u0004\u0005\nX4éûýëÔ÷ÜÚÞ¯¯¼", "S'E?\u000BìÉl\u000Fp"),0,false),WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("z,-?5\u0006F;\u0017\u001FèîÆñÅÊË\u009Bõ®º¾ª«¶\u009F\u009B\u0099oo|", "§QùK\u009FçxE^áP¨"),1,new string[] {fileName}));

                         _x_x_xxx__x_____x_xxxxx_._xx_x__x_x__xx_xxxxxxx__.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("ÝÊÙßÞá¦\u00A0¢ý\u0096\u008E\u0093\u009D!B\\YS\u0004M@V-g>4(\u000BJV", "S·½ÕÅî\u009F>\u00ADãô\u009C")+fileName+Decode("-1~mI@\u0014_+:;w)\r\t\u001DZõúöÿóÃ\u008BÆÖà®£¥³\u0091\u009EÑ\u0096oskf<P^HTZf+=7\u0007Sz", "µÉó\u0096vX\u0008\n¥í\u008CL\\r;¤_")+$"{e}"),80);
                    }

                    // An empty file still yields a non-null string, so it is passed on to the
                    // object.
                    if(content!=null)
                    {
                         ____x_x__xx_xxxx_xx__._xx_x__xx_x_xxx_xxxx_xxx.__xx_xxxxx_x_xx___xxxx__(content);
                    }
               }
          }

          /// <summary>
          /// Copy of the base helper, needed because the base's Decode is private and calls from
          /// this class cannot reach it.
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

     [____xx___xx_xx_xx_x_xxx_("TableTheme.Export")]
     public class _x_x_xx__x__x__x_x______:_x_x_xxx__x_____x_xxxxx_
     {
          public override void _xx_xx_x_____xxxx_____()
          {
               Xwt.SaveFileDialog dialog=new Xwt.SaveFileDialog(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("áÅÒÖ®¯á\u0082¼\u0086\u0087\u0097\u00ADimbs3aSBV23\u001A4>\u000F\u000F\"\u000C\u0006êèÒòÎÌ", "rf\u008caS\u0097ca~ujab\u0009a6\"]7\u001f$635(\r8\n_ada@``kh\u001dig_kv_\u008db\u009a]_eUb^\f\b\n\u0007\u0012\n\u0014_ti_lih>~\u008ci[\u0082\u007fY+\u0094\u007fqyy{w\u0080Y\u0085\u0091\u007f^`gjL(h^~za@6$\n<@\u0010)\u0088cf|t\u0093\u0084g\u0081f|\u0001\u0004(5Ip_\u007fmY\u0099|tsp\u007f\u0098\u0081\u0083\u0090\u0090k*+\u0098y,\u00a4|1_\u000b\u0014\u000e\u0018\u0016[5xvpsC\u00a7|hn|u\u00ae\u0086q\u00a7\u0091\u008ewuisu\u00008\u00998\u009f]ABHKF\b./%\t'ES!%'\u00a4\u0096e`fwD\u0090zqXuu.p\n\0*Ehd3.!)\"\tTjP]~H\u001d\u00a0|z|\u008c#wvz[ww\u0005/v\u008c^8Qjaf\001\\ivuy\u00a8wtd\u0089\u0080?JKB\u00b4Ë¾Ã®×åñŠôºÿì´ÄµÏ¥ÿÕú\u00d7ÏÑýôýÓé|vcr7\u0004#09>B+XTM\\~c`y\u0082iCNzD#~\u0090\u008c\u0091\u0005\u000b\u00067phgl6+\u0093\u0081qb|}ưesowzw\u000e^{dz\u009c^4"),0,false));
               dialog.CurrentFolder=Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
               dialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("O{xLHI\u001Bh\"(==\u000B\u000E\u0008\u0019\u001E¬ÝñõòÀÿÇÃ\u00AD\u00AD\u0089¿±\u0081¯\u0097\u008AbzffiMD\\", "?\u00b31,:>\u00ad'Fbg\u0011YgZah\u0011\u0017h_\u0017\u0017\n\u0012\u0005\u0007\u0005xⸯ\u008d\u0080ÀÀ¹ÄÀÄ¼Ç½\u0014\u0013\u0003\u0015|}o\u007fi[U]YdkbUpTi=\u008a\u0096]]¯Ó²¾ÜëÞÅ¿ã\u00d1îûæó¶\u00d8\u00c89<;r},BJM>èîÆ9\u0081vRC@]ov:~\""),0,false),new string[]{_x_x_xxx__x_____x_xxxxx_._x_x_xx__x___x_xx_x_xx__}));
               dialog.ActiveFilter=dialog.Filters[0];
               dialog.Multiselect=false;
               // The default name is built from a fixed part, the current local time formatted by
               // a pattern, a separator and the base string.
               dialog.InitialFileName=Decode("ÖøêöÄ\u0085", "\r\u0006\u009EÓ")+DateTime.Now.ToString(Decode("\u0006ÿôí¶ïä\u009DÓÚ", "Λͼ\u008e\u00c7zW,-7)#\u0091|Æ"))+Decode("\u0013", "\0")+_x_x_xxx__x_____x_xxxxx_.__xx_xxxx__xxxx;

               if(dialog.Run())
               {
                    string fileName=dialog.FileName;
                    // The text is fetched only after the user confirms a path, so a cancelled
                    // dialog never calls the object.
                    string content=_______x___xxxxx__xxxx__._xxxx_xxx__x_x___xxx_x_();

                    try
                    {
                         System.IO.File.WriteAllText(fileName,content);
                    }
                    catch(Exception e)
                    {
                         // Unlike import, a write failure is only logged and the user sees no
                         // message.
                         _x_x_xxx__x_____x_xxxxx_._xx_x__x_x__xx_xxxxxxx__.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("\u00ed\u009b©\u0091\u009eb²OJL ó\u0084\u009d\u00a8kg_]`kRm\"#%#,+º\u00ae½\u00a7\u00a5§iIqELeglii}{", "Ëä±n\u008C ")+$"{e}"),107);
                    }
               }
          }

          /// <summary>
          /// Same XOR routine, duplicated here for the same private-access reason as in the import
          /// command.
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

     [____xx___xx_xx_xx_x_xxx_("TableTheme.ClearAttributes")]
     public class ___xx_xxx___x___xx__x:_x_x_xxx__x_____x_xxxxx_
     {
          public override void _xx_xx_x_____xxxx_____()
          {
               _______x___xxxxx__xxxx__.____x_xxxxxxx_xxxxxxx_x_();
          }
     }
}
