namespace Ixlerio
{
    /// <summary>
    /// The editor's organizer (document, selection and formatting of one note) as the files that name it
    /// unqualified from inside Ixlerio reach it; members are added as their callers come in.
    /// </summary>
    public interface IIxlerioOrganizer
    {
    }
}
