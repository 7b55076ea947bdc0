/*
 * Lets a subclass react to a pointer interaction before and after it is applied, overriding only
 * the hooks it needs. HandleBefore and HandleAfter read the interaction's Kind and route it to one
 * OnBefore or OnAfter hook. Every hook's base body is empty, so any stage left unoverridden does
 * nothing. The class holds no state of its own, and the code here does not fix when either
 * dispatcher is called.
 */
using WelreLio._x__x_xxxxx__xxx_xx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx;

public abstract class ChangeBehaviorBase
{

    /// <summary>
    /// The hooks come in Before/After pairs, one pair per stage. Calling the base version from an
    /// override is harmless, since it does nothing.
    /// </summary>
    public virtual void OnBeforeFirst(PointerInteraction change) { }
    public virtual void OnAfterFirst(PointerInteraction change) { }

    public virtual void OnBeforeSecond(PointerInteraction change) { }


    public virtual void OnAfterSecond(PointerInteraction change) { }

    public virtual void OnBeforeThird(PointerInteraction change) { }

    public virtual void OnAfterThird(PointerInteraction change) { }

    public virtual void OnBeforeFourth(PointerInteraction change) { }

    public virtual void OnAfterFourth(PointerInteraction change) { }
    public virtual void OnBeforeFifth(PointerInteraction change) { }

    public virtual void OnAfterFifth(PointerInteraction change) { }

    public virtual void OnBeforeSixth(PointerInteraction change) { }

    public virtual void OnAfterSixth(PointerInteraction change) { }

    public virtual void OnBeforeSeventh(PointerInteraction change) { }

    public virtual void OnAfterSeventh(PointerInteraction change) { }

    /// <summary>
    /// The switch has no default branch, so a Kind not listed below runs no hook and raises no
    /// error.
    /// </summary>
    public void HandleBefore(PointerInteraction change)
    {
        switch (change.Kind)
        {
            case InteractionKind.xxxxx_____x__x___x_x__xx___:
                {
                    OnBeforeFirst(change);
                    break;
                }
            // Two kinds share the second before-hook, so an override that must treat them
            // differently has to read change.Kind itself.
            case InteractionKind.________________x__xx_____x:
            case InteractionKind.___xxx_x___x_____x__xx____x:
                {
                    OnBeforeSecond(change);
                    break;
                }
            case InteractionKind.x_____x_xx_x__x_____xx_x___:
                {
                    OnBeforeThird(change);
                    break;
                }
            case InteractionKind.x__x___x_xx_____xxx_________:
                {
                    OnBeforeFourth(change);
                    break;
                }
            case InteractionKind.x___x_x______x_xx_x_xxx____x:
                {
                    OnBeforeFifth(change);
                    break;
                }
            case InteractionKind.__x_________x_xxx_xx_xx_x_xx:
                {
                    OnBeforeSixth(change);
                    break;
                }
            // This kind is matched but its branch is empty, so it reaches no before-hook;
            // HandleAfter treats it the same way.
            case InteractionKind.________x_xx__x___x_x________:
                {
                    break;
                }
            case InteractionKind.x_x______xxxx_xxxx___x_xxxx___:
                {
                    OnBeforeSeventh(change);
                    break;
                }
        }
    }

    /// <summary>
    /// Mirrors HandleBefore, but the two kinds that share OnBeforeSecond split here: only the first
    /// reaches OnAfterSecond.
    /// </summary>
    public void HandleAfter(PointerInteraction change)
    {
        switch (change.Kind)
        {
            case InteractionKind.xxxxx_____x__x___x_x__xx___:
                {
                    OnAfterFirst(change);
                    break;
                }
            case InteractionKind.________________x__xx_____x:
                {
                    OnAfterSecond(change);
                    break;
                }
            case InteractionKind.x_____x_xx_x__x_____xx_x___:
                {
                    OnAfterThird(change);
                    break;
                }
            case InteractionKind.x__x___x_xx_____xxx_________:
                {
                    OnAfterFourth(change);
                    break;
                }
            case InteractionKind.x___x_x______x_xx_x_xxx____x:
                {
                    OnAfterFifth(change);
                    break;
                }
            case InteractionKind.__x_________x_xxx_xx_xx_x_xx:
                {
                    OnAfterSixth(change);
                    break;
                }
            // This kind runs OnBeforeSecond in HandleBefore but gets no after-hook here.
            case InteractionKind.___xxx_x___x_____x__xx____x:
                {
                    break;
                }
            case InteractionKind.________x_xx__x___x_x________:
                {
                    break;
                }
            case InteractionKind.x_x______xxxx_xxxx___x_xxxx___:
                {
                    OnAfterSeventh(change);
                    break;
                }
        }
    }
}
