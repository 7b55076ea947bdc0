// Gap: Brain.Plex, the view that shows the brain's thoughts as a graph (the plex; 010's WelreLio.Client.Plex.Plex, not built,
// reloads the thought graph in its Refresh), declared nowhere on the core's brain. The desktop's thought commands refresh it
// after they change a thought (Desktop/Commands/RememberThoughtCommand.cs; its twins name it View, ThoughtView,
// ForgottenList). The window that shows the brain hands its plex in; none is while no plex is shown.
namespace WelreLio.Core
{
    public partial class Brain
    {
        public IBrainPlex Plex { get; set; }
    }

    public interface IBrainPlex
    {
        void Refresh();
    }
}
