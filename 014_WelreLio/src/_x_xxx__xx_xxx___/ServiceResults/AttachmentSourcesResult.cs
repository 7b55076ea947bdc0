using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class AttachmentSourcesResult : ServiceResultBase<AttachmentSourcesResult>
{
    [DataMember(Name = "data")]
    public List<IAttachmentSource> AttachmentSources { get; set; }

    public AttachmentSourcesResult()
    {
    }

    public AttachmentSourcesResult(IAttachmentSource source)
    {
        AttachmentSources = new List<IAttachmentSource>();
        AttachmentSources.Add(source);
    }

    public static AttachmentSourcesResult Create(List<IAttachmentSource> sources)
    {
        return new AttachmentSourcesResult
        {
            AttachmentSources = sources
        };
    }

    public static AttachmentSourcesResult Create(IAttachmentSource source)
    {
        return new AttachmentSourcesResult(source);
    }
}
