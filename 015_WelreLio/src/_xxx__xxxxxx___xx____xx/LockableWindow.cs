using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class LockableWindow : __xx__x_xxx___x_xxx__
    {
        public bool _x_xxx__xx__xxxx__xx_xx_ { get; set; } = false;

        public override bool ShouldBlockUI => true;

        protected override bool OnCloseRequested()
        {
            return _x_xxx__xx__xxxx__xx_xx_;
        }
    }
}
