/*
 * An IAttachmentDestination that is never active, reports an empty owner id and accepts every
 * target and name, so CanAttachTo on an item using it always returns true.
 */
using System;
using AttachmentFolder = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x;

namespace WelreLio.Client.Attachments
{
	public sealed class NullAttachmentDestination : IAttachmentDestination
	{
		public Guid Id { get; private set; }
		public AttachmentFolder Folder { get; private set; }

		public bool IsActive
		{
			get
			{
				return false;
			}
		}

		public Guid OwnerId
		{
			get
			{
				return Guid.Empty;
			}
		}

		public NullAttachmentDestination(
			Guid id, 
			AttachmentFolder folder
		)
		{
			this.Id = id;
			this.Folder = folder;
		}

		public bool Accepts(AttachmentTarget target, string name, bool confirm)
		{
			return true;
		}
	}
}
