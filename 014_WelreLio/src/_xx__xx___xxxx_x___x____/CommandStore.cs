/*
 * Holds Commands and a Guid-to-int History, both null until assigned, while MaxHistoryCount is
 * shared by all stores.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class CommandStore
    {
        public static int MaxHistoryCount = 100;

        public List<_xx__xxx___x_xxxxx_____x> Commands { get; set; }

        public Dictionary<Guid, int> History { get; set; }

        public CommandStore() {}
    }
}
