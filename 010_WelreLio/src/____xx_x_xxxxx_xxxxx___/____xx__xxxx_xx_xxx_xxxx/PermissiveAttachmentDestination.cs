/*
 * Implements an attachment destination that approves every check, whatever the target, name or
 * replace flag. Its Id and kind come from the constructor; one flag always reads false, and one
 * Guid property throws NotSupportedException.
 */
using System;
namespace WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx
{
    public sealed class PermissiveAttachmentDestination : IAttachmentDestination
    {
        public System.Guid Id
        {
            get;
            private set;
        }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x Kind
        {
            get;
            private set;
        }

        public bool __xxx_xxxxxxxx__x_____x_
        {
            get
            {
                return false;
            }
        }

        public System.Guid _x______x____x__x_____x_
        {
            get
            {
                // Reading this property always throws, so callers must not touch it for this
                // destination.
                throw new NotSupportedException();
            }
        }

        public PermissiveAttachmentDestination(System.Guid id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x kind)
        {
            Id = id;
            Kind = kind;
        }

        /// <summary>
        /// Always returns true and ignores all three arguments.
        /// </summary>
        public bool _xxx__xxx_xx_xxx_xx___x(_xxx__xxx__x____x____x__ target, string name, bool replace)
        {
            return true;
        }
    }
}
