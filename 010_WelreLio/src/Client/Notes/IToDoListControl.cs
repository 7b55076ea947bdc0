/*
 * To-do list control contract exposing brain context, settings and wrapper view, plus sort and
 * toggle updates.
 */
using WelreLio.Core.Model;
using Ixlerio.View;
using Ixlerio;

namespace WelreLio.Client.Notes
{
	public interface IToDoListControl
	{
		void StopEditingNotes();
		IIxlerioWrapperView IxlerioWrapperView { get; }
        BrainContext BrainContext { get; }
		CoreSettings Settings { get; }
		void UpdateSortOrder(int val);
		void UpdateTypesAndTagsToggles();
	}
}
