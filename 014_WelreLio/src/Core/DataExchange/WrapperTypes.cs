using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// This class is used to wrap objects to serialize with the correct type.
    /// </summary>
    [DataContract]
    public sealed class EntityWrapper<T>
    {
      [DataMember(Name = "IsNew")]
        public bool IsNew { get; set; }
        
      [DataMember(Name = "Entity")]
        public T Entity { get; set; }
    }

    public class ChangeState
    {
      [JsonProperty("HasChanges")]
        public bool HasChanges { get; set; }
    }

    public sealed class IdList
    {
        public List<Guid> Ids { get; }

        public IdList(List<Guid> ids)
        {
            Ids = ids;
        }
    }
}
