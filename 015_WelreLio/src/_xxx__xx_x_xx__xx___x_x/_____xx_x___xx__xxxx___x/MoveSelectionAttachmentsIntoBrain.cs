/*
 * Sets the inherited transfer mode to Move, so the shared batch transfer, its generated name and
 * its progress texts all run in move mode.
 */
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Attachment.MoveSelectionAttachmentsIntoBrain")]
	public class MoveSelectionAttachmentsIntoBrain : SelectionAttachmentsIntoBrainCommand
	{
		public MoveSelectionAttachmentsIntoBrain()
		{
			_transferMode = _x____xxxx_x__xx___x__xx.Move;
		}
	}
}
