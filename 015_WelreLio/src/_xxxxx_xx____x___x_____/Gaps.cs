// Gap: the base of this folder's conditions ([_x__x_____xxx_x__x__xx_("CursorInTable")] class CursorInTableCondition ...,
// which the registry AppController.cs finds by reflection and hands out by name); declared nowhere. Its members
// are the two its conditions override, as in the built twin base of ValviDex/Keyboard (__x_x_x_x_x_x__x___xx__x): whether
// the condition holds for the main window in front, and a flag every condition answers true.
namespace WelreLio._xxxxx_xx____x___x_____
{
    public abstract class _x_____x_x__x_xx_xx_
    {
        public abstract bool _____xxx_x_x__xxxxxx_xxx(_xx_x___xxx__x_x_x_xx_x_ context);

        public abstract bool __x_xxxxxxx_xxxx_xxxxx { get; }
    }
}
