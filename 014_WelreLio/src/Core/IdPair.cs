/*
 * Holds two Guids and a flag, all set once in the constructor and read-only afterwards.
 */
namespace WelreLio.Core
{
    public class IdPair
    {
        #region Properties

        public System.Guid FirstId { get; }

        public System.Guid SecondId { get; }

        public bool IsPrimary { get; }

        #endregion

        public IdPair(System.Guid firstId, System.Guid secondId, bool isPrimary = false)
        {
            FirstId = firstId;
            SecondId = secondId;
            IsPrimary = isPrimary;
        }
    }
}
