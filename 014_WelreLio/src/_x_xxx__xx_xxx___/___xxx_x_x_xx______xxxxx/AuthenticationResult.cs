using System;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.___xxx_x_x_xx______xxxxx;

public sealed class AuthenticationResult : _xx_xxxx__________x___xx<AuthenticationResult>
{
    [DataMember(Name = "AccountInfo")]
    public __x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_ AccountInfo { get; set; }

    [DataMember(Name = "AuthenticationTokenId")]
    public Guid AuthenticationTokenId { get; set; }

    [DataMember(Name = "IsTwoFactorAuthEnabled")]
    public bool IsTwoFactorAuthEnabled { get; set; }

    [DataMember(Name = "FailureReason")]
    public ___x__x_x________x_xxx_x FailureReason { get; set; }
}
