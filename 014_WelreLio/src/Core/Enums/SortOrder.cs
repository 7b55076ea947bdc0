/*
 * Sort keys numbered 1 to 10; zero is unnamed, so an unset value matches no key.
 */
using System;
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum SortOrder
    {
        [UmbraPreserve]
        Name = 1,
        [UmbraPreserve]
        Type = 2,
        [UmbraPreserve]
        Modified = 3,
        [UmbraPreserve]
        Created = 4,
        [UmbraPreserve]
        Activated = 5,
        /// <summary>
        /// Reverse keys are not paired by a fixed offset: ModifiedReverse is 6 against Modified at
        /// 3, and NameReverse is 9 against Name at 1.
        /// </summary>
        [UmbraPreserve]
        ModifiedReverse = 6,
        [UmbraPreserve]
        CreatedReverse = 7,
        [UmbraPreserve]
        ActivatedReverse = 8,
        [UmbraPreserve]
        NameReverse = 9,
        [UmbraPreserve]
        TypeReverse = 10,
    }
}
