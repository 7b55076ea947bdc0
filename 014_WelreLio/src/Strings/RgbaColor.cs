using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WelreLio.Strings;

/*
 * Структура для работы с цветом.
 */

[JsonConverter(typeof(RgbaColor.RgbaColorJsonConverter))]
public struct RgbaColor
{
    /// <summary>
    /// Разбирает строку в формате RGBA(r, g, b[, a]) на значения цветовых каналов RGBA
    ///         <para/><b>Пример:</b> Color RGBA(255, 0, 0, 1.0)
    /// </summary>
    /// <param name="input">Значение в формате RGBA(r, g, b[, a])</param>
    /// <param name="defaultValue">Значение по умолчанию, если разобрать не получилось</param>
    /// <returns></returns>
    public static RgbaColor FromRgbaString(string input,
        RgbaColor defaultValue)
    {
        var regex = new Regex(DecodeString("", "\\\u001Eê/ªft"));
        var match = regex.Match(input.Trim());

        if (!match.Success)
            return defaultValue;

        var red = int.Parse(match.Groups[DecodeString("À", "")].Value);
        var green = int.Parse(match.Groups[DecodeString("u", "\u008FóÐÝ+±s´ö(Q8\u0017")].Value);
        var blue = int.Parse(match.Groups[DecodeString("%", "*÷\u0008=öSF\u000BEä]")].Value);

        return FromArgb(red,
            green,
            blue);
    }

