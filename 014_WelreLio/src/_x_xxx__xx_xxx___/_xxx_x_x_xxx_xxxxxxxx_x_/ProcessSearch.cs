namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

using System;
using System.Collections.Generic;


/// <summary>
/// Records which properties were set and their values on a private instance, so that only those
/// properties are later copied onto a target item.
/// </summary>
public class ProcessSearch
{
    readonly _x___xx_x_xx_xx_x____x_x _values = new ();
    /// <summary>
    /// A property recorded twice is listed twice. The copy then writes the same stored value twice,
    /// so the last value set wins.
    /// </summary>
    readonly List<__xx__x____x_xxxx__xx_> _changedProperties = new ();

    /// <summary>
    /// Each read returns a new instance, so a caller can add further changes without affecting
    /// other callers.
    /// </summary>
    public static ProcessSearch _xx_x_xx_xx_____x___x___
    {
        get
        {
            var changes = new ProcessSearch();
            changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.Status, _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_);
            return changes;
        }
    }

    public static ProcessSearch _xx____xx_x_xxxxx_____x
    {
        get
        {
            var changes = new ProcessSearch();
            // This passes null, so the target's SourceId property must accept null.
            changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.SourceId, null);
            changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.SourceType, _x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.___x____x_____x__x__x_x);
            return changes;
        }
    }
    
    public static ProcessSearch __x__x___x__x___xx___xxx
    {
        get
        {
            var changes = new ProcessSearch();
            // The time is taken when the property is read, not once per process.
            changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.ReminderDismissDateTime, DateTime.UtcNow);
            return changes;
        }
    }

    /// <summary>
    /// True when no property has been recorded yet.
    /// </summary>
    public bool ___x_xx_x__________x_ => _changedProperties.Count == 0;
    
    /// <summary>
    /// True only if Status was recorded and its recorded value is this member.
    /// </summary>
    public bool _x___x__x______xxx_____x => 
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.Status) && _values.Status == _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_;
    
    public bool __x__xxxxxx____xxx_x__ => 
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.RecurrenceData);

    public bool _x___x__x____xx_x_x_x_x => 
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalStartDateTime) ||
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalEndDateTime);
    
    public bool __x___xxx_xx________x =>
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalStartDateTime) ||
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalEndDateTime) ||
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalStartTime) ||
        _changedProperties.Contains(__xx__x____x_xxxx__xx_.LocalEndTime);

    public void ____x_xxxx__xx__x__xx_x(
        __xx__x____x_xxxx__xx_ property,
        object value)
    {
        // The enum member's name must match a property name exactly. Otherwise GetProperty returns
        // null and the next line throws. The value must also fit that property's type.
        _changedProperties.Add(property);
        typeof(_x___xx_x_xx_xx_x____x_x).GetProperty(property.ToString())!.SetValue(_values, value);
    }

    public void _x_xx_xxxxxxx____xxx_x_(_x___xx_x_xx_xx_x____x_x target)
    {
        // Copies in recording order. Properties on the target that were not recorded keep their
        // current values.
        foreach (var property in _changedProperties)
        {
            var value = typeof(_x___xx_x_xx_xx_x____x_x)
                .GetProperty(property.ToString())!.GetValue(_values);
            
            typeof(_x___xx_x_xx_xx_x____x_x)
                .GetProperty(property.ToString())!.SetValue(target, value);
        }
    }

    public static ProcessSearch _xx_xxxxxx_x__x__xxxxxx(
        Guid? sourceId,
        _x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__ sourceType)
    {
        var changes = new ProcessSearch();
        changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.SourceId, sourceId);
        changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.SourceType, sourceType);
        return changes;
    }
    
    public static ProcessSearch __xx_x___x_x_x______x(
        DateTime localStart,
        DateTime localEnd)
    {
        var changes = new ProcessSearch();
        changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.LocalStartDateTime, localStart);
        changes.____x_xxxx__xx__x__xx_x(__xx__x____x_xxxx__xx_.LocalEndDateTime, localEnd);
        return changes;
    }
}
