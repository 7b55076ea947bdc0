/*
 * Wraps an entity together with its identity, source, connector, definition, settings and command
 * options. Several properties read and write the entity's fields directly, so changes through this
 * wrapper appear on the entity itself. The remaining values are fixed at construction, except the
 * command type, which can be reassigned and drives the action mapping. Items can be forwarded to
 * the entity, and the definition can be rebuilt with Enter.
 */
using System;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public class _x_x___xxx__xx_x_x_xx__
    {
        /// <summary>
        /// This is the only state shared with the entity. Every entity-backed property reads it at
        /// access time, so none of its values are cached here.
        /// </summary>
        WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx___x__x_x_xxx_xxxx___ _entity;

        /// <summary>
        /// This value is read-only here, unlike the two properties below, which also write through
        /// to the entity.
        /// </summary>
        public Guid ___xxxxx______x_xx__xxx_ => _entity._x___xx__x_xx_x___x_____;

        public string __xx_xx_x__xx_xx__x_x_x_
        {
            get { return _entity._x____xx_xx_xx_____xxx_x; }
            set { _entity._x____xx_xx_xx_____xxx_x = value; }
        }
        /// <summary>
        /// Assigning this property changes the entity's field directly.
        /// </summary>
        public Guid _xx__x____xx____xxxxxxx
        {
            get { return _entity._xxxx_xxx______xx__; }
            set { _entity._xxxx_xxx______xx__ = value; }
        }

        /// <summary>
        /// These two values can only be read here; they always reflect the entity's current fields.
        /// </summary>
        public DateTime __xx_xx______xx__xx__xx_ => _entity.___xx_xxx_xx_xxx__x;
        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__x__xx__xxx_xxx_x__x _xx_x___x_xx_x__xx___x_x => _entity._xx__xxx__x__xx_x_x_x_x;
        /// <summary>
        /// This is the only public setter for a constructor value, and changing it changes the
        /// result of the mapping property below.
        /// </summary>
        public _x_xxx________x_x____x_ ___x_xx_____x__x___xxx_ { get; set; }
        public Guid _xxxx___x__x___xx_x { get; private set; }
        public WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_xxx___xx__xxxxx_x_xx _x__x_x_x__xx_x__x___x_x { get; private set; }
        public WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_x_xxxxx___xxx_x__xxxx __x__x_x_____x_xx___x_xx { get; private set; }
        /// <summary>
        /// The definition is set by the constructor and replaced only by the method below.
        /// </summary>
        public WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_ _xx_x__x_x_x______x__xx_ { get; private set; }
        public WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___x______xx_x_xx_______ ___x_x___xxx______xx__ { get; private set; }
        /// <summary>
        /// Builds a new definition that copies five members of the current one and puts Enter in
        /// the remaining slot. The current definition must not be null, because its members are
        /// read first.
        /// </summary>
        public void ___x_xxxx_x_x__xx___x()
        {
            _xx_x__x_x_x______x__xx_ = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(_xx_x__x_x_x______x__xx_.____x____xxxxx_xxxxxx_,
                _xx_x__x_x_x______x__xx_._xx_x_x_xx_xx__xxxxx___, _xx_x__x_x_x______x__xx_.___xxx_xx__x__xx_x___x__, _xx_x__x_x_x______x__xx_._____x_x_xx_xxx__x_xx_,
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.Enter,
                _xx_x__x_x_x______x__xx_._xx__x_x___xxx_x___xxx_x
                );
        }

        /// <summary>
        /// True only when the source's runtime type matches the tested type; a null source gives
        /// false.
        /// </summary>
        public bool _xxxxx__xx_x_xxx_x__xx__ => ((object)_x__x_x_x__xx_x__x___x_x) is WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_xxx______xxx__x;
        /// <summary>
        /// Maps the command type to one of three actions, Click, OpenLinkInBrowser or
        /// OpenCallToAnApi. Any other value, including one assigned later through the setter,
        /// throws an Exception with a decoded message.
        /// </summary>
        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x___x__x__xx____xxx__ ___xx_xx___x__xxxxx_x___
        {
            get
            {
                switch (___x_xx_____x__x___xxx_)
                {
                    case _x_xxx________x_x____x_.___x__x__x_x____x_xx___x:
                        return WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x___x__x__xx____xxx__.Click;
                    case _x_xxx________x_x____x_._xx____xxxx_xx____xxx_xx:
                        return WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x___x__x__xx____xxx__.OpenLinkInBrowser;
                    case _x_xxx________x_x____x_.____xx____xxx_xxx_xx_x__:
                        return WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x___x__x__xx____xxx__.OpenCallToAnApi;
                    default: throw new Exception(DecodeString("¨kikjDK[SYd\t 8\t\t=\u0001\u001D÷ÿâ", "\"\u0094ë[=}©Ôh3"));
                }
            }
        }

        public bool _xxxxx_xx_x___________x_ { get; }
        public string _x_xxxxxxxxx_x_x__x__x_ { get; }
        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_x__xx__x_x_xx_x__ ___x_x_xxxx___xx_xxxx_ { get; }


        /// <summary>
        /// The item goes to the entity unchanged; this wrapper keeps no copy of it.
        /// </summary>
        public void ___xxx___x__x_______xx__(WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x item)
        {            
            _entity._xxx_x_x__xx_xxx__x_(item);
        }

        /// <summary>
        /// Stores every argument as given, with no checks. isActive, parameter and kind cannot be
        /// changed afterwards.
        /// </summary>
        public _x_x___xxx__xx_x_x_xx__
            (
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx___x__x_x_xxx_xxxx___ entity,
                Guid id,
                WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_xxx___xx__xxxxx_x_xx source,
                WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_x_xxxxx___xxx_x__xxxx connector,

                WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_ definition,
                WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___x______xx_x_xx_______ settings,
                _x_xxx________x_x____x_ commandType,
                bool isActive, string parameter, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_x__xx__x_x_xx_x__ kind
            )
        {
            _entity = entity;
            _xxxx___x__x___xx_x = id;
            _x__x_x_x__xx_x__x___x_x = source;
            __x__x_x_____x_xx___x_xx = connector;

            _xx_x__x_x_x______x__xx_ = definition;
            ___x_x___xxx______xx__ = settings;
            ___x_xx_____x__x___xxx_ = commandType;
            _xxxxx_xx_x___________x_ = isActive;
            _x_xxxxxxxxx_x_x__x__x_ = parameter;
            ___x_x_xxxx___xx_xxxx_ = kind;

        }

        /// <summary>
        /// The seed comes from the first four characters of key, and each character of encoded is
        /// XORed with (seed + 7i) % 255, so applying the method twice with the same key restores
        /// the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            Char seed =
                               (char)(key[0] + key[1] + key[2] + key[3]);
            
            char[] result = encoded.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)((int)result[i] ^ ((int)seed + (i * 7)) % 255);
            return new string(result);
        }

    }



}
