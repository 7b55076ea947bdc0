// Gaps: names of this namespace that the project uses and declares nowhere.
namespace WelreLio._x__x_xxxxx__xxx_xx
{
    /// <summary>The kind of a recorded pointer/touch interaction (PointerInteraction.Kind; its readable
    /// twins name the field Button/Kind). Members: the kinds ChangeBehaviorBase routes to its hooks.</summary>
    public enum InteractionKind
    {
        xxxxx_____x__x___x_x__xx___,
        ________________x__xx_____x,
        ___xxx_x___x_____x__xx____x,
        x_____x_xx_x__x_____xx_x___,
        x__x___x_xx_____xxx_________,
        x___x_x______x_xx_x_xxx____x,
        __x_________x_xxx_xx_xx_x_xx,
        ________x_xx__x___x_x________,
        x_x______xxxx_xxxx___x_xxxx___,
    }
}
