namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
     [____xx___xx_xx_xx_x_xxx_("Options.CommandSearch")]
     public class CommandSearchShortcut:_xxxxxx______x_x_xxxxx__
     {

          public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ args)
          {
               return _xxxxxx______x_x_xxxxx__.__xx_xx___xx_x_xxxx___x;
          }

          protected override void _xx_xxxx_____xx___x__x_(__x_xxx____xxx_xx_xx_xx_ args)
          {
               _xxxxxx______x_x_xxxxx__.___xx__x_____xx___x_x__x.__xx___xxxxxx__xx___xx__.____x__x_x__xx_x___x__xx(false);
               _x__xxx___xxxxx_.___x_x_x__x_x_x_xxx___xx();
               _xxxxxx______x_x_xxxxx__.___xx__x_____xx___x_x__x._x___x_x_x__x_xx__xxxx_x.SetFocus();
               _xxxxxx______x_x_xxxxx__.___xx__x_____xx___x_x__x._x___x_x_x__x_xx__xxxx_x._x_xx_xxxx____x_xx=Decode("\\", "\u00AD§k²ð\u0080¼S\u0097");
          }

          public override bool __________x_x__x__xx____
          {
               get
               {
                    return false;
               }
          }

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

          public CommandSearchShortcut()
          {

          }
     }
}
