using System;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class AttachmentResult : ServiceResultBase<AttachmentResult>
{
    [DataMember(Name = "data")]
    public AttachmentOperationData Data { get; set; }

    public static AttachmentResult FromAttachment(_x___x___x_xxxx__xxxx__ attachment)
    {
        AttachmentResult result = new AttachmentResult();
        result.Data = new AttachmentOperationData();
        result.Data.Attachment = attachment;
        return result;
    }

    public static AttachmentResult CreateFlagged()
    {
        AttachmentResult result = new AttachmentResult();
        result.Data = new AttachmentOperationData();
        result.Data.PrimaryFlag = true;
        result.Data.SecondaryFlag = true;
        return result;
    }

    public static AttachmentResult CreateWithDetails(_x___x___x_xxxx__xxxx__.SourceKind kind, Guid optionalId, Guid relatedId)
    {
        AttachmentResult result = new AttachmentResult();
        result.Data = new AttachmentOperationData();
        result.Data.PrimaryFlag = false;
        result.Data.SecondaryFlag = true;
        result.Data.AttachmentKind = kind;
        result.Data.OptionalId = optionalId;
        result.Data.RelatedId = relatedId;
        return result;
    }
}
[DataContract]
public class AttachmentOperationData
{
    public _x___x___x_xxxx__xxxx__ Attachment { get; set; }

    public bool PrimaryFlag { get; set; }

    public bool SecondaryFlag { get; set; }

    public _x___x___x_xxxx__xxxx__.SourceKind? AttachmentKind { get; set; }

    public Guid? OptionalId { get; set; }

    public Guid RelatedId { get; set; }
}
