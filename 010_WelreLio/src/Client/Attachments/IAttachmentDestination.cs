/*
 * Declares a destination that applies edit changes and reports its location type, brain, enabled
 * state and id.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client.Attachments;

public interface IAttachmentDestination
{
	bool ApplyChanges(
		EditSummary editSummary,
		string succeededState,
		bool isUserOrigin);

	Attachment.LocationType Type { get; }

	Guid BrainId { get; }

	bool IsEnabled { get; }

	Guid ID { get; }
}
