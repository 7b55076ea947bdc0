/*
 * Routes each stage input event to a gesture-specific hook chosen by the event's Modality, through
 * OnStart for the start hooks and OnCur for the continuing ones. Subclasses override only the
 * hooks they react to.
 */
using WelreLio.Graphics;

namespace WelreLio.Client.Plex.Interaction
{
	/*
	 * Er sind da 7 Grundinteraktionen.
	 * 
	 * Hover		zB infobox, port main interaction, ...
	 * Poke
	 * Toggle		filter of signatures, ...
	 * Inspect		context menue
	 * Alter		filter of signatures, ...
	 * DragDrop
	 * Scroll		Päd nach oben/ unten
	 */
	public abstract class PlexInteraction
	{
		/// <summary>
		/// Every hook body is empty, so any gesture a subclass leaves alone is simply ignored.
		/// </summary>
		public virtual void OnHoverStart(StageInputEvent sie)
		{
		}
		public virtual void OnHoverCur(StageInputEvent sie)
		{
		}
		public virtual void OnPokeStart(StageInputEvent sie)
		{
		}
		public virtual void OnPokeCur(StageInputEvent sie)
		{
		}
		public virtual void OnScrollStart(StageInputEvent sie)
		{
		}
		public virtual void OnScrollCur(StageInputEvent sie)
		{
		}
		public virtual void OnInspectStart(StageInputEvent sie)
		{
		}
		public virtual void OnInspectCur(StageInputEvent sie)
		{
		}
		public virtual void OnAlterStart(StageInputEvent sie)
		{
		}
		public virtual void OnAlterCur(StageInputEvent sie)
		{
		}
		public virtual void OnToggleStart(StageInputEvent sie)
		{
		}
		public virtual void OnToggleCur(StageInputEvent sie)
		{
		}
		public virtual void OnDragDropStart(StageInputEvent sie)
		{
		}
		public virtual void OnDragDropCur(StageInputEvent sie)
		{
		}

		public void OnStart(StageInputEvent sie)
		{
			// A modality with no case below matches nothing and reaches no hook.
			switch(sie.Modality)
			{
				case Modality.Hover:
					OnHoverStart(sie);
					break;
				case Modality.Poke:
				// Select falls through to the Poke case, so a subclass that handles pokes also
				// receives the start of a Select.
				case Modality.Select:
					OnPokeStart(sie);
					break;
				case Modality.Scroll:
					OnScrollStart(sie);
					break;
				case Modality.Inspect:
					OnInspectStart(sie);
					break;
				case Modality.Alter:
					OnAlterStart(sie);
					break;
				// The Switch modality is served by the Toggle hooks.
				case Modality.Switch:
					OnToggleStart(sie);
					break;
				case Modality.DragDrop:
					OnDragDropStart(sie);
					break;
			}
		}
		public void OnCur(StageInputEvent sie)
		{
			switch(sie.Modality)
			{
				case Modality.Hover:
					OnHoverCur(sie);
					break;
				case Modality.Poke:
					OnPokeCur(sie);
					break;
				case Modality.Scroll:
					OnScrollCur(sie);
					break;
				case Modality.Inspect:
					OnInspectCur(sie);
					break;
				case Modality.Alter:
					OnAlterCur(sie);
					break;
				case Modality.Switch:
					OnToggleCur(sie);
					break;
				// Select gets no continuing hook here, unlike in OnStart, where it reaches
				// OnPokeStart.
				case Modality.Select:
					break;
				case Modality.DragDrop:
					OnDragDropCur(sie);
					break;
			}
		}
	}
}
