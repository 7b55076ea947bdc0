/*
 * Declares the two callback delegate types through which a tab's name and brain status are pushed.
 */
using System.Collections.Concurrent;

namespace WelreLio.Client
{
    public partial class BrainContext
    {
        public delegate void UpdateTabNameHandler(string name);

        public delegate void UpdateTabBrainStatusHandler(BrainStatus status);
    }
}
