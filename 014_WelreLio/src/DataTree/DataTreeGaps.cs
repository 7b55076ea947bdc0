// Gap: the kinds of change a tree data id names (DiDtreeId: none, a predefined location, a source, a path, a key and
// references to a key or a path), the source item and the key id it is made from; declared nowhere in
// WelreLio.DataTree.Model, which DiDtreeId imports. Only the members DiDtreeId reads.
namespace WelreLio.DataTree.Model
{
    public enum DiMutateKind
    {
        None,
        Predefined,
        Source,
        Path,
        Key,
        KeyReference,
        PathReference,
    }

    public class DiSource
    {
        public System.Guid BrainId { get; set; }

        public System.Guid Id { get; set; }
    }

    public class DiKeyId
    {
        public System.Guid BrainId { get; set; }

        public System.Guid SourceId { get; set; }

        public string Location { get; set; }
    }
}
