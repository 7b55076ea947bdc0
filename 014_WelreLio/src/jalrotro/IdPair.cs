/*
 * Immutable holder for two Guids and a flag, each set once by the constructor; the flag is false
 * when omitted.
 */
using System;
namespace WelreLio.jalrotro
{
    public class IdPair
    {
        public Guid FirstId { get; }
        public Guid SecondId { get; }
        public bool Flag { get; }

        public IdPair(
            Guid firstId,
            Guid secondId,
            bool flag = false)
        {
            FirstId = firstId;
            SecondId = secondId;
            Flag = flag;
        }
    }
}
