// Gaps: the stage's input event and its modality, as the plex interactions (and the stage controllers) use them;
// no file declares them. PlexInteraction routes an event by its Modality.
namespace WelreLio.Graphics
{
	public enum Modality
	{
		Hover, Unhover, Poke, Select, Scroll, Inspect, Alter, Switch, DragDrop, Tap, Pan, Pinch, Scale, Move,
		ScrollWheel, ButtonUp, Leave, Navigate, Touch, PropagateDown
	}

	public class StageInputEvent
	{
		public Modality Modality { get; set; }
	}
}
