using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.___xxx_x_x_xx______xxxxx;

public class RecordListResult : _xx_xxxx__________x___xx<RecordListResult>
{
    [DataMember(Name = "data")]
    public List<__x__x_xxxxx_x__x__x_xx._xxx__xx____xxx_xxx_xxx_> Data { get; set; }

    public static RecordListResult Create(List<__x__x_xxxxx_x__x__x_xx._xxx__xx____xxx_xxx_xxx_> records)
    {
        return new RecordListResult
        {
            Data = records
        };
    }
}
