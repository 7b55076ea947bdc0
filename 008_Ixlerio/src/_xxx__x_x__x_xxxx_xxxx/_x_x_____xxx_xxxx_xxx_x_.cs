namespace Ixlerio._xxx__x_x__x_xxxx_xxxx;

/// <summary>
/// Сущность набора регулярных выражений
/// </summary>
public class _x_x_____xxx_xxxx_xxx_x_
{
    /// <summary>
    /// Конструктор переменной набора выражений предварительной обработки
    /// </summary>
    /// <param name="___x_xxxxx___x_x__x__x_">Вид таблички</param>
    /// <param name="_x_xx__xx_xxx____xxxxx">Идентификатор выражения</param>
    /// <param name="__xxxx__________x_x_x_x_">Регулярное выражение</param>
    /// <param name="_xxxx___x____xx_xxx_x_x">Игнорировать регистр</param>
    /// <param name="_x_x__xx_xx__x__x_xx_x_x">Применять многократно</param>
    /// <param name="_xxxx__xx__xxxx__x_xxx">Применить в обратном порядке</param>
    public _x_x_____xxx_xxxx_xxx_x_(
        bool ___x_xxxxx___x_x__x__x_,
        string _x_xx__xx_xxx____xxxxx,
        _xxxx_x__x_x__x_x_x_xx __xxxx__________x_x_x_x_,
        bool _xxxx___x____xx_xxx_x_x = false,
        bool _x_x__xx_xx__x__x_xx_x_x = false,
        bool _xxxx__xx__xxxx__x_xxx = false
        )
    {
        _xx__xxxx___x_x___xxxxx = ___x_xxxxx___x_x__x__x_;
        ExpressionId = _x_xx__xx_xxx____xxxxx;
        GroupName = _x_xx__xx_xxx____xxxxx;
        Pattern = __xxxx__________x_x_x_x_;
        IgnoreCase = _xxxx___x____xx_xxx_x_x;
        ApplyRepeatedly = _x_x__xx_xx__x__x_xx_x_x;
        ReverseOrder = _xxxx__xx__xxxx__x_xxx;
    }
    
    /// <summary>
    /// Конструктор переменной набора выражений постобработки
    /// </summary>
    /// <param name="___x_xxxxx___x_x__x__x_">Вид таблички</param>
    /// <param name="_x_xx__xx_xxx____xxxxx">Идентификатор выражения</param>
    /// <param name="__xxxx__________x_x_x_x_">Регулярное выражение</param>
    /// <param name="_xxxx___x____xx_xxx_x_x">Игнорировать регистр</param>
    /// <param name="_x_x__xx_xx__x__x_xx_x_x">Применять многократно</param>
    /// <param name="_x_x___xx_x_x_xx__x__x__">Применить в обратном порядке</param>
    public _x_x_____xxx_xxxx_xxx_x_(
        bool ___x_xxxxx___x_x__x__x_,
        string _x_xx__xx_xxx____xxxxx,
        string _x_x__xxxx______xx_xxx,
        _xxxx_x__x_x__x_x_x_xx __xxxx__________x_x_x_x_,
        bool _xxxx___x____xx_xxx_x_x = false,
        bool _x_x__xx_xx__x__x_xx_x_x = false,
        bool _x_x___xx_x_x_xx__x__x__ = false
    )
    {
        _xx__xxxx___x_x___xxxxx = ___x_xxxxx___x_x__x__x_;
        ExpressionId = _x_xx__xx_xxx____xxxxx;
        GroupName = _x_x__xxxx______xx_xxx;
        Pattern = __xxxx__________x_x_x_x_;
        IgnoreCase = _xxxx___x____xx_xxx_x_x;
        ApplyRepeatedly = _x_x__xx_xx__x__x_xx_x_x;
        ReverseOrder = _x_x___xx_x_x_xx__x__x__;
    }
    
    /// <summary>
    /// Идентификатор выражения
    /// </summary>
    public readonly string ExpressionId;
    /// <summary>
    /// Уникальное имя группы
    /// </summary>
    public readonly string GroupName;
    /// <summary>
    /// Регулярное выражение
    /// </summary>
    public readonly _xxxx_x__x_x__x_x_x_xx Pattern;
    /// <summary>
    /// Подлежит ли порядок выполнения обратному
    /// </summary>
    public readonly bool _xx__xxxx___x_x___xxxxx;
    /// <summary>
    /// Игнорировать ли регистр при сравнении
    /// </summary>
    public bool IgnoreCase;
    /// <summary>
    /// Применять ли до того момента, как паттерн соответствует выражению
    /// </summary>
    public bool ApplyRepeatedly;
    /// <summary>
    /// Переставить ли элементы замен в обратном порядке
    /// </summary>
    public bool ReverseOrder;
}
