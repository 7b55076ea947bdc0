/*
 * Holds Guid-keyed strings in seven category dictionaries plus a brain id. The constructor gives
 * every dictionary an empty instance and sets BrainId to Guid.Empty, and HasData reports whether
 * anything was added.
 */
namespace WelreLio.Core;

public class CryptographyBagOfData
{
	public Dictionary<Guid, string> ThoughtData { get; set; }

	public Dictionary<Guid, string> LinkData { get; set; }

	public Dictionary<Guid, string> AttachmentData { get; set; }

	public Dictionary<Guid, string> NoteData { get; set; }

	public Dictionary<Guid, string> FieldData { get; set; }

	public Dictionary<Guid, string> FieldDefinitionData { get; set; }

	public Dictionary<Guid, string> OtherData { get; set; }

	public Guid BrainId { get; set; }

	public CryptographyBagOfData()
	{
		ThoughtData = new Dictionary<Guid, string>();
		LinkData = new Dictionary<Guid, string>();
		AttachmentData = new Dictionary<Guid, string>();
		NoteData = new Dictionary<Guid, string>();
		FieldData = new Dictionary<Guid, string>();
		FieldDefinitionData = new Dictionary<Guid, string>();
		OtherData = new Dictionary<Guid, string>();
		BrainId = Guid.Empty;
	}

	/// <summary>
	/// True as soon as any of the seven dictionaries has an entry. OtherData is checked only after
	/// the other six are all empty.
	/// </summary>
	public bool HasData
	{
		get
		{
			if (ThoughtData.Count <= 0 && NoteData.Count <= 0 && LinkData.Count <= 0 && AttachmentData.Count <= 0 && FieldData.Count <= 0 && FieldDefinitionData.Count <= 0)
			{
				return OtherData.Count > 0;
			}
			return true;
		}
	}
}
