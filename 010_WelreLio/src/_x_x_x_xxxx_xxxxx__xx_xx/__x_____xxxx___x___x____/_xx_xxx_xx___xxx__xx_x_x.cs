/*
 * Defines the pieces of a client data update: operations receive a shared ClientDataUpdateContext
 * in Execute, and the context carries the connection, an identity derived from it, and collections
 * for recorded changes and processed ids. RunWithEntry sets a current entry and its writer only
 * for the length of a callback. ClientDataChange pairs an id, name and type with a previous and
 * current RunOnceTask.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____
{
    using System;
    using System.Collections.Generic;

    internal abstract class ClientDataOperation
    {
        // Methods
        public abstract void Execute(ClientDataUpdateContext context);

        protected ClientDataOperation()
        {
        }
    }

    public sealed class ClientDataChange
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public global::WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_ Type { get; set; }
        public RunOnceTask Previous { get; set; }
        public RunOnceTask Current { get; set; }
    }

    internal sealed class ClientDataUpdateContext
    {
        // Fields
        private global::WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ _environment;
        private global::WelreLio._x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x._______x_xxxx__xx__x____ _settings;

        // Properties
        public global::WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_ Store { get { return Connection._xx_x__x_x_x______x__xx_; } }

        public _x_x___xxx__xx_x_x_xx__ Connection { get; }
        public global::WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.__x__x_____x_x_xx_xx_x__ CurrentEntry { get; private set; }
        public global::WelreLio._x__x__xx_______xxxxx__x.__xxxx_xxx___x__x_xx__x CurrentWriter { get; private set; }
        public global::WelreLio._x__x__xx_______xxxxx__x._xxx_x_x_xxx__x_x_xx____ Identity { get; }
        public List<ClientDataChange> Changes { get; } = new List<ClientDataChange>();

        /// <summary>
        /// The set holds each id once; adding an id already present returns false and changes
        /// nothing.
        /// </summary>
        public HashSet<string> ProcessedIds { get; } = new HashSet<string>();

        // Constructors
        public ClientDataUpdateContext(_x_x___xxx__xx_x_x_xx__ connection, global::WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ environment, global::WelreLio._x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x._______x_xxxx__xx__x____ settings)
        {
            Connection = connection;
            _environment = environment;
            _settings = settings;
            // Identity is computed once here from the connection and keeps that value for the life
            // of the context.
            Identity = global::WelreLio._x__x__xx_______xxxxx__x._xxx_x_x_xxx__x_x_xx____._xx_x_x____x__xx_x_xxx__(connection.___xxxxx______x_xx__xxx_);
        }

        private void SetCurrentEntry(global::WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.__x__x_____x_x_xx_xx_x__ entry)
        {
            CurrentEntry = entry;
            // A new writer is built for each non-null entry from the environment, the connection's
            // store member, the settings, an enum value of zero and the entry itself; a null entry
            // clears both properties.
            CurrentWriter = entry is null ? null : new global::WelreLio._x__x__xx_______xxxxx__x.__xxxx_xxx___x__x_xx__x(_environment.__x_x____xx____x_____x__, Connection._xx_x__x_x_x______x__xx_, _settings, (global::WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxx_xx_x____x_xxx_x_x)0, entry);
        }

        internal void RunWithEntry(global::WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.__x__x_____x_x_xx_xx_x__ entry, Action action)
        {
            // If action throws, the reset below does not run, so the entry and writer stay set.
            SetCurrentEntry(entry);
            action();
            SetCurrentEntry(null);
        }
    }
}
