using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class RecordListResult : ServiceResultBase<RecordListResult>
{
    [DataMember(Name = "data")]
    public List<WelreLio.Core.Brains.BrainHeader> Data { get; set; }

    public static RecordListResult Create(List<WelreLio.Core.Brains.BrainHeader> records)
    {
        return new RecordListResult
        {
            Data = records
        };
    }
}
