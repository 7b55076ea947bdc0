/*
 * Holds a RemoteItem target together with a timestamp, both freely settable.
 */
using System;
using System.Timers;


namespace WelreLio.AccessControl
{
    public class ActivityRecord
    {
        public WelreLio._x____xx_x__x_____x__.RemoteItem Target { get; set; }

        public System.DateTime Timestamp { get; set; }
    }
}
