/*
 * A command that is enabled only while a thought is selected. Running it hands two properties of a
 * controller back to a method on that same controller.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Attachment.AddAttachment")]
    public class AddAttachmentCommand : ________x__x_x_x_xx__x_
    {
        /// <inheritdoc />
        public override bool CanExecute(CommandContext parameter)
        {
            return ________x__x_x_x_xx__x_.IsThoughtSelected;
        }

        protected override void OnExecute(CommandContext parameter)
        {
            _x_x__x_xx___xxx___xxx__ controller = ________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x.__x_xxx_x_xxxx__x_;
            // Both arguments are read from the controller instance fetched just above, at the
            // moment the command runs.
            controller.__xxxx__xxxx_x_xx_xx__x(controller._x__x_xxxxxx_xxx____x___, controller.__x__xxx______x___x__xx);
        }
    }
}
