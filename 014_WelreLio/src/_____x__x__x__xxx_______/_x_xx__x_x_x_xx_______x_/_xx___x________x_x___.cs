using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    [DataContract]
    public sealed class _xx___x________x_x___<T>
    {
        /// <summary>
        /// Indicates if the entity has been inserted or updated.
        /// </summary>
        [DataMember(Name = "IsNew")]
        public bool IsNew { get; set; }

        /// <summary>
        /// The entity.
        /// </summary>
        [DataMember(Name = "Entity")]
        public T Entity { get; set; }
    }
}
