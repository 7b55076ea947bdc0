using System;

namespace WelreLio.BrainCore
{
    public partial struct ConnectionSettings
    {
        /// <summary>
        /// Settings of the given type at the given location.
        /// </summary>
        private ConnectionSettings(
            Configuration.ConnectionType type,
            string value)
        {
            Type = type;
            Location = value;
            BrainId = default;
            SourceId = default;
            Sync = default;
        }

        /// <summary>
        /// Settings of the given type, bound to a brain and a source.
        /// </summary>
        private ConnectionSettings(
            Configuration.ConnectionType type,
            System.Guid brainId,
            System.Guid sourceId,
            string location)
        {
            Type = type;
            Location = location;
            BrainId = brainId;
            SourceId = sourceId;
            Sync = default;
        }

        /// <summary>
        /// Private constructor that binds to a specific source.
        /// </summary>
        private ConnectionSettings(
            Configuration.Source source)
        {
            Type = Configuration.ConnectionType.Source;
            Location = default;
            BrainId = source.BrainId;
            SourceId = source.Id;
            Sync = default;
        }

        /// <summary>
        /// Whether the settings point to a remote location.
        /// </summary>
        public bool IsRemote => Type == Configuration.ConnectionType.Remote;

        /// <summary>
        /// Indicate if welrelio will actively sync
        /// </summary>
        public bool Sync { get; set; }

        /// <summary>
        /// The type of interface
        /// </summary>
        public Configuration.ConnectionType Type { get; set; }

        /// <summary>
        /// Interface external storage location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Brain identifier
        /// </summary>
        public System.Guid? BrainId { get; set; }

        /// <summary>
        /// Source identifier
        /// </summary>
        public System.Guid? SourceId { get; set; }
    }
}
