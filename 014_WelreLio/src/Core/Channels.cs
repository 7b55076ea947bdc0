/*
 * Holds one shared MessageChannel per message type, each created when the static class is first
 * initialized and reachable from any code in the program.
 */
using WelreLio.Common;

namespace WelreLio.Core
{
    public static class Channels
    {
        /// <summary>
        /// Each field is static, so all code reading it gets the same channel instance for that
        /// message type unless the field is reassigned.
        /// </summary>
        public static MessageChannel<Messages.Alpha> AlphaChannel = new MessageChannel<Messages.Alpha>();
        public static MessageChannel<Messages.Beta> BetaChannel = new MessageChannel<Messages.Beta>();
        public static MessageChannel<Messages.Gamma> GammaChannel = new MessageChannel<Messages.Gamma>();
        public static MessageChannel<Messages.Delta> DeltaChannel = new MessageChannel<Messages.Delta>();
        public static MessageChannel<Messages.Epsilon> EpsilonChannel = new MessageChannel<Messages.Epsilon>();
        public static MessageChannel<Messages.Zeta> ZetaChannel = new MessageChannel<Messages.Zeta>();
    }
}
