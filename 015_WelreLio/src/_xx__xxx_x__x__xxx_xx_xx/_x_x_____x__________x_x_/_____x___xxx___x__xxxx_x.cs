/*
 * Toggle command registered as Options.HidePrivateThoughts. Whether it is enabled and checked
 * comes from static state on the shared base type. Running it flips a boolean setting on the
 * active brain. Before the flip it narrows the current selection to thoughts whose ACType is 1 and
 * calls a brain member if that member is not null. After the flip it refreshes every item returned
 * for Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.___x_x__xxx_xx_x_xxxx_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Options.HidePrivateThoughts")]
    public class _____x___xxx___x__xxxx_x : ________x__x_x_x_xx__x_
    {
        public override bool CanExecute(CommandContext context)
        {
            return ________x__x_x_x_xx__x_.__xxx__xxxxx__x__xx___;
        }

        public override bool IsChecked(CommandContext context)
        {
            // The command shows as checked only when it is also enabled, so it reads false
            // whenever the command is unavailable.
            return ________x__x_x_x_xx__x_.__xxx__xxxxx__x__xx___ && ________x__x_x_x_xx__x_.ActiveBrain.__xxxxxxxx______xx__xx_x;
        }

        protected override void OnExecute(CommandContext context)
        {
            // The target value is the negation of the setting as it is read here, before the
            // selection or the brain member is touched.
            bool flag = !________x__x_x_x_xx__x_.ActiveBrain.__xxxxxxxx______xx__xx_x;
            IReadOnlyList<Guid> readOnlyList = ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__.__xxxxxxx_xx___xx__x_;
            if (readOnlyList.Count > 0) {
                // Only ids whose looked-up thought has ACType 1 are kept. For example, a selection
                // of three ids where one has ACType 1 is narrowed to that single id.
                List<Guid> list = readOnlyList.Where(thoughtId => ________x__x_x_x_xx__x_.ActiveBrain._xxxxx_x_x_x______xx__(thoughtId).Thought.ACType == 1).ToList();
                ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__.__x________xx_xx_x__(list, false);
            }

            if (________x__x_x_x_xx__x_.ActiveBrain._xx_x_____xx_x_x___xxx__ != null) {
                ________x__x_x_x_xx__x_.ActiveBrain._xx_x_____xx_x_x___xxx__._xxx_x_xxx__x_x_x__x_x();
            }

            ________x__x_x_x_xx__x_.ActiveBrain.____x__x____xx____x____x(flag);
            foreach (_x_xx_x_xx_x_x__x__xxxx item in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx(Guid.Empty))
            {
                item.___xxxx_xxxxx__xx_xxx_x._x___x___x___xx_x__xxxx(((_xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)item.__xx_x___x__x__x____xx._____x_x__x__x_x_xx___x_).Id, item.__xx_x___x__x__x____xx._____x_x__x__x_x_xx___x_._____xxxxxx__x_____xx_x, false);
            }
        }
    }
}
