/*
 * Declares two nested enums, each with three values, on the partial ClientOptions class.
 */
namespace WelreLio.Client.Core
{
    public partial class ClientOptions
    {
        public enum Mode
        {
            /// <summary>
            /// Numeric value zero, so an unset Mode field holds Default.
            /// </summary>
            Default,
            Alternate,
            Extended,
        }

        public enum Level
        {
            Low,
            Medium,
            High,
        }

    }

}
