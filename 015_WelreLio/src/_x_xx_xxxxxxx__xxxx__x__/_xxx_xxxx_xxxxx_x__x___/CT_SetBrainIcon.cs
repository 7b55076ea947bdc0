/*
 * Command that lets the user pick one file and applies it to the target brain. The filter's name
 * and patterns differ between GTK and other platforms. After a confirmed, non-empty choice, a data
 * object is opened on the brain, given the file name and then closed.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.SetBrainIcon")]
public class CT_SetBrainIcon : BrainCommandBase
{
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain && !TargetBrain._xxx_x_x____xx__xx__x_ && CanManageBrain;
    }

    public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain;
    }

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ brain = TargetBrain;
        Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "[/u;/r\u0013,\u008Dk4Ë"), 0, false));
        ((Xwt.FileDialog)dialog).Multiselect = false;
        Xwt.FileDialogFilter filter;
        // Each branch builds one filter with three patterns, and that filter is added and made
        // active, so it is the only one the dialog offers.
        if (WelreLio.Common.PlatformInfo.IsGtk)
        {
            filter = new Xwt.FileDialogFilter(DecodeString("{T! +&", "§Ö7|×ü\u008B¸UÉCo"), new string[3]
            {
                DecodeString("çäü", "+ú¯·úÃHz\u009C\u0013S"),
                DecodeString("&#?\u0006", ""),
                DecodeString("nKK", "æªã¨ÒÞ\u0093=©")
            });
        }
        else
        {
            filter = new Xwt.FileDialogFilter(DecodeString("|Q\"-4+", ""), new string[3]
            {
                DecodeString("»¶õÖÊ", "È»\t\u0004\u009B"),
                DecodeString("('zg{B", "|øu\u0017"),
                DecodeString("\"!fsC", "\u000EÌõ7\u000F")
            });
        }
        ((System.Collections.ObjectModel.Collection<Xwt.FileDialogFilter>)((Xwt.FileDialog)dialog).Filters).Add(filter);
        ((Xwt.FileDialog)dialog).ActiveFilter = filter;
        string fileName = null;
        // FileName is read only when Run returns true, so a cancelled dialog leaves fileName null
        // and nothing is changed.
        if (((Xwt.FileDialog)dialog).Run())
        {
            fileName = ((Xwt.FileDialog)dialog).FileName;
        }
        if (!string.IsNullOrEmpty(fileName))
        {
            // Open, apply and close run in this order on one object, so the file is applied while
            // the object is open on this brain.
            WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brainData = (WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx>();
            brainData.__xx__x__xxx_x_x_x_xx(brain, (string)null, false);
            brainData._x_xx_x__x___xx___xx_xx(fileName);
            brainData._x__xxx_xxx_xxxxxxxxx_x(false);
        }
    }

    /// <summary>
    /// Same XOR helper as in CT_AssignGuid: the seed comes from the key's first four characters,
    /// and each position uses the mask (seed + 7i) mod 255.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }
}
