using System;
using System.Collections;
using System.Runtime.Serialization;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class HashtableResult : ServiceResultBase<HashtableResult>
{
    [DataMember(Name = "data", EmitDefaultValue = false)]
    public Hashtable Data { get; set; }

    public static HashtableResult Create(Hashtable data = null)
    {
        HashtableResult result = new HashtableResult();
        if (data == null)
        {
            data = new Hashtable();
        }
        result.Data = data;
        return result;
    }

    public string GetString(string key)
    {
        try
        {
            return (string)Data[key];
        }
        catch (Exception ex)
        {
            Log._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("®ì\u009e", "í{\u008eÝâ\u008aÓZj@fD"), new object[] { ex }), 33);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
        }
        return null;
    }

    private static string DecodeString(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    private static readonly ILogger Log = _x___x_xx___x____x_xxx__.GetLogger(DecodeString("\u001B>8&\u0019\u0013\u0010î©ÍúîÆ\u0084ãÝÌ¶¢º¨\u0087Ç²\u0096\u008DonF~QY_YM ", ""));
}
