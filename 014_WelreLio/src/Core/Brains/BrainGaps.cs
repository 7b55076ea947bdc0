// Gap: the core's runtime brain, declared nowhere: the files of WelreLio.Core (BrainHeader, the brain file path resolver
// factories, BrainEditor, BrainService ...) and the desktop's commands that import WelreLio.Core name it Brain. Here with
// the members BrainHeader and the path resolvers read; the link embedding mode BrainHeader keeps is declared nowhere too.
// The desktop's commands (AppCommand.Brain, App.Brain) act on it: the thoughts it holds (GetThoughts().Find, GetThoughtInfo),
// the active thought, a thought's wallpaper (SetWallpaper) and remembering a forgotten thought (RememberThought); the brain
// screen's commands read it as the brain chosen in the list (IListedBrain: BrainId, UserId, IsOpen, IsOffline, remote access).
namespace WelreLio.Core
{
    public partial class Brain : WelreLio.Commands.IListedBrain
    {
        private readonly BrainThoughts _thoughts = new BrainThoughts();

        private readonly System.Collections.Generic.List<WelreLio.Core.Model.Link> _links = new System.Collections.Generic.List<WelreLio.Core.Model.Link>();

        public System.Guid BrainId => Id;

        public System.Guid UserId { get; set; }

        public bool IsOpen { get; set; }

        public WelreLio.Core.Model.Thought ActiveThought { get; set; }

        public BrainThoughts GetThoughts() => _thoughts;

        /// <summary>The links between the brain's thoughts (BrainController.LinkThoughts adds them).</summary>
        public System.Collections.Generic.List<WelreLio.Core.Model.Link> GetLinks() => _links;

        public ThoughtInfo GetThoughtInfo(System.Guid thoughtId) => new ThoughtInfo(_thoughts.Find(thoughtId));

        public void SetWallpaper(System.Guid thoughtId, string path)
        {
            WelreLio.Core.Model.Thought thought = _thoughts.Find(thoughtId);
            if (thought != null)
                thought.WallpaperPath = path;
        }

        public void RememberThought(System.Guid thoughtId)
        {
            WelreLio.Core.Model.Thought thought = _thoughts.Find(thoughtId);
            if (thought != null)
                thought.ForgottenDateTime = null;
        }

        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public System.Guid HomeThoughtId { get; set; }

        public System.DateTime ThumbnailDate { get; set; }

        public WelreLio.Core.Model.BrainVisibility Visibility { get; set; }

        public WelreLio.Core.Brains.EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }

        public bool HideTagsInPlex { get; set; }
    }
}

namespace WelreLio.Core
{
    public sealed class BrainThoughts : System.Collections.Generic.List<WelreLio.Core.Model.Thought>
    {
        public WelreLio.Core.Model.Thought Find(System.Guid thoughtId) => System.Linq.Enumerable.FirstOrDefault(this, thought => thought.Id == thoughtId);
    }

    public sealed class ThoughtInfo
    {
        public ThoughtInfo(WelreLio.Core.Model.Thought thought)
        {
            Thought = thought;
        }

        public WelreLio.Core.Model.Thought Thought { get; }
    }
}

namespace WelreLio.Core.Brains
{
    public enum EmbedLinkedWebPagesMode
    {
    }
}
