namespace Ixlerio
{
    /// <summary>
    /// The editor's organizer (document, selection and formatting of one note) as the files that name it
    /// unqualified from inside Ixlerio reach it; members are added as their callers come in.
    /// </summary>
    public interface IIxlerioOrganizer
    {
        /// <summary>The attributes set over ranges of the document (table colours ...).</summary>
        AttributeStore Attributes { get; }

        /// <summary>Applies the attributes set since the last call (TableColors.ApplyTo).</summary>
        void Commit();
    }
}
