/*
 * Applies the keep-visible-when-parent update in Enable mode to the whole set of thoughts the
 * inherited bulk routine fetches, instead of to one active thought.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Thought.AllTypesVisibleWhenParent")]
    public class AllTypesVisibleWhenParentCommand : KeepVisibleWhenParentCommand
    {
        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
        {
            return _______xxxx____x_xxx____.___x_xx_xxxxxxx_____ && _______xxxx____x_xxx____._xxxx_xx__x__x__x_x__xx;
        }

        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
        {
            return true;
        }

        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x context)
        {
            return false;
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
        {
            // Only starts the background work, so the call returns before any thought is updated.
            KeepVisibleWhenParentCommand.UpdateAllThoughts(KeepVisibleWhenParentCommand.KeepVisibleMode.Enable);
        }
    }
}
