/*
 * Lets the user pick a node among all children and jumps, then links every collected thought to
 * the first node picked. The command is shown only when a base-class flag is set and more than one
 * thought is collected. It is enabled only when it is also shown and a second flag holds.
 */
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._x_____x_xxxxxx__xx___x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Attachment.MoveSelectionFromInboxToChild")]
	public class MoveSelectionFromInboxToChild : _____x_xx______xx_xx_x__
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
			return _xx_x_xxxx__x__x___x_xxx(context) && _____x_xx______xx_xx_x__.____x_xx__xx_x__xx_x_xx;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
			return _____x_xx______xx_xx_x__.___x_xxx_xxxx__xx__x_x && __xxx_x_x__x__x__x____xx.Count > 1;
		}

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			// The callback below uses this captured reference after the user has picked.
			List<_x_xx_x___x__x___xxxxx> inboxThoughts = __xxx_x_x__x__x__x____xx;

			_x_xx_x_xx_x_____x__x__._x____xxx___x__x__x_x___
			(
				_x_xxx__xxx_xx__xxxxx_.AllChildrenAndJumps,
				____x_x_xxxxxxx__x__xx_x.Extras,
				true,
				(List<__x_x__xx_x__xxx_x_x____> selectedNodes) =>
				{
					// User selected?  Then create the Attachment.
					// Loop and create
					__x_x__xx_x__xxx_x_x____ target = selectedNodes.Count > 0 ? selectedNodes[0] : null;
					// An empty selection does nothing, and when several nodes are picked only the
					// first receives attachments.
					if (target != null)
					{
						foreach (_x_xx_x___x__x___xxxxx thought in inboxThoughts)
						{
							string linkName;
							_xxx__x_xxxx_x___xxxx_x_ relation;
							_x_xxx_xx____x_xxx_x____(thought, true, out linkName, out relation);
							// The direct cast throws InvalidCastException if the picked node does
							// not implement IAttachmentSource. Unlike the non-picking variant, no
							// follow-up call is made afterwards.
							_______xxxx____x_xxx____._xx__x___xxxx_xx___x._xxx____x_x___x_x__xx(thought._xxxx_x__x_xxx_x_xx_xxx_, (IAttachmentSource)target, relation, ___xx__xx_x_xx___x_xxx_.Link, false, linkName);
						}
					}
				}
			);
		}
	}
}
