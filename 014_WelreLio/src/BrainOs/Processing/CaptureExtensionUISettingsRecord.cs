/*
 * Immutable snapshot of the process-search settings, holding the same ten values as the mutable
 * ProcessSearchRecord. The copy constructor reads a ProcessSearchRecord into init-only properties,
 * and ToProcessSearchRecord builds a fresh ProcessSearchRecord from them, so a round trip never
 * shares an instance with the source. Because the type is a record, two instances compare equal
 * when all of their backing fields match.
 */
using System;

namespace WelreLio.BrainOs.Processing;

public record CaptureExtensionUISettingsRecord
{
    /// <summary>
    /// Field initializers set the defaults that the parameterless constructor keeps: all four
    /// filters on, empty search text, no logical operator and empty filter ids. These match
    /// ProcessSearchRecord's own initial values.
    /// </summary>
    private readonly bool _filter1Enabled = true;

    private readonly bool _filter2Enabled = true;

    private readonly bool _filter3Enabled = true;

    private readonly bool _filter4Enabled = true;

    private readonly bool _filterByComponentGroup;

    private readonly ComponentGroup _componentGroup;

    private readonly string _searchText = "";

    private readonly ProcessSearchLogicalOperator _logicalOperator = ProcessSearchLogicalOperator.None;

    private readonly Guid _firstFilterId = Guid.Empty;

    private readonly Guid _secondFilterId = Guid.Empty;

    public CaptureExtensionUISettingsRecord()
    {
    }

    /// <summary>
    /// Copies every value from record through the init accessors, which a constructor may call. The
    /// record argument must not be null, because its fields are read without a check.
    /// </summary>
    public CaptureExtensionUISettingsRecord(ProcessSearchRecord record)
    {
        Filter1Enabled = record.Filter1Enabled;
        Filter2Enabled = record.Filter2Enabled;
        Filter3Enabled = record.Filter3Enabled;
        Filter4Enabled = record.Filter4Enabled;
        FilterByComponentGroup = record.FilterByComponentGroup;
        ComponentGroup = record.ComponentGroup;
        SearchText = record.SearchText;
        LogicalOperator = record.LogicalOperator;
        FirstFilterId = record.FirstFilterId;
        SecondFilterId = record.SecondFilterId;
    }

    // ---------------------------------------------------------

    public bool Filter1Enabled
    {
        get => _filter1Enabled;
        // An init accessor may assign the readonly backing field, so the value can be set only by
        // a constructor, an object initializer or a with expression.
        init => _filter1Enabled = value;
    }

    public bool Filter2Enabled
    {
        get => _filter2Enabled;
        init => _filter2Enabled = value;
    }

    public bool Filter3Enabled
    {
        get => _filter3Enabled;
        init => _filter3Enabled = value;
    }

    public bool Filter4Enabled
    {
        get => _filter4Enabled;
        init => _filter4Enabled = value;
    }

    public bool FilterByComponentGroup
    {
        get => _filterByComponentGroup;
        init => _filterByComponentGroup = value;
    }

    public ComponentGroup ComponentGroup
    {
        get => _componentGroup;
        init => _componentGroup = value;
    }

    public string SearchText
    {
        get => _searchText;
        init => _searchText = value;
    }

    public ProcessSearchLogicalOperator LogicalOperator
    {
        get => _logicalOperator;
        init => _logicalOperator = value;
    }

    public Guid FirstFilterId
    {
        get => _firstFilterId;
        init => _firstFilterId = value;
    }

    public Guid SecondFilterId
    {
        get => _secondFilterId;
        init => _secondFilterId = value;
    }

    // ---------------------------------------------------------

    public ProcessSearchRecord ToProcessSearchRecord() =>
        new()
        {
            Filter1Enabled = Filter1Enabled,
            Filter2Enabled = Filter2Enabled,
            Filter3Enabled = Filter3Enabled,
            Filter4Enabled = Filter4Enabled,
            FilterByComponentGroup = FilterByComponentGroup,
            ComponentGroup = ComponentGroup,
            SearchText = SearchText,
            LogicalOperator = LogicalOperator,
            FirstFilterId = FirstFilterId,
            SecondFilterId = SecondFilterId
        };
}
