/*
 * Commands the notes UI can issue: mention, attachment or calendar event.
 */
namespace WelreLio.Client.Notes
{
	public enum NotesUiCommand
	{
		Undefined = 0,
        Mention,
        Attachment,
        CalendarEvent
	}
}
