/*
 * Wraps an entity of any type with a flag telling whether it is new, serialized by data contract
 * under the names IsNew and Entity.
 */
namespace WelreLio.DataExchange
{
    [System.Runtime.Serialization.DataContract]
    public sealed class EntityChange<T>
    {
        [System.Runtime.Serialization.DataMember(Name = "IsNew")]
        public bool IsNew { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Entity")]
        public T Entity { get; set; }
    }
}
