// Gap: NoteTypeHolder wraps a NoteType of WelreLio.NotesEditor so that all its holders see one value; no file of that
// namespace declares NoteType, and the holder names none of its values. Its scrambled copy
// (_xxxxxx_x_x_____x______/____x__x_xx_x____xxx___x.cs, 86% of tokens aligned) names it _xxxxxx_____xx__xxx__.
global using _xxxxxx_____xx__xxx__ = WelreLio.NotesEditor.NoteType;

namespace WelreLio.NotesEditor
{
    /// <summary>The kind of a note.</summary>
    public enum NoteType
    {
    }
}

// Gap: the notes editor's settings class (AppSettings.cs) declares the core's licence queries
// (WelreLio.Core.IAllowProProvider) and no file holds its three members. Written here, they answer unlicensed: no pro,
// no editing, expired (as LicenceGap.cs of _xxxxxxxxxx____xx_xxxxxx and ____x_xxx__xxx___x_x_ do).
namespace WelreLio.NotesEditor
{
    public partial class AppSettings
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;
    }
}
