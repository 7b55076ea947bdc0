/*
 * Command that opens a dialog built on the target brain. One check needs only a resolved brain;
 * the other also needs the _xxx_x_x____xx__xx__x_ flag clear and manage rights.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.BackupToBrainArchive")]
public class CT_BackupToBrainArchive : BrainCommandBase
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
        ___x__x_xx__xx__xxxxxx_ dialog = new ___x__x_xx__xx__xxxxxx_(TargetBrain);
        dialog.___xx_xxxxx_________xx_x(_xx____x__x___x___xx_x_.__x_xx_x__x__xxx____x___);
    }
}
