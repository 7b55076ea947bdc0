/*
 * Marks every thought in the current brain as not visible when parent by starting the base class's
 * bulk pass with SetNotVisible. The menu entry is shown only when both scripting switches are on
 * and is always disabled.
 */
namespace WelreLio.Desktop.ValviDex.Logic.EventHandlers.Scripting.PropertyContext
{
    [Comment("Thought.AllTypesNotVisibleWhenParent")]
    public class ApplyEverywhereAllTypesNotVisibleWhenParentScript : ApplyEverywhereKeepVisibleWhenParentScript
    {
        public override bool IsVisibleInContext(IScriptContext context)
        {
            return IsAllTypesVisibleWhenParentEnabled && IsPropertyScriptingEnabled;
        }
        public override bool TobeShown(IScriptContext context)
        {
            return true;
        }
        public override bool IsEnabled(IScriptContext context)
        {
            // Because this returns false, the entry is listed but cannot be chosen, whatever the
            // context.
            return false;
        }
        protected override void HandlePerAllDefinitions(IScriptContext context)
        {
            HandlePerAllDefinitions(ActionTypes.SetNotVisible);
        }
    }
}
