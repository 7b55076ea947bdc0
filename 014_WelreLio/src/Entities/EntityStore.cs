namespace WelreLio.Entities
{
    using WelreLio.Collections;

    /// <summary>
    /// Holds the shared entity collections used throughout the system.
    /// </summary>
    public static class EntityStore
    {
        #region Fields

        /// <summary>
        /// The schema entity collection.
        /// </summary>
        public static EntityCollection<Entity.Schema> Schemas = new();

        /// <summary>
        /// The record entity collection.
        /// </summary>
        public static EntityCollection<Entity.Record> Records = new();

        /// <summary>
        /// The mapping entity collection.
        /// </summary>
        public static EntityCollection<Entity.Mapping> Mappings = new();

        /// <summary>
        /// The reference entity collection.
        /// </summary>
        public static EntityCollection<Entity.Reference> References = new();

        /// <summary>
        /// The mapper entity collection.
        /// </summary>
        public static EntityCollection<Entity.Mapper> Mappers = new();

        /// <summary>
        /// The data object entity collection.
        /// </summary>
        public static EntityCollection<Entity.DataObject> DataObjects = new();

        #endregion
    }
}
