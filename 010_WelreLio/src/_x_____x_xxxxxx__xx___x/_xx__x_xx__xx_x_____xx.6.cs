/*
 * Builds attachment requests and hands each one to a single shared processing method. The methods
 * differ in which file names they pass, which target the request is bound to, and which mode it is
 * tagged with. The single-file overload wraps its source into a location and forwards to the
 * multi-file location method. That method may refuse early, and it filters its file names before
 * building the request. The other two methods bind the request to a Guid target and pass a
 * delegate that creates the target object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class _xx__x_xx__xx_x_____xx
    {
        public __xxx__x_xxxx__x_xxx_xx _xxx____x_x___x_x__xx(string existingId, IAttachmentSource source, _xxx__x_xxxx_x___xxxx_x_ attachmentType, ___xx__xx_x_xx___x_xxx_ context, bool overwrite, string fileName)
        {
            // The source is wrapped as a location with one fixed kind, and the type dictionary is
            // built for the one file name. This means the early refusal and filtering in the next
            // method also apply here.
            return __xx____xxx___xxxx___x_x(existingId, new _xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___(source, _xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___._x_x_x__xx_x_x_x___x_.__xxx__xx_x_x___x_xx____), _____xx__xxxxx____x___x_(attachmentType, new[] { fileName }), context, overwrite, new[] { fileName });
        }
        public __xxx__x_xxxx__x_xxx_xx __xx____xxx___xxxx___x_x(string existingId, _xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___ location, Dictionary<string, _xxx__x_xxxx_x___xxxx_x_> attachmentTypes, ___xx__xx_x_xx___x_xxx_ context, bool overwrite, params string[] fileNames)
        {
            // Refusal happens only when the static flag is false and the lookup for the location's
            // two values yields at least one item. The user then sees a localized message, and a
            // failed result carrying one string is returned, so no request is built.
            if (!_x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__.__xxx_xxxx_x__xx_xxxxxx_ && __xxxx_x_xx_x__x___xx(location._xx___xx_x_x_x__xxx____x, location._x_xx___x__x_xxxxxx__x_x, false, false).Item.Count() > 0)
            {
                _x_x____x_xxxx__x______x._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("kF^'\u000C4>*\u000C\u0003\u001DTÔøèäüÀÎæÖ\u0090µ¡", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("", "²µ\u007FZúÅÈ"), 0, false));
                return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new[] { _x__x__xxx__x__x__xxx_xx("5\u0013íí¯÷éÐÊÑÑ\u00AD¢\u00A0¡¯Ã\u008B\u0083\u009D cgf}AFT\\", "z\u000C§E¢\u0095â¯[ÓyZ\u0013") });
            }
            // A name is skipped only when it parses and its owner, organization and class all
            // match this location. For example, with three names of which one parses and matches,
            // two are passed on.
            List<string> list = new List<string>();
            foreach (string item in fileNames)
            {
                // Names that fail to parse are kept as they are, and the fourth parsed value is
                // discarded.
                if (!__x__xx__x__x____xx_x_xx.___x_x___xx___x__xxx____(item, out var organizationId, out var @class, out var ownerId, out var _))
                {
                    list.Add(item);
                }
                else if (location._xx___xx_x_x_x__xxx____x != ownerId || __x__xx__x__x____xx_x_xx._xxx_xxx____x_xx_x_xxx_(_x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x) != organizationId || __x__xx__x__x____xx_x_xx._x___xx______xxx__x_x_x_(_x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, ___x_x______x_x__x) != @class)
                {
                    list.Add(item);
                }
            }
            // A non-null existingId marks the request as an edit of that entry; otherwise the
            // request is tagged Direct.
            var mode = ((existingId != null) ? _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.Edited : _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.Direct);
            return __xxxx_x____x_xx___xx_x(new _x_x__xxx___x___x__xx_x._x____x_x_x_xxx_x_xx_x(list, attachmentTypes, context, __xx______x_x____xx___x, _x_x____x_xxxx__x______x, delegate
            {
                return new _x_x__xxx___x___x__xx_x._____x___x_x_xxx_xx_x(location._xx___xx_x_x_x__xxx____x, location._x_xx___x__x_xxxxxx__x_x);
            }, mode, existingId, overwrite));
        }
        public __xxx__x_xxxx__x_xxx_xx ___xx___xxx__xxx_xxx__(Dictionary<string, _xxx__x_xxxx_x___xxxx_x_> attachmentTypes, ___xx__xx_x_xx___x_xxx_ context, bool useEmptyTarget, bool overwrite, params string[] fileNames)
        {
            // useEmptyTarget overrides everything else. Otherwise the current item's Id is used,
            // or the fallback value when there is no current item.
            Guid targetId = (useEmptyTarget ? Guid.Empty : (((_x___x___xx_xxxxx__x__x_)_xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx)?.Id ?? _xx_x_x_x_x__x_xxx___x__.__xx__xx_xxx_xxxxx___xx_));
            // This request uses Files mode with no existing id, and the file names are passed
            // unfiltered.
            return __xxxx_x____x_xx___xx_x(new _x_x__xxx___x___x__xx_x._x____x_x_x_xxx_x_xx_x(fileNames, attachmentTypes, context, __xx______x_x____xx___x, _x_x____x_xxxx__x______x, delegate
            {
                return new _x_x__xxx___x___x__xx_x._xx_xxxx__xxx_x_xx____x(targetId);
            }, _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.Files, null, overwrite));
        }
        public __xxx__x_xxxx__x_xxx_xx __xx___xx_xxxx_x_xxx_xxx(_xxx__x_xxxx_x___xxxx_x_ attachmentType, ___xx__xx_x_xx___x_xxx_ context, string existingId, string fileName, bool overwrite, Guid? target = null)
        {
            Guid targetId;
            // An explicit target takes precedence. A null target falls back to the current item's
            // Id and then to the fallback value, the same order as above but without the empty
            // option.
            if (!target.HasValue)
            {
                __x_x__xx_x__xxx_x_x____ current = _xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx;
                targetId = ((current != null) ? ((_x___x___xx_xxxxx__x__x_)current).Id : _xx_x_x_x_x__x_xxx___x__.__xx__xx_xxx_xxxxx___xx_);
            }
            else
            {
                targetId = target.GetValueOrDefault();
            }
            // The type dictionary is built from the single type and file name. The request is
            // always tagged Edited and carries existingId as given, even when existingId is null.
            return __xxxx_x____x_xx___xx_x(new _x_x__xxx___x___x__xx_x._x____x_x_x_xxx_x_xx_x(new string[1] { fileName }, _____xx__xxxxx____x___x_(attachmentType, new string[1] { fileName }), context, __xx______x_x____xx___x, _x_x____x_xxxx__x______x, delegate
            {
                return new _x_x__xxx___x___x__xx_x._xx_xxxx__xxx_x_xx____x(targetId);
            }, _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.Edited, existingId, overwrite));
        }
    }
}
