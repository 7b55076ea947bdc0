using System.Linq;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.TogglePrivate")]
    public class TogglePrivateCommand : ________x__x_x_x_xx__x_
    {
        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context)
        {
            return ________x__x_x_x_xx__x_.__xxx__xxxxx__x__xx___ && ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xx___xx_xx_x_x_xx_____() && ________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_;
        }

        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context)
        {
            return 
                ________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_ && 
                ________x__x_x_x_xx__x_.___x___x_xx_x__x_xx_x_ && 
                ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)(object)________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____).Kind == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Thing
                && ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)(object)________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____).Id != ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___x__x______x_____xx___._x__x__x__x_x__x_xxx;
        }

        public override bool ______________xx_x_x_xx_(___xxxxx____x_____xxx__x context)
        {
            return ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxxxx_x_x_x______xx__(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id).Thought.ACType == 1;
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ thought = 
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                    _xxxxx_x_x_x______xx__(
                        ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id).Thought;
            if (thought.ACType == 0)
            {
                thought.ACType = 1;
            }
            else if (thought.ACType == 1)
            {
                thought.ACType = 0;
            }
            ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                __x____xx__x_xxxxx_x_xx(
                    new System.Collections.Generic.List<System.Guid>() { ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id }, thought.ACType);
            if (
                System.Linq.Enumerable.Contains(
                    ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__.
                        __xxxxxxx_xx___xx__x_, ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id) 
                && thought.ACType == 1 && ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                    __xxxxxxxx______xx__xx_x)
            {
                ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__.
                    __x________xx_xx_x__(
                        new System.Collections.Generic.List<System.Guid>() { ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)thought).Id }, false);
            }
        }

        public override string ___x_xx_xx_x_x_xx____ => base.___x_xx_xx_x_x_xx____ + Decode("", "");

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
