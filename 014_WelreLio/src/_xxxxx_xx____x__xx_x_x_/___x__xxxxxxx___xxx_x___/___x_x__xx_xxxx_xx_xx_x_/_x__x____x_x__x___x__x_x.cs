/*
 * Holds one record of eight publicly settable properties; the only constructor fills all of them
 * at once, seven from its arguments and one identifier it generates itself.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using System.ComponentModel.DataAnnotations;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    /// <summary>
    /// The class declares no parameterless constructor, so every instance must be built through the
    /// seven-argument constructor below.
    /// </summary>
    public class _x__x____x_x__x___x__x_x
    {
        public System.Guid _xxxxxx_x_x__x__xx___x__
        {
            get;
            set;
        }

        public string _xxx_______x_xx___x__xx

        {
            get;
            set;
        }

        public string ___x____x__xxx_x_xxx___
        {
            get;
            set;
        }

        public _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x _x__x__x__x_____x_xxx_x
        {
            get;
            set;
        }

        public System.Guid __x_xx_x____x__x___x___
        {
            get;
            set;
        }

        public _xx_xx__x_xxx__xx__x__x_ _xx___x___xx__x_x_x___
        {
            get;
            set;
        }

        public ______x_x___x____xxx___ _x_xxx_x_x_xx_x__xx__xxx
        {
            get;
            set;
        }

        public bool _xx____x___xx__x__xx
        {
            get;
            set;
        }
        /// <summary>
        /// Each argument is copied into its matching property in the order given, with no
        /// validation; null strings or an empty relatedId are stored as passed, and any property
        /// can still be reassigned afterwards through its public setter.
        /// </summary>
        public _x__x____x_x__x___x__x_x(string name, string description, _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x category, System.Guid relatedId, _xx_xx__x_xxx__xx__x__x_ type, ______x_x___x____xxx___ status, bool enabled)
        {
            // Guid.NewGuid yields a new value on every call, so two objects built from identical
            // arguments still differ in this property.
            _xxxxxx_x_x__x__xx___x__ = Guid.NewGuid();
            _xxx_______x_xx___x__xx = name;
            ___x____x__xxx_x_xxx___ = description;
            _x__x__x__x_____x_xxx_x = category;
            __x_xx_x____x__x___x___ = relatedId;
            _xx___x___xx__x_x_x___ = type;
            _x_xxx_x_x_xx_x__xx__xxx = status;
            _xx____x___xx__x__xx = enabled;
        }
    }
}
