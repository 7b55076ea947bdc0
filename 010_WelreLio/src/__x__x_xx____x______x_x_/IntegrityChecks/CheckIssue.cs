using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    public sealed class CheckIssue
    {
        public string Title { get; set; }
        public string Details { get; set; }
        public _x__xxx__xxxx__x__xxxxxx Entity { get; set; }
        public IssueFix PrimaryFix { get; set; }
        public IssueFix AlternativeFix { get; set; }
    }
}
