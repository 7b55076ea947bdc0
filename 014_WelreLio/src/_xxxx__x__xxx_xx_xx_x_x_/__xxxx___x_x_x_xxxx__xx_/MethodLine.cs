using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_
{
    /// <summary>
    /// Represents a snapshoted line of code with its arguments and context captured.
    /// </summary>
    internal sealed class MethodLine 
    {
        private static readonly __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___[] DataActions = new[] {
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert,
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update,
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete,
        };

        private static readonly __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___[] AttachmentActions = new[] {
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.RestoreAttachmentFromTrash,
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.MoveAttachmentToTrash,
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.MoveAttachmentToPath,
            __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.RestoreAttachmentFromPath
        };

        public bool IsDataAction { get { return DataActions.Contains(Action); } }

        public bool IsAttachmentAction { get { return AttachmentActions.Contains(Action); } }


        public UndoStep Owner { get; }

        public __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ Action { get; }

        public string ArgumentsJson { get; }

        public System.Type ArgumentType { get; }

        public object Value { get; }

        private MethodLine(UndoStep owner, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action,string argumentsJson,System.Type argumentType, object value)
        {
            this.Owner = owner;
            this.Action = action;
            this.ArgumentsJson = argumentsJson;
            this.ArgumentType = argumentType;
            this.Value = value;
        }

        public static MethodLine Create<T>(UndoStep owner, T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            var argsJson = Newtonsoft.Json.JsonConvert.SerializeObject(argument);
            return new MethodLine(owner, action, argsJson, typeof(T), null);
        }

        public static MethodLine Create<T>(UndoStep owner, T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action, object value) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            var argsJson = Newtonsoft.Json.JsonConvert.SerializeObject(argument);
            return new MethodLine(owner, action, argsJson, typeof(T), value);
        }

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
