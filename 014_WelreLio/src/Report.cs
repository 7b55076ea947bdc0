namespace WelreLio
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>Report.</summary>
    [DataContract]
    public class Report
    {
        /// <summary>Gets or sets name.</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>Gets or sets the report type.</summary>
        [DataMember(Name = "ReportType")]
        public ReportType ReportType { get; set; }

        /// <summary>ThoughtAccessType.</summary>
        [DataMember(Name = "ReportThoughtAccessType")]
        public ReportThoughtAccessType ReportThoughtAccessType { get; set; }

        /// <summary>Sort order.</summary>
        [DataMember(Name = "ReportSortOrder")]
        public ReportSortOrder ReportSortOrder { get; set; }

        /// <summary>Gets or sets the selected types.</summary>
        [DataMember(Name = "SelectedTypes")]
        public List<System.Guid> SelectedTypes { get; set; }

        /// <summary>Gets or sets the required tags.</summary>
        [DataMember(Name = "WithTags")]
        public List<System.Guid> WithTags { get; set; }

        /// <summary>Gets or sets the excluded tags.</summary>
        [DataMember(Name = "WithoutTags")]
        public List<System.Guid> WithoutTags { get; set; }

        /// <summary>Gets or sets minimum datetime.</summary>
        [DataMember(Name = "StartTime")]
        public System.DateTime StartTime { get; set; }

        /// <summary>Gets or sets max datetime.</summary>
        [DataMember(Name = "EndTime")]
        public System.DateTime EndTime { get; set; }

        /// <summary>Gets or sets the time filter type.</summary>
        [DataMember(Name = "TimeFilterType")]
        public TimeFilterType TimeFilterType { get; set; }

        /// <summary>Gets or sets the attachment filter.</summary>
        [DataMember(Name = "AttachmentFilterType")]
        public AttachmentFilter AttachmentFilter { get; set; }

        /// <summary>Gets or sets AttachmentsQueryTextEntry.</summary>
        [DataMember(Name = "AttachmentsQueryTextEntry")]
        public string AttachmentsQueryTextEntry { get; set; }

        /// <summary>Gets or sets SizeTextEntry.</summary>
        [DataMember(Name = "AttachmentsSizeTextEntry")]
        public string AttachmentsSizeTextEntry { get; set; }

        /// <summary>Gets or sets a textboxentry.</summary>
        [DataMember(Name = "SearchFilterTextEntry")]
        public string SearchFilterTextEntry { get; set; }

        /// <summary>Gets or sets query string.</summary>
        [DataMember(Name = "ReportQuery")]
        public string ReportQuery { get; set; }

        /// <summary>Initializes a new instance of the <see cref="Report"/> class.</summary>
        /// <param name="name">The name.</param>
        public Report(
            string name)
        {
            this.Name = name;
            ReportSortOrder = ReportSortOrder.LatestModified;
            ReportThoughtAccessType = ReportThoughtAccessType.ReadOnly;
        }
    }
}
