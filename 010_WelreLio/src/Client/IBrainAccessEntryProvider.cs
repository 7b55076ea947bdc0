/*
 * Looks up a BrainAccessEntry from a client token, brain id and related brain ids.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client;

public interface IBrainAccessEntryProvider
{
	BrainAccessEntry GetBrainAccessEntry(
		Guid clientToken,
		Guid brainId,
		List<Guid> relatedBrainIds);
}
