/*
 * Holds one stored item together with a timestamp, both freely settable.
 */
using System;

namespace WelreLio.__x_xxx____x_xxx___xx__x
{

    public class LBSearchEvent
    {

        public WelreLio.Storage.StoredItem SearchEvent { get; set; }

        public System.DateTime Timestamp { get; set; }

    }

}
