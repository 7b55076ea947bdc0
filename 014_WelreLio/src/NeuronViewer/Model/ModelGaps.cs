// Gap: names that EntityPosition (and its copy EntityLayout, listed out) uses and no file declares.
namespace WelreLio.NeuronViewer.Model
{
    // The id of the entity a layout or position belongs to, and of the one it is attached to.
    public class NeuronID
    {
    }

    // EntityPosition starts unattached.
    public enum AttachMode
    {
        NoAttach,
    }
}
