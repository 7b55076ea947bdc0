/*
 * Registered under the Notes.CreateDocument command name, this editor action passes the active
 * brain, a one-element target list and a value from shared state into a new object, then runs that
 * object with another shared value.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.CreateDocument")]
    public class ______x_xx__xx_xx__x_x : _x_x__x__xx_x_x___xx____
    {
        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            editor.__x_x_x_xx_x__xxxxx_xxxx(false);
            // The target list always holds exactly one Guid, the one read from the editor.
            List<Guid> targetsId = new List<Guid>();
            targetsId.Add(editor._xxxx_x_x_xxx_xx__x__);
            var c = new ______xxxxx____xx___xx(________x__x_x_x_xx__x_.ActiveBrain, targetsId, ________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x._xx___xxx_xx_x____x_x__());
            c.__x_x_x_xx_x_____xx__x_x(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____);
        }
    }
}
