/*
 * Declares a to-do list control built around a contained Ixlerio view, which can apply changes,
 * refresh, and approve remaining items using an int rating.
 */
using Ixlerio.NotesEditor;

namespace WelreLio.Client.IDistributedBrainControls;

public interface IToDoListControl
{
	void ApplyChanges();

	IIxlerioWrapperView ContainedControl { get; }

	ToDoListControlElement DetailsElement { get; }

	JournalControlElement Element { get; }

	void ApproveRemainingItemThoughts(int minMaxRating);

	void Refresh();
}
