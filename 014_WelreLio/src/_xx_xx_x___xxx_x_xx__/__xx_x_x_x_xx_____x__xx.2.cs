/*
 * Creates or updates a field definition, and deletes one by id, through the same context. Each
 * method first checks a context flag and returns early when it is off. Otherwise it looks up the
 * stored record by id and makes store calls, with paired calls on a second context member that
 * take an operation kind. It then passes the id, change kind and old and new names to a shared
 * recording helper. A caught exception has its message formatted and handed to a static handler
 * with a numeric code, and a result built from a null list is returned.
 */
using System;
using System.Collections.Generic;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        /// <summary>
        /// Chooses between create and update by whether a record with field.Id is already stored.
        /// </summary>
        public __xxx_xx_x__x_x______xx_ _x_xx___xx_xx___x_x_(__x__xxx_x__xxxx___x___x context, _x________xxx_xx__x_xx__ field)
        {
            // When this flag is false, nothing is looked up or changed.
            if (!context._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._xx__xx_xxxx__x_xx_xx_();

            try
            {
                var _setting_ = context.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<_x________xxx_xx__x_xx__>(field.Id);
                // Set in both branches, so it is always assigned before the recording call below.
                _xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_ _changeType_;

                if (_setting_ == null)
                {
                    context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("bP!#}\u0019\u0013\r\u000E\u0002\u0018Ââ÷õÄãËÓÕ\u00AD£¥±°\u0088", "×ï\u009DÑ\tQÓ<"), Array.Empty<string>());
                    // With no stored record, the paired calls take Delete before and Insert after
                    // the store call on field.
                    context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<_x________xxx_xx__x_xx__>(field, ____x__x_x__x_x_____x.Delete);
                    context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<_x________xxx_xx__x_xx__>(field, ____x__x_x__x_x_____x.Insert);
                    context.____x_xx_xx__x_x_xxxxxx_.___x_____xx_xx_____xx_x<_x________xxx_xx__x_xx__>(field);
                    _changeType_ = _xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.CreatedFieldDefinition;
                }
                else
                {
                    context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("ñÅÖÖî\u008A¡±µ\u0085\u0093·\u0091ekjQyEC_QK/\":", ""), Array.Empty<string>());
                    // Here the first paired call gets the stored record and the second gets the
                    // incoming field, both with Update.
                    context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<_x________xxx_xx__x_xx__>(_setting_, ____x__x_x__x_x_____x.Update);
                    context.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<_x________xxx_xx__x_xx__>(field, true, false);
                    context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<_x________xxx_xx__x_xx__>(field, ____x__x_x__x_x_____x.Update);
                    _changeType_ = _xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedFieldDefinition;
                }

                // _setting_?.Name is null on create, so a new field records a null old name and
                // field.Name as the new one; on update both names are passed.
                __xxxx_xxx____x__x_x__xx(context, field.Id, _x__x_____x_x_xx___xxx_x._x_________xx_xxxxx___x_, _changeType_, _setting_?.Name, field.Name);
                return __xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx(null);
            }
            catch (Exception by)
            {
                // The exception is not rethrown, so control falls through to the failure result
                // after the catch.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(by.Message, Array.Empty<object>()), 1825);
            }
            return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__((List<string>)null);
        }

        /// <summary>
        /// Removes the stored record for fieldId and records a DeletedFieldDefinition change with
        /// the stored name as old and null as new.
        /// </summary>
        public __xxx_xx_x__x_x______xx_ __x__xxxx____x_xx__x____(__x__xxx_x__xxxx___x___x context, Guid fieldId)
        {
            if (!context._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._xx__xx_xxxx__x_xx_xx_();

            try
            {
                context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("ÎÌÍß\u0099ú\u00A0\u00A0¶®\u0084®\u0086\u0093\u0091aHv|HFFBT+%", "xoz9\u0089\u0001¥^a"), Array.Empty<string>());

                var _setting_ = context.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<_x________xxx_xx__x_xx__>(fieldId);

                // A missing record returns a failure result whose message ends with the id, before
                // any change is made.
                if (_setting_ == null)
                    return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>
                        ._x_xxx_x__xx____xx_xxx__(new[] { _xxx____x___xxxx___xx_xx("ðÔ¡§¶ù¤\u0082\u0088\u009C\u0092m\u007F{vN\u0007@ZHc,>-1\u0002MN[", "Ñ$xH\u009AQ\u009D\u008E$´Hµ¦«") + fieldId.ToString() });

                context.____x_xx_xx__x_x_xxxxxx_._x_xxxx__x__xx_x_x_xx__<_x________xxx_xx__x_xx__>(_setting_);

                // A second object is built from the stored record and given the same store call
                // that the create branch uses for a new field.
                var _settingDelete_ = _xxx__x_xx___xx__xx_x_x_._x___xxxx_x_x_xxxx___xx_(_setting_);

                context.____x_xx_xx__x_x_xxxxxx_.___x_____xx_xx_____xx_x<_xxx__x_xx___xx__xx_x_x_>(_settingDelete_);
                context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<_xxx__x_xx___xx__xx_x_x_>(_settingDelete_, ____x__x_x__x_x_____x.Delete);

                // The paired calls mirror each other: the stored record gets Insert then Delete,
                // while the derived object gets Delete then Insert.
                context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<_x________xxx_xx__x_xx__>(_setting_, ____x__x_x__x_x_____x.Insert);
                context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<_xxx__x_xx___xx__xx_x_x_>(_settingDelete_, ____x__x_x__x_x_____x.Insert);
                context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<_x________xxx_xx__x_xx__>(_setting_, ____x__x_x__x_x_____x.Delete);
                __xxxx_xxx____x__x_x__xx(context, _setting_.Id, _x__x_____x_x_xx___xxx_x._x_________xx_xxxxx___x_, _xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.DeletedFieldDefinition, _setting_.Name, (string)null);
                return __xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx(null);
            }
            catch (Exception by)
            {
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(by.Message, Array.Empty<object>()), 1864);
            }
            // Reached only after a caught exception, since every path in the try block returns.
            return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__((List<string>)null);
        }
    }
}
