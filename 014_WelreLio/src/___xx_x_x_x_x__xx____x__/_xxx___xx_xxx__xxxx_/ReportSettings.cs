/*
 * Holds one named report configuration. It covers the report type, access and sort choices, type
 * and tag filters, a time window, and attachment and search text. The DataContract names define
 * the serialized form. The constructor sets the name and two default choices, and leaves the list
 * filters null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_
{
  [DataContract]
  public class ReportSettings
  {
    [DataMember(Name = "Name")]
    public string Name { get; set; }

    [DataMember(Name = "ReportType")]
    public ReportType ReportType { get; set; }

    [DataMember(Name = "ReportThoughtAccessType")]
    public ThoughtAccessType ReportThoughtAccessType { get; set; }

    [DataMember(Name = "ReportSortOrder")]
    public _xx_xxx_xxxx______x_xxx ReportSortOrder { get; set; }

    [DataMember(Name = "SelectedTypes")]
    public List<Guid> SelectedTypes { get; set; }

    [DataMember(Name = "WithTags")]
    public List<Guid> WithTags { get; set; }

    [DataMember(Name = "WithoutTags")]
    public List<Guid> WithoutTags { get; set; }

    [DataMember(Name = "StartTime")]
    public DateTime StartTime { get; set; }

    [DataMember(Name = "EndTime")]
    public DateTime EndTime { get; set; }

    [DataMember(Name = "TimeFilterType")]
    public TimeFilterType TimeFilterType { get; set; }

    /// <summary>
    /// The serialized name here is AttachmentFilterType, not the property name. Renaming either
    /// side breaks reading previously saved settings.
    /// </summary>
    [DataMember(Name = "AttachmentFilterType")]
    public AttachmentFilter AttachmentFilter { get; set; }

    [DataMember(Name = "AttachmentsQueryTextEntry")]
    public string AttachmentsQueryTextEntry { get; set; }

    [DataMember(Name = "AttachmentsSizeTextEntry")]
    public string AttachmentsSizeTextEntry { get; set; }

    [DataMember(Name = "SearchFilterTextEntry")]
    public string SearchFilterTextEntry { get; set; }

    /// <summary>
    /// Only this constructor sets the sort order and access type defaults. DataContractSerializer
    /// creates objects without calling constructors, so objects it reads get only the values
    /// present in the data. No parameterless constructor is declared.
    /// </summary>
    public ReportSettings(string name)
    {
      this.Name = name;
      this.ReportSortOrder = _xx_xxx_xxxx______x_xxx._x_____x__xx___xx_xx___;
      this.ReportThoughtAccessType = ThoughtAccessType._x_xx__xxxxxxxx__x_xx_x;
    }
  }
}
