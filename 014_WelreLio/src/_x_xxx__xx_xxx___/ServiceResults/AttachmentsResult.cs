using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class AttachmentsResult : ServiceResultBase<AttachmentsResult>
{
    [DataMember(Name = "data")]
    public AttachmentsData Data { get; set; }

    public static AttachmentsResult Create(_x___x___x_xxxx__xxxx__ attachment)
    {
        return Create(new List<_x___x___x_xxxx__xxxx__> { attachment });
    }

    public static AttachmentsResult Create(List<_x___x___x_xxxx__xxxx__> attachments)
    {
        AttachmentsResult result = new AttachmentsResult();
        result.Data = new AttachmentsData();
        result.Data.Attachments = attachments;
        return result;
    }
}
[DataContract]
public class AttachmentsData
{
    public AttachmentsData()
    {
        Attachments = new List<_x___x___x_xxxx__xxxx__>();
        DidNavigate = false;
    }

    [DataMember(Name = "attachments")]
    public List<_x___x___x_xxxx__xxxx__> Attachments { get; set; }

    [DataMember(Name = "NavigationHappened")]
    public bool DidNavigate { get; set; }
}
