/*
 * Applies one recreate change for a single id through EditSummary.ContentReferenceChange, and on
 * success takes BrainId from the id of the first returned thought. Only the first ApplyChanges
 * call does any work, and later calls return true at once.
 */
using WelreLio.Core.Model;
using WelreLio.Core.Operations;

namespace WelreLio.Client.Attachments;

/// <summary>
/// Attachment destination for one idea, or for welrelio itself when the id is Guid.Empty.
/// </summary>
public sealed class IdeaAttachmentDestination : IAttachmentDestination
{
	private readonly Guid _id;
	private bool _initialized;

	public Guid BrainId { get; private set; }

	public Attachment.LocationType Type => Attachment.LocationType.Idea;

	public bool IsEnabled => true;

	public Guid ID => _id;

	public IdeaAttachmentDestination(Guid id)
	{
		_id = id;
	}

	public bool ApplyChanges(
		EditSummary editSummary,
		string succeededState,
		bool isUserOrigin)
	{
		if (_initialized)
		{
			return true;
		}
		// Set before the change is attempted, so even a failed first call is not repeated by later
		// calls, which return true.
		_initialized = true;

		ContentReferenceData data = editSummary.ContentReferenceChange(
			_id, 
			_id != Guid.Empty ? ModelElementType.Idea : ModelElementType.Brain, 
			succeededState,
			ChangeType.Recreated, 
			null,
			false, 
			false, 
			isUserOrigin);

		if (data.IsSuccessful())
		{
			BrainId = ((Thought)data.Thoughts.First()).Id;
			return true;
		}
		return false;
	}
}
