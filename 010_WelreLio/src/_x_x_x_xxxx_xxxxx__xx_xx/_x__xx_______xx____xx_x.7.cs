/*
 * Three public entry points prepare a request over a set of object ids and hand it to one shared
 * method in this class, which produces the operation result. They differ in which id list and
 * object dictionary they pass, how the destination factory is built, the mode (Named, Anonymous or
 * Shared) and whether an owner name goes along. The destination is captured in a lambda, so the
 * shared method builds it only when it calls the factory. Only the location-based method can stop
 * early: it checks the location first and returns a failure result before any request is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx {
    public partial class _x__xx_______xx____xx_x {

        /// <summary>
        /// Checks each id against the location and the expected type and name, then starts the
        /// request using the location as its destination. The list of rejected ids is what the
        /// request receives, not the ids themselves.
        /// </summary>
        public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ _x_x__xx_xx____xxx_x__x(
            string ownerName

            , WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ location

            , Dictionary<string, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__> allObjects

            , __xx_x_x_x_x_xx___x__x__ options

            , bool combine

            , params string[] ids

            ) {

            // Only when the static flag is false: if the lookup at the location's two values
            // returns any item, two translated texts are reported and a failure result is
            // returned, so no request is made.
            if (!_xxx___x__x___xxxxxxxx_x._xx_x__x_x_x______x__xx_._xx__x_x___xxx_x___xxx_x) {
                if (__x_x_____xxxxx_x__xx_x(
                    location._____x__xx__xxx___xx_x_x, location.__xx_x_xx_______xx_x_x_x

                    , false, false).Item.Count() > 0) {
                    __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "°*¢_JA\u000FÔI"), 0, false),
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "¥+ô4ì+\u0095o\u0014Q$"), 0, false));
                    return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__>.__xx__x___x_xx_xxxx_x__(
                        new string[] { _xx__xxxx_x_xxx_x_x_("ÊúöÄ\u0088ÎÂÉ¥¨º´\u0085\u0089\u009A\u0086Üeyw9DN]T^//5", ",ú\"C5Ç\u0082á®ç") });
                }
            }

            // Each id is added here at most once, because every check before the last one
            // continues to the next id.
            List<string> excluded = new List<string>();

            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_ mode;

            foreach (var id in ids) {
                string type, name;
                Guid owner;
                string rest;
                // Checks run in order: parse, owner, type, name. For example, an id whose owner
                // Guid differs from the location's first value is rejected even when its type and
                // name match.
                if (!____x_x___x_x____xx__x_x.__xxx_xx__x_x_xxxxx_xx__(id, out type, out name, out owner, out rest)) { excluded.Add(id); continue; }           // Id не верный
                if (location._____x__xx__xxx___xx_x_x != owner) { excluded.Add(id); continue; }
                if (____x_x___x_x____xx__x_x._x___x__x_xx__xxx____x_x(_xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x) != type) { excluded.Add(id); continue; }                  // тип не подходит
                // This is the last check, so no continue is needed to keep the id from being added
                // twice.
                if (____x_x___x_x____xx__x_x._x_xxx___xx___xx_x(_xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x, _x_xx______xx_x_x_xxxx_) != name) { excluded.Add(id); }          // имя не подходит
            }

            // Only a null owner name gives Anonymous; an empty string still counts as Named.
            mode = ownerName != null ? WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_.Named
                : WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_.Anonymous;

            // возвращает

            return _xxxxx_xx_x__xxx_xx_xx_x(
                new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._xxx__x_xx_xxxxxxx_x__(excluded, allObjects, options,
                __x__xxxxx_xxxxxx__x_x_
                , __xx__x___xxx___xxxxx___
                , () => new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._x____xx___x__xx_x_xx_x(location._____x__xx__xxx___xx_x_x, location.__xx_x_xx_______xx_x_x_x)
                , mode
                , ownerName, combine
                ));
        }

        /// <summary>
        /// Uses all given ids without checks and runs in Shared mode with no owner name.
        /// </summary>
        public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ _x___x_xx_x___xx______x_(
            Dictionary<string, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__> allObjects, __xx_x_x_x_x_xx___x__x__ options,

            bool useEmptyDestination, bool combine, params string[] ids) {

            Guid destination;
            // When the flag is set, the destination is Guid.Empty whatever the current object
            // holds.
            if (useEmptyDestination) {
                destination = Guid.Empty;
            } else {
                // If the field is null, its Id is never read and the fallback Guid is used. A
                // non-null field must be of the cast type.
                destination = ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)__x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__)?.Id
                    ?? __x_x_xxx___xx___x_xxxx_._xx__xx__xxxxxx__x___x__;
            }

            return _xxxxx_xx_x__xxx_xx_xx_x(
                new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._xxx__x_xx_xxxxxxx_x__(ids, allObjects, options,
                __x__xxxxx_xxxxxx__x_x_
                , __xx__x___xxx___xxxxx___
                , () => new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_.__x_xx___x_xx_x_xxxxx__(destination)
                , WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_.Shared
                , null, combine
                ));
        }

        /// <summary>
        /// Handles a single id. The objects it works on come from the target and that id, not from
        /// a caller-supplied dictionary, and it always uses Named mode.
        /// </summary>
        public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ _xxx__x_x_xx___xx__x___(
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__ target, __xx_x_x_x_x_xx___x__x__ options, string ownerName, string id,

            bool combine, Guid? destinationId = null) {

            // The explicit destinationId comes first, then the field's Id, then the fallback. An
            // explicit Guid.Empty is not null, so it is used as given.
            var destination = destinationId
                ?? ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)__x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__)?.Id
                ?? __x_x_xxx___xx___x_xxxx_._xx__xx__xxxxxx__x___x__;

            // Возвращает

            return _xxxxx_xx_x__xxx_xx_xx_x(
                new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._xxx__x_xx_xxxxxxx_x__(
                new string[] { id }, _x_xx___x___xxxx___xx_x_(target, new string[] { id }),
                options,
                __x__xxxxx_xxxxxx__x_x_
                , __xx__x___xxx___xxxxx___
                , () => new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_.__x_xx___x_xx_x_xxxxx__(destination)
                , WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_.Named
                , ownerName, combine));
        }

    }
}
