/*
 * Registered action that runs a NotesBomFixer over the open brain's selected thoughts, enabled
 * only while a brain is open and editing is allowed.
 */
using System;
using CalsaVia.Patterns.Command;
using WelreLio.Common;
using WelreLio.Model.Notes;

namespace WelreLio.Desktop.Actions
{
	[Action("Brain.AddNotesBOM")]
	public class AddNotesBomAction : BrainEditAction
	{
		protected override void Execute(InputUIContext context)
		{
			NotesBomFixer fixer = new NotesBomFixer(BrainAction.Brain);
			fixer.Apply(BrainAction.SelectedThoughts);
		}
		public override bool IsEnabled(InputUIContext context)
		{
			return BrainAction.IsBrainOpen && CanEdit;
		}
	}
}
