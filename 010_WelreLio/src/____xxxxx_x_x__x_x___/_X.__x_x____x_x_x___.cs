using __x_x__xxxx___x_xx_xx_xx = WelreLio.Client.ServerEventState; // the scrambled name of ServerEventState (this record is the twin of Client/RequestBackup.cs: RequestId, State)
namespace WelreLio.____xxxxx_x_x__x_x___;

public class _xx___xxx__xxx_x__xxx__x
{
    public string ___xx_xx____x___xxx_xxxx { get; set; }
    public __x_x__xxxx___x_xx_xx_xx ____xxxx__xxxxx___x_xxx { get; set; }
}
