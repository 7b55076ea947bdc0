// Gap: the types BrainUtils names and no file declares (its scrambled copies keep them in one model namespace, beside
// the thought type), written from its calls.
namespace WelreLio.Core.Model
{
    // What a brain save location names (BrainUtils.ParseSaveLocation): one of its known locations, a user's brain
    // (owner and brain id), another brain (brain id), or nothing it can read.
    public enum BrainSaveLocationKind
    {
        Unknown,
        Invalid,
        ThisBrain,
        ExternalSubdirectory,
        ExternalFile,
        UserBrain,
        OtherBrain
    }
}

namespace WelreLio.Core.Model.Text
{
    // The note text markers BrainUtils.ToNoteText writes (a class here; WelreLio.Core.Model.NoteFormat is the built
    // enum of note formats). Their texts stand nowhere in the tree: unset, so ToNoteText returns its text unchanged.
    public static class NoteFormat
    {
        public static readonly string Header;

        public static readonly string LineBreak;
    }
}

namespace WelreLio.Sys
{
    // BrainUtils parses and derives ids with these: Parse throws FormatException on a malformed id, as its callers
    // expect; Derive is the name-based id of WelreLio.Common.GuidDerivation.
    public static class GuidUtils
    {
        public static System.Guid Parse(string text) => System.Guid.Parse(text);

        public static System.Guid Derive(System.Guid id, string name) => WelreLio.Common.GuidDerivation.Derive(id, name);
    }
}
