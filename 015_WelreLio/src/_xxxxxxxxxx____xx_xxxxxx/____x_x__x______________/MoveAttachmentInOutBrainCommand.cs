/*
 * Concrete command that runs the shared attachment transfer with MoveInOutBrain as its mode,
 * registered under the attribute's command identifier.
 */
using WelreLio.____xx__x__x__x__x;
using TransferMode = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____xx___x_x__x___;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
[__x__x___xxx__xxxx_xx___("Attachment.MoveFileInOutBrain")]
public class MoveAttachmentInOutBrainCommand : AttachmentTransferCommand {
	public MoveAttachmentInOutBrainCommand()
	{
		this.transferMode = TransferMode.MoveInOutBrain;
	}
}
