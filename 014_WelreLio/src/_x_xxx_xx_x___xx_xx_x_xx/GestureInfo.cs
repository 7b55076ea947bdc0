/*
 * Holds one gesture's record: start and end points and times, source, target, tag and flags as
 * public fields, with location, offset and duration worked out from them on each read. The copy
 * constructor takes only the start-side state. Copy adds the end-side fields and Tag on top of it,
 * so the two together copy every field except Handled and Attributes. ToString builds a one-line
 * summary by joining the values with literal pieces run through the private Decode routine.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx.__x_x_x___xx_x_xxxxx;

namespace WelreLio._x_xxx_xx_x___xx_xx_x_xx;

public class GestureInfo
{
    public _x___xxx___xxxx____xx__ Context;

    public _x_x_x___xxxxx_x_x__x___ Kind;
    public PointF StartPoint;
    public PointF EndPoint;
    public DateTime StartTime;
    public DateTime EndTime;
    public object Source;
    public object Target;
    public object Tag;
    public bool IsEnded;
    public bool IsStarted;

    public PointF Location => EndPoint;
    /// <summary>
    /// Worked out as end minus start on each read, so a start of (10, 20) and an end of (15, 12)
    /// give (5, -8).
    /// </summary>
    public PointF Offset => new PointF(EndPoint.X - StartPoint.X, EndPoint.Y - StartPoint.Y);

    /// <summary>
    /// This is negative when EndTime is earlier than StartTime, and it is very large when one of
    /// the two times is left at its default DateTime.
    /// </summary>
    public double DurationMilliseconds => EndTime.Subtract(StartTime).TotalMilliseconds;

    public GestureInfo(){}

    public GestureInfo(GestureInfo other){
        // A null source leaves every field at its default instead of throwing.
        if(other == null)
        {
            return;
        }
        StartPoint=other.StartPoint;
        Source=other.Source;
        StartTime=other.StartTime;
        Kind=other.Kind;
        IsStarted=other.IsStarted;
        Context=other.Context;
    }

    /// <summary>
    /// The original must be non-null, because its fields are read directly once the constructor
    /// returns.
    /// </summary>
    public static GestureInfo Copy(GestureInfo original) {
        return new GestureInfo(original){Target=original.Target,EndTime=original.EndTime,IsEnded=original.IsEnded,EndPoint=original.EndPoint,Tag=original.Tag};
    }

    public bool Handled { get; set; }
    public Dictionary<string, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx> Attributes { get; set; }

    /// <summary>
    /// Each character is XORed with (key + index * 7) % 255, where key is the sum of the first four
    /// characters of keyText, wrapped to a char, so keyText needs at least four characters. With a
    /// key of 100, index 0 uses 100 and index 23 uses 261 % 255 = 6. Running it twice with the same
    /// keyText gives back the input.
    /// </summary>
    private static string Decode(string value, string keyText) {
        char key =
            (char)
            (keyText[0]
            + keyText[1]
            + keyText[2]
            + keyText[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }

    public override string ToString()
    {
        // A null Source or Target shows as a fixed decoded piece in place of a type name.
        return
        Decode("Âóîë\u008F\u009C", "Ña¼©ÚdÞe¿|åø")
        +
        Kind.ToString()
        +
        Decode("\u000C", "òëE\u0008Ý·\u0092ñ¸X")
        +
        (Source != null ? Source.GetType().ToString() : Decode("", ""))
        +
        Decode("i", "")
        +
        (Target != null ? Target.GetType().ToString() : Decode("", "P\u0008Í»\u001DjË÷C·"))
        +
        Decode("k\u007Ft@", "Eàê:")
        +
        DurationMilliseconds.ToString()
        +
        Decode("±²", "W\u001FÍG»")
        +
        IsEnded.ToString()
        +
        Decode("'b½ \u008d", "®æºRÒfU\u008CUGT\u00966")
        +
        EndPoint.X.ToString()
        +
        Decode("{", "\u008B¢ÎZ}]dç\u0097Èª")
        +
        EndPoint.Y.ToString()
        +
        Decode("}KDR", "\u0011#Iß 1")
        +
        StartPoint.X.ToString()
        +
        Decode("R", "ËWÈ\u0092Yêª")
        +
        StartPoint.Y.ToString()
        +
        Decode("G", "!e\u0087\u000C\u0093(>Ên4{@.");
    }
}
