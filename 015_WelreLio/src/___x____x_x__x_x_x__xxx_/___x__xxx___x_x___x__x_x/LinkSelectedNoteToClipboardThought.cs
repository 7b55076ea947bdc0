/*
 * Four commands, each fixing one relation type. Each one hands both its checked-state test and its
 * execution to the shared link base, so they differ only in the relation passed.
 */
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using RelationType = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Notes.LinkAsChild")]
    public class LinkAsChildCommand : NoteLinkCommand
    {
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            return IsLinkedAs(context, RelationType.Child);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            LinkAs(commandContext, RelationType.Child);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.LinkAsParent")]
    public class LinkAsParentCommand : NoteLinkCommand
    {
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            // Parent has no stored form of its own: the base looks for a Child link that runs from
            // the target to the source.
            return IsLinkedAs(context, RelationType.Parent);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            LinkAs(commandContext, RelationType.Parent);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.LinkAsJump")]
    public class LinkAsJumpCommand : NoteLinkCommand
    {
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            return IsLinkedAs(context, RelationType.Jump);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            LinkAs(commandContext, RelationType.Jump);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.NoMappedLink")]
    public class NoMappedLinkCommand : NoteLinkCommand
    {
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            // For None the test is inverted: it holds when no link of any type joins the two
            // thoughts in either direction.
            return IsLinkedAs(context, RelationType.None);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            // Executing with None deletes the first link found between the pair instead of
            // creating one.
            LinkAs(commandContext, RelationType.None);
        }
    }
}
