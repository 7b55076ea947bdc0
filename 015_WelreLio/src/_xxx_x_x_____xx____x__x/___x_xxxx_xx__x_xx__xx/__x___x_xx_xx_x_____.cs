/*
 * Overrides base __x_xx___xx_xxxx_xx__x__ members around the inherited field
 * _xxxx_x__x___xxxx_x_xx. When it is set, the display string gets a decoded suffix, the checked
 * state is the field's ___x__x____x_x_xx_xx_x__ flag taken as is, and the command is enabled;
 * otherwise base decides. Execution passes a target and ______xxxx_xx_______ to
 * _x_x__x___xx_____x_xx_. _x_xx__x___xxx_xxxx_x_xx and _xxxx_x_xxx__x_xx____x make that same call
 * with ______xxx__x_x__x and __xxx__x_x_______.
 */
using Ixlerio;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx;

[_xx_x____xxxxxx__x_xxx__("NotesTable.JustifyColumnLeft")]
public class __x___x_xx_xx_x_____ : __x_xx___xx_xxxx_xx__x__
{
    public override string ____x________x_x_x__xxx_
    {
        get
        {
            if (_xxxx_x__x___xxxx_x_xx == null)
            {
                return base.____x________x_x_x__xxx_;
            }
            return base.____x________x_x_x__xxx_ + DecodeString("\u001B\t\t\n\u001C\u0012ä", "");
        }
    }

    public override string _xxx____xxxxx__x__xxx_x => base._xxx____xxxxx__x__xxx_x + DecodeString("ôÔª¯»·\u0087", "");

    public override bool _xxxxx__x_xx_x__x_x_x_x(_xx___xx_xxxx____x_x _x__x__x__x___x_xx_x__x)
    {
        if (_xxxx_x__x___xxxx_x_xx != null)
        {
            // Unlike the two classes that call _x___xx_xx_xx__xxx_x_x_x, this class does not
            // negate the flag.
            return _xxxx_x__x___xxxx_x_xx.___x__x____x_x_xx_xx_x__;
        }
        return base._xxxxx__x_xx_x__x_x_x_x(_x__x__x__x___x_xx_x__x);
    }

    public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x _x__x__x_x_xxxx_x___xxxx)
    {
        return _xxxx_x__x___xxxx_x_xx != null || (base.___xx_x_x___x___x__xxx_x(_x__x__x_x_xxxx_x___xxxx) && ___x_x_x__x_xx_x__xx);
    }

    public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ _x__xx__xxxxx_____xx___x, bool _x__x_x___x___x_xxx_xx__)
    {
        ___xxx__xx_x____x_xxx_xx target = _x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx;
        // Without the bool argument, the target comes from the argument's ___x__xx__x_xx_xxxx_xxx
        // chain even when the field is set.
        if (_x__x_x___x___x_xxx_xx__ && _xxxx_x__x___xxxx_x_xx != null)
        {
            target = _xxxx_x__x___xxxx_x_xx._xxx____xx_xxxx_xxxx__x_;
        }
        _x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__._x_x__x___xx_____x_xx_(target, __x______xxx_xx______.______xxxx_xx_______);
    }

    private static string DecodeString(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }
}
