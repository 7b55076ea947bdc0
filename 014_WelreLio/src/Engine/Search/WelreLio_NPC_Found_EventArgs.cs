/*
 * Event arguments that carry the Guid of a found NPC.
 */
using System;

namespace WelreLio.Engine.Search
{
    public class WelreLio_NPC_Found_EventArgs : EventArgs
    {
        public Guid NPC_Guid { get; set; }
    }
}
