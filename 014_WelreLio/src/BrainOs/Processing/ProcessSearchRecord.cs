/*
 * Mutable holder for process-search settings, which converts to and from
 * CaptureExtensionUISettingsRecord.
 */
using System;

namespace WelreLio.BrainOs.Processing;

public class ProcessSearchRecord
{
    public bool FilterByComponentGroup;
    public ComponentGroup ComponentGroup;
    public string SearchText = "";
    public ProcessSearchLogicalOperator LogicalOperator = 
        ProcessSearchLogicalOperator.None;
    public Guid FirstFilterId = Guid.Empty;
    public Guid SecondFilterId = Guid.Empty;

    // ---------------------------------------------------------

    public bool Filter1Enabled = true;
    public bool Filter2Enabled = true;
    public bool Filter3Enabled = true;
    public bool Filter4Enabled = true;

    /// <summary>
    /// Clears the search text, operator and both filter ids back to their initial values, but
    /// leaves the four filter flags, FilterByComponentGroup and ComponentGroup unchanged.
    /// </summary>
    public void Reset()
    {
        SearchText = "";
        LogicalOperator = ProcessSearchLogicalOperator.None;
        FirstFilterId = Guid.Empty;
        SecondFilterId = Guid.Empty;
    }
}
