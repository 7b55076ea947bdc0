// Gap: the core's runtime brain, declared nowhere: the files of WelreLio.Core (BrainHeader, the brain file path resolver
// factories, BrainEditor, BrainService ...) and the desktop's commands that import WelreLio.Core name it Brain. Here with
// the members BrainHeader and the path resolvers read; the link embedding mode BrainHeader keeps is declared nowhere too.
namespace WelreLio.Core
{
    public class Brain
    {
        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public System.Guid HomeThoughtId { get; set; }

        public System.DateTime ThumbnailDate { get; set; }

        public WelreLio.Core.Model.BrainVisibility Visibility { get; set; }

        public WelreLio.Core.Brains.EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }

        public bool HideTagsInPlex { get; set; }
    }
}

namespace WelreLio.Core.Brains
{
    public enum EmbedLinkedWebPagesMode
    {
    }
}
