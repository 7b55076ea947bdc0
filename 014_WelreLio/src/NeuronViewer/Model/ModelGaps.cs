// Gap: names that EntityLayout and EntityPosition use and no file declares.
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
