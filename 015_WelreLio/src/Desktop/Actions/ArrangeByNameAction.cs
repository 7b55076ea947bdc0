/*
 * Concrete arrange actions, one per mode. Each is registered under its own action id and differs
 * only in the ArrangeMode it returns.
 */
using WelreLio.Common.Entities;

namespace WelreLio.Desktop.Actions
{
    [Action("View.Arrange.Name")]
    public class ArrangeByNameAction : ArrangeAction
    {
        protected override ArrangeMode Mode => ArrangeMode.Name;
    }

    [Action("View.Arrange.Type")]
    public class ArrangeByTypeAction : ArrangeAction
    {
        protected override ArrangeMode Mode => ArrangeMode.Type;
    }
}
