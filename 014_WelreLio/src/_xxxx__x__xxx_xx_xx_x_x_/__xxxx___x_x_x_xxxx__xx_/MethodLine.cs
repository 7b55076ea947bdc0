/*
 * Captures one change operation of an UndoStep. Create serializes the entity argument to a JSON
 * string at that moment, so later changes to the entity object are not reflected. It also stores
 * the operation, the compile-time type argument T and an optional extra Value. IsDataAction and
 * IsAttachmentAction classify the operation by membership in two fixed arrays, and ValueEquals
 * compares the stored Value with a candidate.
 */
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_
{
    /// <summary>
    /// Represents a snapshoted line of code with its arguments and context captured.
    /// </summary>
    internal sealed class MethodLine 
    {
        /// <summary>
        /// An operation found in neither this array nor AttachmentActions makes both IsDataAction
        /// and IsAttachmentAction false.
        /// </summary>
        private static readonly WelreLio.Core.Model.ChangeOperation[] DataActions = new[] {
            WelreLio.Core.Model.ChangeOperation.Insert,
            WelreLio.Core.Model.ChangeOperation.Update,
            WelreLio.Core.Model.ChangeOperation.Delete,
        };

        private static readonly WelreLio.Core.Model.ChangeOperation[] AttachmentActions = new[] {
            WelreLio.Core.Model.ChangeOperation.RestoreAttachmentFromTrash,
            WelreLio.Core.Model.ChangeOperation.MoveAttachmentToTrash,
            WelreLio.Core.Model.ChangeOperation.MoveAttachmentToPath,
            WelreLio.Core.Model.ChangeOperation.RestoreAttachmentFromPath
        };

        public bool IsDataAction { get { return DataActions.Contains(Action); } }

        public bool IsAttachmentAction { get { return AttachmentActions.Contains(Action); } }


        public UndoStep Owner { get; }

        public WelreLio.Core.Model.ChangeOperation Action { get; }

        public string ArgumentsJson { get; }

        /// <summary>
        /// This is typeof(T) from Create, the static type argument. An entity passed as its base
        /// type is recorded as that base type, even though the JSON holds the properties of the
        /// object's runtime type.
        /// </summary>
        public System.Type ArgumentType { get; }

        /// <summary>
        /// Null for lines made by the three-argument Create.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Private, so instances come only from Create, which always fills ArgumentsJson and
        /// ArgumentType.
        /// </summary>
        private MethodLine(UndoStep owner, WelreLio.Core.Model.ChangeOperation action,string argumentsJson,System.Type argumentType, object value)
        {
            this.Owner = owner;
            this.Action = action;
            this.ArgumentsJson = argumentsJson;
            this.ArgumentType = argumentType;
            this.Value = value;
        }

        public static MethodLine Create<T>(UndoStep owner, T argument, WelreLio.Core.Model.ChangeOperation action) where T : WelreLio.Core.Model.SyncEntityBase
        {
            var argsJson = Newtonsoft.Json.JsonConvert.SerializeObject(argument);
            return new MethodLine(owner, action, argsJson, typeof(T), null);
        }

        public static MethodLine Create<T>(UndoStep owner, T argument, WelreLio.Core.Model.ChangeOperation action, object value) where T : WelreLio.Core.Model.SyncEntityBase
        {
            var argsJson = Newtonsoft.Json.JsonConvert.SerializeObject(argument);
            return new MethodLine(owner, action, argsJson, typeof(T), value);
        }

        /// <summary>
        /// Returns false when Value is null or not a T. Otherwise it uses T's Equals, so reference
        /// types without an Equals override compare by identity.
        /// </summary>
        public bool ValueEquals<T>(T value)
        {
            if (Value != null && Value is T typedValue)
            {
                return typedValue.Equals(value);
            }

            return false;
        }
    }
}
