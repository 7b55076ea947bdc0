using System;
using System.Collections.Generic;

using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    internal sealed class CheckContext
    {
        private _x_x___x_x_xx_xx_x_xx__x Services { get; }
        private ___xx___xxxx_x_xxxxx_x_x Host { get; }
        public _xxx__xxxx_xx_x_xxx____x TargetId => Target._x_x_x___x___x_xxx_x__x_;
        public ______x____xx_xx_xx__xxx Target { get; }
        public ___x_x_x__x_____xx_xxxx Session { get; private set; }
        public __x_xxx_x_x___xx_xxxx___ SessionStore { get; private set; }
        public _____xxx_x_xxx___x___xx_ Changes { get; }
        public List<CheckIssue> Issues { get; } = new List<CheckIssue>();
        public HashSet<string> Messages { get; } = new HashSet<string>();
        public CheckContext(______x____xx_xx_xx__xxx target, _x_x___x_x_xx_xx_x_xx__x services, ___xx___xxxx_x_xxxxx_x_x host)
        {
            Target = target;
            Services = services;
            Host = host;
            Changes = _____xxx_x_xxx___x___xx_._x__x_x_________xx_xx_(target.__xxxxxxx_x__x___x_xxxxx);
        }
        private void SetSession(___x_x_x__x_____xx_xxxx session)
        {
            Session = session;
            SessionStore = session != null ? new __x_xxx_x_x___xx_xxxx___(Services._xxxxxx_xxxxxxx__xx_____, Target._x_x_x___x___x_xxx_x__x_, Host, _x___x__x_x_xxxxx_xx_xx_.Singleton, session) : null;
        }
        internal void RunInSession(___x_x_x__x_____xx_xxxx session, Action action)
        {
            SetSession(session);
            action();
            SetSession(null);
        }
    }
}
