/*
 * Copies the selected thoughts as outline text without notes, via the base Execute.
 */
namespace WelreLio.Actions.Edit
{
    [ActionImplementation("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineAction : CopyAsTextActionBase
    {
        protected override void Execute(IActionContext context)
        {
            Execute(false);
        }
    }
}
