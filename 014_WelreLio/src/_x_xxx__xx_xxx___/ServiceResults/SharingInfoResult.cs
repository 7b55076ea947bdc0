using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class SharingInfoResult : ServiceResultBase<SharingInfoResult>
{
    [DataMember(Name = "PublicUrl")]
    public string PublicUrl { get; set; }

    [DataMember(Name = "IsPublic")]
    public bool IsPublic { get; set; }

    [DataMember(Name = "BrainVisibility")]
    public __xxx__x_x__xx_x_xxxx_xx BrainVisibility { get; set; }

    [DataMember(Name = "BrainAccessors")]
    public List<__x_xx__xxxxx____x_xx__.____x_x__x__xx__x__xxx_x> BrainAccessors { get; set; }

    public static SharingInfoResult Create(string publicUrl, __xxx__x_x__xx_x_xxxx_xx visibility, List<__x_xx__xxxxx____x_xx__.____x_x__x__xx__x__xxx_x> accessors)
    {
        return new SharingInfoResult
        {
            PublicUrl = publicUrl,
            BrainVisibility = visibility,
            BrainAccessors = accessors,
            IsPublic = visibility == __xxx__x_x__xx_x_xxxx_xx.Public
        };
    }
}
