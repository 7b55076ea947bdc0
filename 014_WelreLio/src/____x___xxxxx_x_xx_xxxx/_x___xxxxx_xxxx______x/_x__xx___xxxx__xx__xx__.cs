/*
 * Models an identified item that carries a scope and a kind, both fixed at construction. The
 * constructor is private, so instances come only from the four static factories. Three of them
 * take a bare Guid, give it their own fixed scope and leave the kind Undefined. The fourth copies
 * Id and Kind from an existing source object and gives it a fourth scope. The id goes to the base
 * type, and the two hiding methods forward to base members and return this, so calls can be
 * chained on the derived type.
 */
using System;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x___xxxxx_xxxx______x
{
    public sealed class _x__xx___xxxx__xx__xx__ : _____x____x_____x_x____
    {
        public WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x _xxx__x___xx___xx_xx_xx_ { get; }

        public WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___ ___xxx_xx__xx_x____xxx_ { get; }

        public static _x__xx___xxxx__xx__xx__ __x___xxxxx__xxxx__xx__x(Guid id) {
            return new _x__xx___xxxx__xx__xx__(id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___._xx_x_xx_x__xxxx____xx_, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Undefined);
        }

        public static _x__xx___xxxx__xx__xx__ _______xxx____x_x_xxx___(Guid id) {
            return new _x__xx___xxxx__xx__xx__(id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___._x_xx_x__xxxxx___xxx__, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Undefined);
        }

        public static _x__xx___xxxx__xx__xx__ __x_x_x_x_x_x__x__x___x(Guid id) {
            return new _x__xx___xxxx__xx__xx__(id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___._x__x___x___x_x_x_x_____, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Undefined);
        }

        public static _x__xx___xxxx__xx__xx__ ___x__x______x__xx_x__xx(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ source) {
            return new _x__xx___xxxx__xx__xx__(source.Id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___.___x_x_x_x_xx____x___x_x, source.Kind);
        }

        private _x__xx___xxxx__xx__xx__(Guid id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._____x_x__xx_x___xx_x___ scope, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x kind) : base(id) {
            ___xxx_xx__xx_x____xxx_ = scope;
            _xxx__x___xx___xx_xx_xx_ = kind;
        }

        /// <summary>
        /// Declared with new rather than override, so a call through a base-typed reference runs
        /// the base member and returns the base type; only calls made on this type get the chaining
        /// return.
        /// </summary>
        public new _x__xx___xxxx__xx__xx__ __xx___xxx____x__x_xxxxx() {
            base.__xx___xxx____x__x_xxxxx();
            return this;
        }

        public new _x__xx___xxxx__xx__xx__ _x__x_x_xxxx____x___x() {
            base._x__x_x_xxxx____x___x();
            return this;
        }
    }
}
