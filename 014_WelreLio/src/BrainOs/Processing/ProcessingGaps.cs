// Gap: ProcessSearchRecord and CaptureExtensionUISettingsRecord filter by a component group and join their filters
// with a logical operator (None by default); no file declares these.
namespace WelreLio.BrainOs.Processing
{
    public enum ComponentGroup
    {
    }

    public enum ProcessSearchLogicalOperator
    {
        None,
    }
}
