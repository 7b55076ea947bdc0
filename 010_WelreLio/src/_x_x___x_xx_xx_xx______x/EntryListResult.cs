/*
 * Pairs a list of attachment entities with a details object; both stay null until assigned.
 */
using System.Collections.Generic;

namespace WelreLio._x_x___x_xx_xx_xx______x
{

    public class EntryListResult
    {

        public List<____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> Entries { get; set; } = null;

        public __xxxxxx____x__xxxx_xx_x Details { get; set; } = null;
    }
}
