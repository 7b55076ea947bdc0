using System;

namespace WelreLio.CaptureExtension.Shared
{
    /// <summary>
    /// Represents the user-configurable settings for the Capture Extension UI.
    /// </summary>
    public record CaptureExtensionUISettingsRecord : IEquatable<CaptureExtensionUISettingsRecord>
    {
        /// <summary>
        /// Gets or sets a value indicating whether data entry is ready.
        /// </summary>
        public bool IsDataEntryReady { get; init; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to remove search highlighting on page load.
        /// </summary>
        public bool RemoveSearchHighlightingOnPageLoad { get; init; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to auto-fill search.
        /// </summary>
        public bool AutoFillSearch { get; init; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to auto-fill contact.
        /// </summary>
        public bool AutoFillContact { get; init; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether send to default category.
        /// </summary>
        public bool SendToDefaultCategory { get; init; }

        /// <summary>
        /// Gets or sets the page url.
        /// </summary>
        public PageAddress PageUrl { get; init; }

        /// <summary>
        /// Gets or sets the page title.
        /// </summary>
        public string PageTitle { get; init; } = "";

        /// <summary>
        /// Gets the currently active subbrain.
        /// </summary>
        public SubBrain ActiveSubBrain { get; init; } = SubBrain.Default;

        /// <summary>
        /// Gets or sets the id of the selected category.
        /// </summary>
        public Guid SelectedCategoryId { get; init; } = Guid.Empty;

        /// <summary>
        /// Gets or sets id of the last text entry the user has contributed to.
        /// </summary>
        public Guid LastTextEntryId { get; init; } = Guid.Empty;

        /// <summary>
        /// Initializes a new instance with default settings.
        /// </summary>
        public CaptureExtensionUISettingsRecord()
        {
        }

        /// <summary>
        /// Initializes a new instance from the given settings.
        /// </summary>
        /// <param name="settings">The settings to copy.</param>
        public CaptureExtensionUISettingsRecord(CaptureExtensionUISettings settings)
        {
            // Field initializers run before this body, so the true defaults declared above are
            // always overwritten by the values in settings. All ten properties are copied here and
            // copied back in ToSettings. A property added to one list but not the other is lost on
            // a round trip, and because record equality compares every property, the round-tripped
            // record would no longer equal the original.
            IsDataEntryReady = settings.IsDataEntryReady;
            RemoveSearchHighlightingOnPageLoad = settings.RemoveSearchHighlightingOnPageLoad;
            AutoFillSearch = settings.AutoFillSearch;
            AutoFillContact = settings.AutoFillContact;
            SendToDefaultCategory = settings.SendToDefaultCategory;
            // PageUrl has no initializer, so the parameterless constructor leaves it at the
            // default of PageAddress. This line takes whatever value settings holds.
            PageUrl = settings.PageUrl;
            PageTitle = settings.PageTitle;
            ActiveSubBrain = settings.ActiveSubBrain;
            SelectedCategoryId = settings.SelectedCategoryId;
            LastTextEntryId = settings.LastTextEntryId;
        }

        /// <summary>
        /// Creates settings holding the values of this record.
        /// </summary>
        /// <returns>The settings.</returns>
        public CaptureExtensionUISettings ToSettings() => new CaptureExtensionUISettings
        {
            IsDataEntryReady = IsDataEntryReady,
            RemoveSearchHighlightingOnPageLoad = RemoveSearchHighlightingOnPageLoad,
            AutoFillSearch = AutoFillSearch,
            AutoFillContact = AutoFillContact,
            SendToDefaultCategory = SendToDefaultCategory,
            PageUrl = PageUrl,
            PageTitle = PageTitle,
            ActiveSubBrain = ActiveSubBrain,
            SelectedCategoryId = SelectedCategoryId,
            LastTextEntryId = LastTextEntryId,
        };
    }
}
