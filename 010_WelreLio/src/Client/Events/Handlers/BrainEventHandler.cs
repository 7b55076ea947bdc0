/*
 * Shared first step for handlers of entity types with a parameterless constructor: an entity whose
 * Id is Guid.Empty is removed through the context repository, and a message is recorded for it.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.Client.Events.Handlers
{
    internal abstract class BrainEventHandler<T> : EventHandlerBase<T> where T : WelreLio.Core.Model.SyncEntityBase, new()
    {
        #region Methods

        public override void Handle(IntegrityCheckContext context, T e)
        {
            // Only an empty Guid triggers removal; any other Id leaves both the entity and the
            // message list unchanged.
            if (((WelreLio.Core.Model.SyncEntityBase)(object)e).Id == Guid.Empty)
            {
                // Delete runs before the message is added, so the message is recorded only if
                // Delete returns without throwing.
                context.Repository.Delete(e);
                context.Messages.Add(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u009C¾\u0092\u008C½\u0095wovjvRT\u001Av+'?%\u001D\t\t\u0012\u0014ôøßóïÂÄÀÔ¥£", "¤sRn@ÑÁ¸Â\u0001\\+"), 0, false));
            }
        }

        #endregion

        #region Helpers

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so with a seed of 300, position 2 is XORed with (300 +
                // 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #endregion
    }
}
