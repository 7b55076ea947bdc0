namespace Ixlerio
{
    /// <summary>
    /// The editor's organizer (document, selection and formatting of one note) as the files that name it
    /// unqualified from inside Ixlerio reach it: the organizer of the editor contract (Gaps/EditorContract.cs) with the
    /// attributes its table colours use.
    /// </summary>
    public interface IIxlerioOrganizer : _x_xx___x_xxx_x_x___xxx_.IIxlerioOrganizer
    {
        /// <summary>The attributes set over ranges of the document (table colours ...).</summary>
        AttributeStore Attributes { get; }

        /// <summary>Applies the attributes set since the last call (TableColors.ApplyTo).</summary>
        void Commit();
    }
}
