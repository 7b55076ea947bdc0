using System;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using ___x__x_x________x_xxx_x = WelreLio.Core.Model.LoginFailureReason; // join: the sign-in failure reason is built under its readable name (010 Client/Connectors/ServerReplyGaps.cs)

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public sealed class AuthenticationResult : ServiceResultBase<AuthenticationResult>
{
    [DataMember(Name = "AccountInfo")]
    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_xxxx___xxx_____xx_x__ AccountInfo { get; set; } // join: the licence info (LicenseInfo) is built as the licence window's licence message (015 LicenseWindowGaps.cs)

    [DataMember(Name = "AuthenticationTokenId")]
    public Guid AuthenticationTokenId { get; set; }

    [DataMember(Name = "IsTwoFactorAuthEnabled")]
    public bool IsTwoFactorAuthEnabled { get; set; }

    [DataMember(Name = "FailureReason")]
    public ___x__x_x________x_xxx_x FailureReason { get; set; }
}