    private static string DecodeString(string text, string key)
    {
        var seed = (char)(key[0]
            + key[1]
            + key[2]
            + key[3]);
        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 0xFF);
        }
        return new string(chars);
    }

    /// <summary>
    /// Разбирает строку в формате #RRGGBB на значения цветовых каналов RGBA
    ///         <para/><b>Пример:</b> Color RGBA("#FF0000")
    /// </summary>
    /// <param name="input">Значение в формате #RRGGBB</param>
    /// <param name="defaultValue">Значение по умолчанию, если разобрать не получилось</param>
    /// <returns></returns>
    public static RgbaColor FromHexString(string input,
        RgbaColor defaultValue)
    {
        if (input.Length != 7 || input[0] != '#')
            return defaultValue;

        var parsed = -1L;
        if (long.TryParse(DecodeString("do", "") + input.Substring(1, input.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out parsed))
        {
            return FromArgb((int)parsed);
        }

        return defaultValue;
    }

    /// <summary>
    /// Создает представление цвета из трех байт, представляющих цветовые каналы
    /// </summary>
    /// <param name="red">Красный цвет</param>
    /// <param name="green">Зелёный цвет</param>
    /// <param name="blue">Синий цвет</param>
    public static RgbaColor FromArgb(int red, int green, int blue)
    {
        return FromArgb(255, red, green, blue);
    }

    /// <summary>
    /// Создает представление цвета из четырех байт, представляющих канал прозрачности и цветовые каналы
    /// </summary>
    /// <param name="alpha">Прозрачность</param>
    /// <param name="red">Красный цвет</param>
    /// <param name="green">Зелёный цвет</param>
    /// <param name="blue">Синий цвет</param>
    public static RgbaColor FromArgb(int alpha, int red, int green, int blue)
    {
        CheckArgb(alpha, red, green, blue);
        return new RgbaColor
        {
            Value = (alpha << 24) + (red << 16) + (green << 8) + blue
        };
    }

    public Int32 ToRgb()
    {
        return (Int32)Value & 0xFFFFFF;
    }
    public Int32 ToArgb()
    {
        return (Int32)Value;
    }

    /// <summary>
    /// Создает новый цвет из заданного текущего, но с определённой альфа-составляющей
    /// </summary>
    /// <param name="alpha">Значение альфа в диапазоне 0..255</param>
    /// <param name="baseColor">Исходный цвет</param>
    public static RgbaColor FromArgb(int alpha, RgbaColor baseColor)
    {
        return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
    }
    /// <summary>
    /// Создает цвет на основе 32-битного целочисленного значения
    /// </summary>
    /// <param name="color">32-битное значение (A:R:G:B), где для каждого цветового канала используется 8 бит</param>
    public static RgbaColor FromArgb(int color)
    {
        return FromArgb(color >> 24 & 255, color >> 16 & 255, color >> 8 & 255, color & 255);
    }

    /// <summary>
    /// Создает цвет на основе 32-битного беззнакового целочисленного значения
    /// </summary>
    /// <param name="color">32-битное значение (A:R:G:B), где для каждого цветового канала используется 8 бит</param>
    public static RgbaColor FromArgb(uint color)
    {
        return FromArgb((int)color);
    }

    /// <summary>
    /// Сравнение на идентичность
    /// </summary>
    /// <param name="first">Первый цвет</param>
    /// <param name="second">Второй цвет</param>
    /// <returns></returns>
    public static bool operator ==(RgbaColor first, RgbaColor second)
    {
        if (first.Value != second.Value)
            return false;

        return true;
    }

    /// <summary>
    /// Сравнение на неидентичность
    /// </summary>
    /// <param name="first">Первый цвет</param>
    /// <param name="second">Второй цвет</param>
    /// <returns></returns>
    public static bool operator !=(RgbaColor first, RgbaColor second)
    {
        return !(first == second);
    }

    #region Атрибуты

    /// <summary>
    /// Значения прозрачности
    /// </summary>
    public byte A { get { return (Byte)(Value >> 24); } }
    /// <summary>
    /// Значения красного цвета
    /// </summary>
    public byte R { get { return (Byte)(Value >> 16); } }
    /// <summary>
    /// Значения зелёного цвета
    /// </summary>
    public byte G { get { return (Byte)(Value >> 8); } }
    /// <summary>
    /// Синего цвета
    /// </summary>
    public byte B { get { return (Byte)(Value); } }

    #endregion

    private long Value { set; get; }

    #region IEquatable
    public override bool Equals(object obj)
    {
        if (!(obj is RgbaColor))
            return false;

        RgbaColor other = (RgbaColor)obj;

        return (this == other);
    }

    public override int GetHashCode()
    {
        return Value.GetHashCode();
    }
    #endregion

    public override string ToString()
    {
        return string.Format(DecodeString("", ""), A, R, G, B);
    }

    /// <summary>
    /// Возвращает HEX-представление цвета в формате #RRGGBB
    /// </summary>
    /// <returns></returns>
    public string ToHex()
    {
        return DecodeString("t", "") + $"{R:X2}" +
            $"{G:X2}" +
            $"{B:X2}";
    }
    /// <summary>
    /// Возвращает RGBA-представление цвета в формате rgba(r, g, b, alpha)
    /// </summary>
    public string ToRgba(double alpha)
    {
        return DecodeString("¿³¹\u0083Á", "£!¦bZG\u0082q;") + $"{R}" +
            DecodeString("½", "Ná¿¡ã¶rIY") + $"{G}" +
            DecodeString("ú", "Ò\u0012%ÌA¬T") + $"{B}" +
            DecodeString("d", "d\u0016)¤\u0092.é®¨") + $"{alpha}" + DecodeString("k", "ñ©\u0001¥\u001B¨×");
    }

    #region Методы
    private static void CheckRgb(int red, int green, int blue)
    {
        if (red > 255 || red < 0)
            throw CreateComponentException(red, DecodeString("\u000Fáï", "ÛÛNw«\u009E`¥+m"));

        if (green > 255 || green < 0)
            throw CreateComponentException(green, DecodeString("ÿíÃÈÚ", ""));

        if (blue > 255 || blue < 0)
            throw CreateComponentException(blue, DecodeString("!&$=", "ÈÌO^ÌÐ\u009D4ß5\u009B"));
    }

    private static ArgumentException CreateComponentException(int value, string componentName)
    {
        return new ArgumentException(String.Format(DecodeString("", "î 5\\k") + DecodeString("", "\u008E¹ÛÃÃ\u001B\u0006ú&KÓ") + DecodeString("ä§·ª\u0093Ç\u009A\u009D\u009Dj+}k\0B_@]/j%7\u007FTXAU", "È\u00157¯]41þ;±U"), value, componentName));
    }

    private static void CheckArgb(int alpha, int red, int green, int blue)
    {
        if (alpha > 255 || alpha < 0)
            throw CreateComponentException(alpha, DecodeString("wqTCS", ""));

        CheckRgb(red, green, blue);
    }
    #endregion

    #region Свойства

    /// <summary>
    /// Воспринимаемая яркость цвета
    /// </summary>
    public Int32 Brightness
    {
        get { return (Int32)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068); }
    }
    #endregion

    #region Статические свойства

    /// <summary>
    /// Прозрачный цвет
    /// </summary>
    public static readonly RgbaColor Transparent = FromArgb(0, 255, 255, 255);

    /// <summary>
    /// Базовый белый цвет
    /// </summary>
    public static readonly RgbaColor White = FromArgb(255, 255, 255, 255);

    /// <summary>
    /// Базовый чёрный цвет
    /// </summary>
    public static readonly RgbaColor Black = FromArgb(255, 0, 0, 0);

    /// <summary>
    /// Светло-серый, обычно используем для ограничений
    /// </summary>
    public static readonly RgbaColor LightGray = FromArgb(255, 211, 211, 211);

    /// <summary>
    /// Голубой для фонов, по умолчанию всегда выбираем его
    /// </summary>
    public static readonly RgbaColor LightSkyBlue = FromArgb(255, FromArgb(0x87CEFA));

    /// <summary>
    /// Зелёный цвет для свойств классов, переменных, функций и т.п.
    /// </summary>
    public static readonly RgbaColor LimeGreen = FromArgb(255, FromArgb(0x32CD32));

    /// <summary>
    /// Желтый для текста
    /// </summary>
    public static readonly RgbaColor Yellow = FromArgb(255, 255, 255, 0);

    /// <summary>
    /// Синий цвет для SQL и для функций в БД
    /// </summary>
    public static readonly RgbaColor Blue = FromArgb(255, 0, 0, 255);

    /// <summary>
    /// Красный для PATH и REGEX
    /// </summary>
    public static readonly RgbaColor Red = FromArgb(255, 255, 0, 0);

    /// <summary>
    /// Пурпурный для REGEX и PATH
    /// </summary>
    public static readonly RgbaColor Magenta = FromArgb(255, 255, 0, 255);
    #endregion

    #region JSON
    /// <summary>
    /// Класс перекодировки цвета
    /// </summary>
    public class RgbaColorJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(RgbaColor).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            return new RgbaColor
            {
                Value = jsonObject[DecodeString("PlxnG", "òçð:_ä\u0090")].Value<long>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var color = (RgbaColor)value;
            writer.WriteStartObject();
            writer.WritePropertyName(DecodeString("\u0097©££¸", "\u000B,ï\u009Aþqô\u0084Tp\u0006FUkè"));
            serializer.Serialize(writer, color.Value);
            writer.WriteEndObject();
        }

        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 0xFF);
            }
            return new string(chars);
        }
    }
    #endregion
}
