/*
 * Carries a list of attachments together with the kind of attachment event.
 */
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
	public class AttachmentEvent
	{
		public List<Attachment> Attachments { get; set; }
		public AttachmentEventType EventType { get; set; }
	}
}
