using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class SingleDataResult : ServiceResultBase<SingleDataResult>
{
    [DataMember(Name = "data")]
    public WelreLio.Core.Model.Details.DetailData Data { get; set; }

    public static SingleDataResult Create(WelreLio.Core.Model.Details.DetailData data)
    {
        return new SingleDataResult
        {
            Data = data
        };
    }
}
