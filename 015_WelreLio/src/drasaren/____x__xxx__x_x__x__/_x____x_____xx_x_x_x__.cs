/*
 * Refuses, with a message, to act while any instance of the brain is open. Otherwise it asks for
 * confirmation and goes on only when the dialog returns the expected localized text. On a
 * background task it then deletes the file at the path derived from the brain and calls the
 * registry method with the brain's id, its name, a database service and true. That work is
 * bracketed by a start call whose id is passed to a matching end call. The command is available
 * only when a base flag is set and the brain's storage kind is LocalOnly or LocalAndCloud.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.drasaren.____x__xxx__x_x__x__;

[_xxxxx__xx_x_xx__x_____("Brain.DeleteLocalBrain")]
public class _x____x_____xx_x_x_x__ : __xx___x_x___xxx_xxxx__x
{
    protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x parameter)
    {
        var brain = __xx_xxxx___x_x_x__xx__x;
        ___x__x___xxx__xxxx_____.__xxx_x__xx_x_x_x__xxx_.__x__xx__x_xxx_xx__xx_x();
        var openInstances = ___x__x___xxx__xxxx_____.__x__x_xx_xx__x_xxxxxx.__xx_xxxxxxx__x_xx_x_x_(brain.____xx__xxx_x_xx___x___);
        // Any open instance, matched by the brain's id, blocks deletion: the message is shown and
        // nothing is removed.
        if (openInstances.Count() > 0)
        {
            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
                _xxx__x__x__x_x_xx_x_x__.GetText(_x_xxx__xx____x__x__x_x("bDUW-.~\u0013;\t\t\u0007\u001FÃúîÿó\u008AÿÛÍ¬¢", ""), 0, false),
                _xxx__x__x__x_x_xx_x_x__.GetText(
                    _x_xxx__xx____x__x__x_x("Ó÷ÄÀÜÝï\u008Cªº¸\u0090\u008E°\u008B`aa8_VJ[W\t)\u001B&9", ",¤f`"), 0, false
                )
            );
            return;
        }
        var confirmDialog = new _xx_x__x_x__xxxxxx__(brain._x_x_x_xx___xx_x___xxxxx, false);
        // Any result other than this text, including null, cancels the deletion.
        if (confirmDialog.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x) == _xxx__x__x__x_x_xx_x_x__.GetText(
            _x_xxx__xx____x__x__x_x("oAO6&>y\u001A\0\0\u0016\u000Eä", "®\u0008\u0084ñþ"), 0, false)
        )
        {
            _xx_x_xx_xx_______xxx.EnableExceptionLogging(Task.Run(() =>
            {
                var id = ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_.______xx_x_____x_xxxxx(
                    _xxx__x__x__x_x_xx_x_x__.GetText(_x_xxx__xx____x__x__x_x("", ""), 0, false)
                );
                string filePath = ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x.__xxxx_x___xxx___x___xxx(
                    brain._x_x_xx______xxxx_xxx_x,
                    false
                );
                // The file is deleted only when it exists; the registry call below runs either
                // way.
                if (File.Exists(filePath))
                    File.Delete(filePath);

                var db = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<___x_x_xxxxxxx_xxxxx_xx>();
                // The scope is disposed right after the registry call returns.
                using (db.__xx_x_xx__x_x_xx__xx_(null))
                {
                    ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_x___x_xxx__xx(
                        brain.____xx__xxx_x_xx___x___,
                        brain._x_x_x_xx___xx_x___xxxxx,
                        db,
                        true
                    );
                }
                ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_._xxxxx__xxx__x_xx___xxxx(id);
            }));
        }
    }

    public override bool __x___xxxxxxx_xxx___(
        _xxxx_xx_xx_xx___x_x parameter)
    {
        return _____x_x___x___xxx 
               && (__xx_xxxx___x_x_x__xx__x._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.LocalOnly ||
                   __xx_xxxx___x_x_x__xx__x._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.LocalAndCloud);
    }

    /// <summary>
    /// Both flags are fixed to false for this command.
    /// </summary>
    public override bool _____xxxx____xxx_______x => false;

    public override bool ___xxx_xx_xx__x_x___x => false;
    /// <summary>
    /// Uses the same XOR scheme as the other command: mask (seed + 7 * index) % 255, with seed
    /// taken from the sum of the key's first four characters.
    /// </summary>
    private static string _x_xxx__xx____x__x__x_x(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
        }

        return new string(chars);
    }
}
