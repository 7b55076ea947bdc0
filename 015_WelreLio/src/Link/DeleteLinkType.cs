/*
 * Command that deletes the link type of the link held as its model, runnable when the model is
 * valid and the command enabled, and never reported as disabled or locked.
 */
namespace WelreLio.Links
{
    using WelreLio.Data;

    [UiCommandType("Link.DeleteLinkType")]
    public class DeleteLinkType : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsModelValid && IsEnabled;
        }

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            var id = ((LinkInfo)Model).TypeId;
            // A link without a type id is left alone, so running the command on it does nothing.
            if (id.HasValue)
            {
                Brains.DeleteLinkTypeThinkAndAdvise(id.Value);
            }
        }

        public override bool IsDisabled => false;

        public override bool IsLocked => false;
    }
}
