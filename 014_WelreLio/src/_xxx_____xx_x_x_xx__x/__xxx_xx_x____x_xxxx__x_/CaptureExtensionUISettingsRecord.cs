/*
 * Holds an immutable snapshot of ten UI settings: five flags, a mode value, a text value, a kind
 * value and two Guids. It maps them in from a `_x_x_xx__x_xxx___x__xxx` object through the
 * constructor and back out through `__xxx__x_xxx__x_xx_`. Each init-only property reads and writes
 * a private readonly backing field. Equality, hashing and the protected copy constructor all work
 * directly on those ten fields. `ToString` lists the properties by name.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Text;
using System.Security.Cryptography;
using OpenAI.ObjectModels.RequestModels;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
#pragma warning disable

namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_ {
    public record CaptureExtensionUISettingsRecord: IEquatable<CaptureExtensionUISettingsRecord>
    {
        /// <summary>
        /// This is the only flag that defaults to false; the other four start as true.
        /// </summary>
        private readonly bool _option5=false;
        /// <summary>
        /// This field has no initializer, so it holds the default value of its type until a
        /// property init or the copy constructor sets it.
        /// </summary>
        private readonly ____x__x___x__x__x__x_xx _mode;
        /// <summary>
        /// `Equals` compares this value and `GetHashCode` hashes it, so an instance whose contract
        /// is a different type never equals an instance of this one.
        /// </summary>
        protected virtual Type EqualityContract {
            get => typeof(CaptureExtensionUISettingsRecord);
        }
        /// <summary>
        /// Init accessors may assign the readonly backing fields because they run only during
        /// construction or an object initializer, which is how the mapping constructor sets them.
        /// </summary>
        public bool __xx_x____xxx_xx_x_xxxxx { get => _option1; init => _option1 = value; }
        public bool _xxx__x_xx__x___xx_xxx_x { get => _option2; init => _option2 = value; }
        public bool ___x_x__x____xx_x__x___ { get => _option3; init => _option3 = value; }
        public bool ___x_x___x___xxx____xx_x { get => _option4; init => _option4 = value; }
        public bool ___x___x_xxxx__xx_____ { get => _option5; init => _option5 = value; }
        public ____x__x___x__x__x__x_xx _x_xx_xxxx_x__x_xx____xx { get => _mode; init => _mode = value; }
        public string ___x__x_xxx_x_x_x__xxxx { get => _text; init => _text = value; }
        public _xx_x__x___x__x_x__x__x ___x_______x___x__xx_x__ { get => _kind; init => _kind = value; }
        public System.Guid __x___x_xx_xx_x_xx_x_xx_ { get => _firstId; init => _firstId = value; }
        public System.Guid _x_xxx_x_xxxxx__xx__x_x_ { get => _secondId; init => _secondId = value; }
        /// <summary>
        /// With the parameterless constructor, these initializers give the starting state: four
        /// flags true, text empty, kind set to the named member, and both Guids empty.
        /// </summary>
        private readonly bool _option1 = true;
        private readonly bool _option2 = true;
        private readonly bool _option3 = true;
        private readonly bool _option4 = true;
        private readonly string _text = "";
        private readonly _xx_x__x___x__x_x__x__x _kind = _xx_x__x___x__x_x__x__x._____x_xx___xx_xx_xxx__;
        private readonly Guid _firstId = Guid.Empty;
        private readonly Guid _secondId = Guid.Empty;

        public CaptureExtensionUISettingsRecord() {
        }

        /// <summary>
        /// Copies all ten values through the init accessors. A null `settings` throws a
        /// NullReferenceException on the first member read.
        /// </summary>
        public CaptureExtensionUISettingsRecord(_x_x_xx__x_xxx___x__xxx settings) {
            __xx_x____xxx_xx_x_xxxxx = settings.____xxxx_x___xxx__xx___x;
            _xxx__x_xx__x___xx_xxx_x = settings.____xx__xxxxx__xxxxxxxx;
            ___x_x__x____xx_x__x___ = settings.___xxxxxx_x__x_x__xxxxxx;
            ___x_x___x___xxx____xx_x = settings._x_x_x_xx_____xx_xxx_x__;
            ___x___x_xxxx__xx_____ = settings._x_xxx_____xxxx_x_____xx;
            _x_xx_xxxx_x__x_xx____xx = settings.__xxx_x__x__x__x_xxxx_;
            ___x__x_xxx_x_x_x__xxxx = settings._xxx_xx__x__x__x_xx_xxx_;
            ___x_______x___x__xx_x__ = settings.__xx_x_xxx__xxx_xx__;
            __x___x_xx_xx_x_xx_x_xx_ = settings._xx__xx__xx_x__x____xx__;
            _x_xxx_x_xxxxx__xx__x_x_ = settings.____x__x_xxxx____xxxx__x;
        }
        /// <summary>
        /// Assigns each member of a new settings object from the same property that the constructor
        /// reads it into, so the two mappings mirror each other.
        /// </summary>
        public _x_x_xx__x_xxx___x__xxx __xxx__x_xxx__x_xx_() {
            var result = new _x_x_xx__x_xxx___x__xxx();
            result.____xxxx_x___xxx__xx___x = __xx_x____xxx_xx_x_xxxxx;
            result.____xx__xxxxx__xxxxxxxx = _xxx__x_xx__x___xx_xxx_x;
            result.___xxxxxx_x__x_x__xxxxxx = ___x_x__x____xx_x__x___;
            result._x_x_x_xx_____xx_xxx_x__ = ___x_x___x___xxx____xx_x;
            result._x_xxx_____xxxx_x_____xx = ___x___x_xxxx__xx_____;
            result.__xxx_x__x__x__x_xxxx_ = _x_xx_xxxx_x__x_xx____xx;
            result._xxx_xx__x__x__x_xx_xxx_ = ___x__x_xxx_x_x_x__xxxx;
            result.__xx_x_xxx__xxx_xx__ = ___x_______x___x__xx_x__;
            result._xx__xx__xx_x__x____xx__ = __x___x_xx_xx_x_xx_x_xx_;
            result.____x__x_xxxx____xxxx__x = _x_xxx_x_xxxxx__xx__x_x_;
            return result;
        }
        /// <summary>
        /// For a default instance, the output begins `CaptureExtensionUISettingsRecord {
        /// __xx_x____xxx_xx_x_xxxxx = True, ...` and ends `... =
        /// 00000000-0000-0000-0000-000000000000 }`.
        /// </summary>
        public override string ToString() {
            var builder = new StringBuilder();
            builder.Append("CaptureExtensionUISettingsRecord");
            builder.Append(" { ");
            // `PrintMembers` always returns true here, so the space before the closing brace is
            // always added.
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
        protected virtual bool PrintMembers(StringBuilder builder) {
            // Throws InsufficientExecutionStackException when the stack is close to exhaustion,
            // rather than overflowing while members are formatted.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("__xx_x____xxx_xx_x_xxxxx = ");
            builder.Append(__xx_x____xxx_xx_x_xxxxx.ToString());
            builder.Append(", _xxx__x_xx__x___xx_xxx_x = ");
            builder.Append(_xxx__x_xx__x___xx_xxx_x.ToString());
            builder.Append(", ___x_x__x____xx_x__x___ = ");
            builder.Append(___x_x__x____xx_x__x___.ToString());
            builder.Append(", ___x_x___x___xxx____xx_x = ");
            builder.Append(___x_x___x___xxx____xx_x.ToString());
            builder.Append(", ___x___x_xxxx__xx_____ = ");
            builder.Append(___x___x_xxxx__xx_____.ToString());
            builder.Append(", _x_xx_xxxx_x__x_xx____xx = ");
            builder.Append(_x_xx_xxxx_x__x_xx____xx.ToString());
            builder.Append(", ___x__x_xxx_x_x_x__xxxx = ");
            // The object cast picks the `Append(object)` overload, so a null text appends nothing
            // instead of calling `ToString` on null.
            builder.Append((object)___x__x_xxx_x_x_x__xxxx);
            builder.Append(", ___x_______x___x__xx_x__ = ");
            builder.Append(___x_______x___x__xx_x__.ToString());
            builder.Append(", __x___x_xx_xx_x_xx_x_xx_ = ");
            builder.Append(__x___x_xx_xx_x_xx_x_xx_.ToString());
            builder.Append(", _x_xxx_x_xxxxx__xx__x_x_ = ");
            builder.Append(_x_xxx_x_xxxxx__xx__x_x_.ToString());
            return true;
        }
        public override int GetHashCode() {
            // Starts from the hash of the equality contract, then for each field multiplies the
            // running value by -1521134295 and adds that field's hash. With two flags true (hash 1
            // each), that is `(h0 * -1521134295 + 1) * -1521134295 + 1`. In an unchecked context
            // the products wrap around. A field added here must also be added to `Equals`, or
            // equal instances could hash differently.
            return (((((((((System.Collections.Generic.EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_option1)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_option2)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_option3)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_option4)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_option5)) * -1521134295 + System.Collections.Generic.EqualityComparer<____x__x___x__x__x__x_xx>.Default.GetHashCode(_mode)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_text)) * -1521134295 + System.Collections.Generic.EqualityComparer<_xx_x__x___x__x_x__x__x>.Default.GetHashCode(_kind)) * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(_firstId)) * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(_secondId);
        }
        /// <summary>
        /// Returns true at once for the same reference and false for null. It then requires
        /// matching contracts and compares all ten backing fields in declaration order, stopping at
        /// the first difference.
        /// </summary>
        public virtual bool Equals(CaptureExtensionUISettingsRecord? other) {
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_option1, other._option1) && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_option2, other._option2) && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_option3, other._option3) && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_option4, other._option4) && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_option5, other._option5) && System.Collections.Generic.EqualityComparer<____x__x___x__x__x__x_xx>.Default.Equals(_mode, other._mode) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(_text, other._text) && System.Collections.Generic.EqualityComparer<_xx_x__x___x__x_x__x__x>.Default.Equals(_kind, other._kind) && System.Collections.Generic.EqualityComparer<Guid>.Default.Equals(_firstId, other._firstId) && System.Collections.Generic.EqualityComparer<Guid>.Default.Equals(_secondId, other._secondId));
        }
        /// <summary>
        /// Copies the backing fields directly, skipping the init accessors. Being protected, it can
        /// be called only from this type or a derived type.
        /// </summary>
        protected CaptureExtensionUISettingsRecord(CaptureExtensionUISettingsRecord original) {
            _option1 = original._option1;
            _option2 = original._option2;
            _option3 = original._option3;
            _option4 = original._option4;
            _option5 = original._option5;
            _mode = original._mode;
            _text = original._text;
            _kind = original._kind;
            _firstId = original._firstId;
            _secondId = original._secondId;
        }
    }
}
