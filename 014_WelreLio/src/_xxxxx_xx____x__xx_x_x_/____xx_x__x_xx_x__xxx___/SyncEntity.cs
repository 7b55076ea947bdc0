/*
 * Pairs an entity of any type with an IsNew flag for DataContract serialization under the names
 * IsNew and Entity.
 */
using System.Runtime.Serialization;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    [DataContract]
    public sealed class SyncEntity<T>
    {
        [DataMember(Name = "IsNew")]
        public bool IsNew { get; set; }

        [DataMember(Name = "Entity")]
        public T Entity { get; set; }
    }
}
